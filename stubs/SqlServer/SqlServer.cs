// Stand-in for SQL Server, which can't be had here: SQLite, through its EF6 provider, answers to
// the provider name System.Data.SqlClient that the library's model and connection strings use.
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;

namespace SqlServerStandIn
{
    public static class SqlServer
    {
        const string ProviderName = "System.Data.SqlClient";

        /// <summary>
        /// Sends System.Data.SqlClient to SQLite. Call it once, before any context exists.
        /// </summary>
        public static void Register()
        {
            // Keys are stored as 16-byte blobs; the provider's manifest must bind GUIDs the same way.
            Environment.SetEnvironmentVariable("AppendManifestToken_SQLiteProviderManifest", ";BinaryGUID=True;");
            DbConfiguration.SetConfiguration(new SqliteAsSqlServer());
        }

        /// <summary>
        /// Makes a new database file, with the schema of the library's model, for the SQLite
        /// connection string given.
        /// </summary>
        public static void CreateDatabase(string connectionString)
        {
            File.Delete(new SQLiteConnectionStringBuilder(connectionString).DataSource);
            using (Stream stream = typeof(SqlServer).Assembly.GetManifestResourceStream("schema.sql"))
            using (StreamReader reader = new StreamReader(stream))
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(reader.ReadToEnd(), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        class SqliteAsSqlServer : DbConfiguration
        {
            public SqliteAsSqlServer()
            {
                SetProviderFactory(ProviderName, SQLiteFactory.Instance);
                SetProviderServices(ProviderName, (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            }
        }
    }
}
