// Stands in for Mono.Data.Sqlite's SqliteException (thrown with a message).
namespace Mono.Data.Sqlite
{
    public class SqliteException : System.Data.Common.DbException
    {
        public SqliteException(string message) : base(message)
        {
        }
    }
}
