using System;
using System.IO;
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
            // The lock lets classes running in parallel share one creation.
            lock (sync)
            {
                if (created)
                    return;
                // Set before the host starts, so relative paths resolve from the test output
                // directory.
                Directory.SetCurrentDirectory(BaseDirectory);
                // Mono's "local:" event log type keeps log entries in this folder under the output
                // directory.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(BaseDirectory, "eventlog"));
                SqliteHost.Start();
                SqliteHost.CreateDatabase("SecurityEntities", Path.Combine(BaseDirectory, "Database"));
                // Set only after creation succeeds, so if creation throws, the next Ensure tries
                // again.
                created = true;
            }
        }
    }
}
