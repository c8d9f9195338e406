using System;
using System.Configuration;
using System.Data.EntityClient;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using SQLiteSupport;

namespace Melrinex.Tests
{
    /// <summary>
    /// Creates, once per run, a fresh database from the parts' shipped scripts; every test class calls Ensure().
    /// </summary>
    public static class TestDatabase
    {
        private static readonly object sync = new object();
        private static bool created;

        public static string BaseDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static void Ensure()
        {
            lock (sync)
            {
                if (created)
                    return;
                Directory.SetCurrentDirectory(BaseDirectory);
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(BaseDirectory, "eventlog"));
                SqliteHost.Start();
                string entities = ConfigurationManager.ConnectionStrings["LoggingEntities"].ConnectionString;
                string connection = new EntityConnectionStringBuilder(entities).ProviderConnectionString;
                File.Delete(new SQLiteConnectionStringBuilder(connection).DataSource);
                foreach (string script in Directory.GetFiles(Path.Combine(BaseDirectory, "Database"), "*.sql").OrderBy(s => s))
                    SqliteHost.RunScript(connection, script);
                created = true;
            }
        }
    }
}
