// Stand-in for System.Data.OleDb.OleDbParameter: a named value, bound as a SQLite parameter.
namespace System.Data.OleDb
{
    public sealed class OleDbParameter
    {
        public string ParameterName;
        public object Value;

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }
    }
}
