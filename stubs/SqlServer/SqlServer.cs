// Stand-in for SQL Server, which can't be had here: SQLite, through its EF6 provider, answers to
// the provider name System.Data.SqlClient that the library's model and connection strings use.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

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
            SQLiteFunction.RegisterFunction(typeof(GetDate));
            SQLiteFunction.RegisterFunction(typeof(DateDiff));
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
                AddInterceptor(new TSqlToSqlite());
            }
        }

        /// <summary>
        /// Turns the library's hand-written T-SQL, the SQL that names the schema [dbo]., into SQLite's.
        /// </summary>
        class TSqlToSqlite : DbCommandInterceptor
        {
            public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
            {
                if (!command.CommandText.Contains("[dbo]."))
                {
                    return;
                }
                command.CommandText = Regex.Replace(command.CommandText.Replace("[dbo].", ""), @"DATEDIFF\((\w+),", "DATEDIFF('$1',", RegexOptions.IgnoreCase);
                // SQL Server converts text compared with a uniqueidentifier column to a GUID.
                foreach (DbParameter parameter in command.Parameters)
                {
                    Guid guid;
                    if (parameter.Value is string && Guid.TryParse((string)parameter.Value, out guid))
                    {
                        parameter.DbType = DbType.Guid;
                        parameter.Value = guid;
                    }
                }
            }
        }

        /// <summary>
        /// GETDATE(): the store's clock, as CurrentDateTime() reads it on this provider.
        /// </summary>
        [SQLiteFunction(Name = "GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
        class GetDate : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// DATEDIFF(unit, start, end): the day or minute boundaries crossed from start to end.
        /// </summary>
        [SQLiteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateDiff : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[1] is DBNull || args[2] is DBNull)
                {
                    return DBNull.Value;
                }
                DateTime start = DateTime.Parse((string)args[1], CultureInfo.InvariantCulture);
                DateTime end = DateTime.Parse((string)args[2], CultureInfo.InvariantCulture);
                switch (((string)args[0]).ToLowerInvariant())
                {
                    case "day":
                        return (long)(end.Date - start.Date).TotalDays;
                    case "minute":
                        return end.Ticks / TimeSpan.TicksPerMinute - start.Ticks / TimeSpan.TicksPerMinute;
                    default:
                        throw new NotSupportedException("DATEDIFF unit " + args[0]);
                }
            }
        }
    }
}
