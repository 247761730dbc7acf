// Stands in for Mono.Data.Sqlite's SqliteTransaction, handing on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Commit, Rollback or Dispose also clears this as the connection's open transaction.
    /// </summary>
    public class SqliteTransaction : IDisposable
    {
        readonly SqliteConnection connection;
        internal readonly Microsoft.Data.Sqlite.SqliteTransaction inner;

        internal SqliteTransaction(SqliteConnection connection, Microsoft.Data.Sqlite.SqliteTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public void Commit() { inner.Commit(); End(); }

        public void Rollback() { inner.Rollback(); End(); }

        public void Dispose() { inner.Dispose(); End(); }

        void End()
        {
            if (connection.openTransaction == this) connection.openTransaction = null;
        }
    }
}
