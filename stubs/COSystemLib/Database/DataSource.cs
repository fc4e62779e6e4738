// Stand-in for COSystemLib.Database's data source: runs the library's SQL Server SQL on SQLite,
// on the database file named by the setting Database, after TSql.Rewrite.
using System;
using System.Configuration;
using System.Data;
using COSystemLib.Ado;
using Mono.Data.Sqlite;

namespace COSystemLib.Database
{
    public class DataSource
    {
        /// <summary>Fills table with the query's rows; a failing query throws.</summary>
        public void Query(string sql, ParameterList parameters, DataTable table)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, parameters))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                adapter.Fill(table);
            }
        }

        /// <summary>Runs the batch; Code is the rows changed, or -1 with Message when it fails.</summary>
        public ReturnCode Execute(string sql, ParameterList parameters)
        {
            try
            {
                using (SqliteConnection connection = Open())
                using (SqliteCommand command = Command(connection, sql, parameters))
                {
                    command.ExecuteNonQuery();
                    // The connection is new, so its total_changes() are the rows this batch changed.
                    command.CommandText = "SELECT total_changes()";
                    command.Parameters.Clear();
                    return new ReturnCode { Code = Convert.ToInt32(command.ExecuteScalar()) };
                }
            }
            catch (SqliteException e)
            {
                return new ReturnCode { Code = -1, Message = e.Message };
            }
        }

        private static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + ConfigurationManager.AppSettings["Database"]);
            connection.Open();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, ParameterList parameters)
        {
            SqliteCommand command = new SqliteCommand(TSql.Rewrite(sql), connection);
            if (parameters != null)
            {
                foreach (var p in parameters.Values)
                {
                    command.Parameters.Add(new SqliteParameter(p.Key, p.Value ?? DBNull.Value));
                }
            }
            return command;
        }
    }
}
