// Stands in for Mono.Data.Sqlite's SqliteDataReader, handing on to Microsoft.Data.Sqlite.
namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Passes Read, column lookup by name and Close to Microsoft.Data.Sqlite.
    /// </summary>
    public class SqliteDataReader
    {
        readonly Microsoft.Data.Sqlite.SqliteDataReader inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public bool Read() { return inner.Read(); }

        public object this[string name] { get { return inner[name]; } }

        public void Close() { inner.Close(); }
    }
}
