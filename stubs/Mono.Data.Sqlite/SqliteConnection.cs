// Stands in for Mono.Data.Sqlite's SqliteConnection, handing on to Microsoft.Data.Sqlite.
namespace Mono.Data.Sqlite
{
    public class SqliteConnection
    {
        internal readonly Microsoft.Data.Sqlite.SqliteConnection inner;

        // The transaction begun and not yet ended; Mono enlisted the connection's commands in it.
        internal SqliteTransaction openTransaction;

        // Mono's form "URI=file:<path>" becomes "Data Source=<path>".
        public SqliteConnection(string connectionString)
        {
            if (connectionString.StartsWith("URI=file:"))
                connectionString = "Data Source=" + connectionString.Substring("URI=file:".Length);
            inner = new Microsoft.Data.Sqlite.SqliteConnection(connectionString);
        }

        public int DefaultTimeout
        {
            get { return inner.DefaultTimeout; }
            set { inner.DefaultTimeout = value; }
        }

        public void Open() { inner.Open(); }

        public void Close() { inner.Close(); }

        public SqliteTransaction BeginTransaction()
        {
            openTransaction = new SqliteTransaction(this, inner.BeginTransaction());
            return openTransaction;
        }
    }
}
