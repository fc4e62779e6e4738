// Stand-in for COSystemLib.Base: entity and business base classes and the shared conversions.
using System;
using System.Data;
using System.Diagnostics;
using COSystemLib.Ado;
using COSystemLib.Database;

namespace COSystemLib.Base
{
    public abstract class NSEntityBase
    {
    }

    public static class PublicFuction
    {
        public static int CNullToInt(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }

        public static long CNullToInt64(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt64(value);
        }

        public static string CNullToStr(object value)
        {
            return value == null || value is DBNull ? "" : value.ToString();
        }

        /// <summary>Makes a value safe inside a '...' literal.</summary>
        public static string CStrToSqlStr(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>Shows a message to the user; here on standard output.</summary>
        public static void PopMsg(string message)
        {
            Console.WriteLine(message);
        }
    }

    public abstract class BusinessBase
    {
        protected BusinessBase(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; }
        public DataTable Datatable { get; private set; }
        public ParameterList Parameters { get; } = new ParameterList();
        public DataSource DataSource { get; } = new DataSource();

        public abstract int findAll();

        /// <summary>Runs a query into Datatable and returns its row count.</summary>
        public int submit(string sql, OperatorType type)
        {
            Datatable = new DataTable(TableName);
            DataSource.Query(sql, null, Datatable);
            return Datatable.Rows.Count;
        }

        public void logger(OperatorType type, ReturnCode code)
        {
            Trace.WriteLine(string.Format("{0} {1}: {2} {3}", TableName, type, code.Code, code.Message));
        }
    }
}
