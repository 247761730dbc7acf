// Stands in for Mono.Data.Sqlite's SqliteParameterCollection, handing on to Microsoft.Data.Sqlite.
namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Only AddRange exists; each value goes onto the inner command, null as DBNull.
    /// </summary>
    public class SqliteParameterCollection
    {
        readonly Microsoft.Data.Sqlite.SqliteCommand command;

        internal SqliteParameterCollection(Microsoft.Data.Sqlite.SqliteCommand command)
        {
            this.command = command;
        }

        public void AddRange(SqliteParameter[] values)
        {
            foreach (var p in values)
                command.Parameters.AddWithValue(p.ParameterName, p.Value ?? System.DBNull.Value);
        }
    }
}
