/*
 * Starts one TdsServer for the whole run, listening on the port from App.config's RfaStore
 * connection string, and builds RfaStore and Sub_RfaStore from the same script. Every class in the
 * "store" collection shares this instance. The static helpers open a fresh SqlClient connection
 * for each statement, and Dispose stops the server and removes its data folder.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRAVETIX.RfaStore.Biz.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on the port of App.config, with RfaStore and Sub_RfaStore made
    /// from db/RfaStore.sql.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        private readonly TdsServer server;
        /// <summary>
        /// A new folder name per run keeps separate runs from sharing data files.
        /// </summary>
        private readonly string dataDir = Path.Combine(Path.GetTempPath(), "rfastore-tests-" + Guid.NewGuid().ToString("N"));

        public StandInFixture()
        {
            SqlConnectionStringBuilder main = new SqlConnectionStringBuilder(ConnectionString("RfaStore"));
            server = new TdsServer(int.Parse(main.DataSource.Split(',')[1]), dataDir, main.UserID, main.Password);
            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RfaStore.sql"));
            foreach (string db in new[] { "RfaStore", "Sub_RfaStore" })
            {
                server.CreateDatabase(db);
                server.RunScript(db, script);
            }
            // The server starts only after both databases exist, so no test sees a half-built
            // store.
            server.Start();
        }

        public static string ConnectionString(string name)
        {
            return ConfigurationManager.ConnectionStrings[name].ConnectionString;
        }

        /// <summary>Empties the tables in both stores.</summary>
        public static void Clear(params string[] tables)
        {
            // Clears each table in both stores, in the order given, one statement per table.
            foreach (string db in new[] { "RfaStore", "Sub_RfaStore" })
                foreach (string table in tables)
                    Exec("DELETE FROM [" + table + "]", db);
        }

        /// <summary>Runs the action while the main store refuses a second row with the same values in the columns.</summary>
        public static void WithUniqueIndex(string table, string columns, Action action)
        {
            Exec("CREATE UNIQUE INDEX IX_Test ON [" + table + "] (" + columns + ")");
            // The finally block drops the index even when the action throws, so later tests never
            // meet it.
            try { action(); }
            finally { Exec("DROP INDEX IX_Test"); }
        }

        public static void Exec(string sql, string db = "RfaStore")
        {
            Scalar(sql, db);
        }

        public static object Scalar(string sql, string db = "RfaStore")
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString(db)))
            {
                conn.Open();
                // ExecuteScalar returns the first column of the first row, or null when there is
                // none; Exec throws that value away.
                return new SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        public void Dispose()
        {
            server.Dispose();
            // Pooled connections are cleared after the server is disposed, before its folder is
            // deleted.
            SqlConnection.ClearAllPools();
            // A folder still held open is left behind rather than failing the run.
            try { Directory.Delete(dataDir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Any class marked [Collection("store")] shares the single StandInFixture instance built by
    /// this definition.
    /// </summary>
    [CollectionDefinition("store")]
    public class StoreCollection : ICollectionFixture<StandInFixture>
    {
    }
}
