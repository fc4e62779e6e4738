// Stand-in for COSystemLib.Ado: the parameter list, result and operation kind that the data layer passes around.
using System.Collections.Generic;
using System.Data;

namespace COSystemLib.Ado
{
    public enum OperatorType { query, insert, update }

    public class ReturnCode
    {
        /// <summary>Rows changed; above 0 is success.</summary>
        public int Code { get; set; }
        /// <summary>The error text when the operation failed.</summary>
        public string Message { get; set; }
    }

    public class ParameterList
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>Adds a parameter; a name added again replaces its value.</summary>
        public void addParameter(string name, object value)
        {
            Values[name] = value;
        }

        public void addParameter(string name, SqlDbType type, int size, object value)
        {
            addParameter(name, value);
        }
    }
}
