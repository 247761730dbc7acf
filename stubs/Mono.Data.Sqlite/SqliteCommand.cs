// Stands in for Mono.Data.Sqlite's SqliteCommand, handing on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Each Execute first points the inner command at the connection's open transaction, or clears
    /// it, and then runs it.
    /// </summary>
    public class SqliteCommand : IDisposable
    {
        readonly SqliteConnection connection;
        readonly Microsoft.Data.Sqlite.SqliteCommand inner;

        public SqliteCommand(SqliteConnection connection)
        {
            this.connection = connection;
            inner = connection.inner.CreateCommand();
            Parameters = new SqliteParameterCollection(inner);
        }

        public string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        public SqliteParameterCollection Parameters { get; private set; }

        // Mono ran a command inside the connection's open transaction without being told.
        Microsoft.Data.Sqlite.SqliteCommand Enlisted()
        {
            inner.Transaction = connection.openTransaction == null ? null : connection.openTransaction.inner;
            return inner;
        }

        public int ExecuteNonQuery() { return Enlisted().ExecuteNonQuery(); }

        public object ExecuteScalar() { return Enlisted().ExecuteScalar(); }

        public SqliteDataReader ExecuteReader() { return new SqliteDataReader(Enlisted().ExecuteReader()); }

        public void Dispose() { inner.Dispose(); }
    }
}
