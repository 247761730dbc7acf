// Stands in for Mono.Data.Sqlite's SqliteParameter (a named value bound into a command).
namespace Mono.Data.Sqlite
{
    public class SqliteParameter
    {
        public SqliteParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
