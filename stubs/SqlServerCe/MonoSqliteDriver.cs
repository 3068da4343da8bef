// Stand-in for SQL Server Compact (.sdf files, Windows only): the same path holds an SQLite
// database, opened by NHibernate through Mono's Mono.Data.Sqlite.
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Connection;
using NHibernate.Driver;

namespace Stubs.SqlServerCe
{
    /// <summary>NHibernate driver over Mono.Data.Sqlite with named parameters prefixed by @.</summary>
    public class MonoSqliteDriver : ReflectionBasedDriver
    {
        public MonoSqliteDriver()
            : base("Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756",
                "Mono.Data.Sqlite.SqliteConnection", "Mono.Data.Sqlite.SqliteCommand")
        {
        }

        public override bool UseNamedPrefixInSql { get { return true; } }
        public override bool UseNamedPrefixInParameter { get { return true; } }
        public override string NamedPrefix { get { return "@"; } }
        public override bool SupportsMultipleOpenReaders { get { return false; } }
    }

    /// <summary>
    /// Opens the database file named by the connection string as the Windows engine did: a
    /// backslash is a folder separator, and a missing file is an error, never a new empty database.
    /// GUIDs are kept as text.
    /// </summary>
    public class MonoSqliteConnectionProvider : DriverConnectionProvider
    {
        public override DbConnection GetConnection(string connectionString)
        {
            return base.GetConnection(ForThisMachine(connectionString));
        }

        public override Task<DbConnection> GetConnectionAsync(string connectionString, CancellationToken cancellationToken)
        {
            return base.GetConnectionAsync(ForThisMachine(connectionString), cancellationToken);
        }

        private static string ForThisMachine(string connectionString)
        {
            return connectionString.Replace('\\', '/') + ";FailIfMissing=True;BinaryGUID=False";
        }
    }
}
