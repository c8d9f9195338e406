// Stand-in for SQL Server: glue between Mono's System.Data.Entity (EF4), System.Data.SQLite 2.0.4 and the EF4
// provider services of System.Data.SQLite.Linq 1.0.115.5. The library code stays plain EF4 code; the host (a test
// set-up, a program) calls SqliteHost.Start() once before it creates the first ObjectContext.
using System;
using System.Configuration;
using System.Data.EntityClient;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace SQLiteSupport
{
    public static class SqliteHost
    {
        private static readonly object sync = new object();
        private static bool started;
        private static Assembly schemaResources;
        private static Assembly linq;

        public static void Start()
        {
            lock (sync)
            {
                if (started)
                    return;
                started = true;
                // Mono's System.Data.Entity lacks its embedded schemas: EntityFramework.dll holds resources of the same names.
                AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
                // SQLiteFactory loads the EF provider services by name: hand out System.Data.SQLite.Linq, mended for 2.0.4.
                AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
                SQLiteFunction.RegisterFunction(typeof(CharIndex));
                SQLiteFunction.RegisterFunction(typeof(CharIndexFrom));
                SQLiteFunction.RegisterFunction(typeof(Reverse));
                SQLiteFunction.RegisterFunction(typeof(BigCount));
                KeepHostConfiguration();
            }
        }

        /// <summary>
        /// Mono's System.Web, which System.Data.Entity loads, puts its own configuration system in place; in a second
        /// AppDomain (a test runner's) that one loses the host's connection strings. Let it do so now, then put the host's back.
        /// </summary>
        private static void KeepHostConfiguration()
        {
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            Type web = Type.GetType("System.Web.Configuration.WebConfigurationManager, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            MethodInfo init = web == null ? null : web.GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic);
            if (configSystem == null || init == null)
                return;
            ConfigurationManager.GetSection("connectionStrings");
            object hostSystem = configSystem.GetValue(null);
            init.Invoke(null, null);
            configSystem.SetValue(null, hostSystem);
        }

        /// <summary>
        /// Creates a new database for the named connection string (an EF one) from the plain SQL scripts of a folder.
        /// </summary>
        public static void CreateDatabase(string connectionStringName, string scriptFolder)
        {
            string entities = ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;
            string connectionString = new EntityConnectionStringBuilder(entities).ProviderConnectionString;
            File.Delete(new SQLiteConnectionStringBuilder(connectionString).DataSource);
            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                foreach (string script in Directory.GetFiles(scriptFolder, "*.sql").OrderBy(s => s))
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = File.ReadAllText(script);
                        command.ExecuteNonQuery();
                    }
            }
        }

        private static Stream Embedded(string name)
        {
            return typeof(SqliteHost).Assembly.GetManifestResourceStream(name);
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            lock (sync)
            {
                if (schemaResources == null)
                    schemaResources = Assembly.Load(ReadAll(Embedded("EntityFramework.dll")));
            }
            return schemaResources.GetManifestResourceNames().Contains(args.Name) ? schemaResources : null;
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            if (name == "System.Data.SQLite")
                return typeof(SQLiteConnection).Assembly;
            if (name != "System.Data.SQLite.Linq")
                return null;
            lock (sync)
            {
                if (linq == null)
                    linq = Assembly.Load(PatchLinq(Embedded("System.Data.SQLite.Linq.dll")));
            }
            return linq;
        }

        /// <summary>
        /// 1.0.115.5 calls SQLiteConnection.ParseConnectionString(string, bool, bool), which 2.0.4 has with a fourth
        /// argument (strict), and its identity-insert SQL calls last_rows_affected(), which plain e_sqlite3 has as changes().
        /// </summary>
        private static byte[] PatchLinq(Stream original)
        {
            ModuleDefinition module = ModuleDefinition.ReadModule(original);
            foreach (MethodDefinition method in module.GetTypes().SelectMany(t => t.Methods).Where(m => m.HasBody))
            {
                ILProcessor il = method.Body.GetILProcessor();
                foreach (Instruction instruction in method.Body.Instructions.ToList())
                {
                    string text = instruction.Operand as string;
                    if (instruction.OpCode == OpCodes.Ldstr && text.Contains("last_rows_affected()"))
                        instruction.Operand = text.Replace("last_rows_affected()", "changes()");
                    MethodReference called = instruction.Operand as MethodReference;
                    if (instruction.OpCode == OpCodes.Call && called != null && called.Name == "ParseConnectionString"
                        && called.DeclaringType.FullName == "System.Data.SQLite.SQLiteConnection" && called.Parameters.Count == 3)
                    {
                        var strict = new MethodReference(called.Name, called.ReturnType, called.DeclaringType);
                        foreach (ParameterDefinition parameter in called.Parameters)
                            strict.Parameters.Add(new ParameterDefinition(parameter.ParameterType));
                        strict.Parameters.Add(new ParameterDefinition(module.TypeSystem.Boolean));
                        il.InsertBefore(instruction, il.Create(OpCodes.Ldc_I4_0));
                        instruction.Operand = strict;
                    }
                }
            }
            using (var patched = new MemoryStream())
            {
                module.Write(patched);
                return patched.ToArray();
            }
        }

        /// <summary>CHARINDEX(find, text): 1-based position of find in text, 0 when absent (as SQL Server, case-insensitive).</summary>
        [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class CharIndex : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                return Find(args, 1);
            }

            protected static object Find(object[] args, long start)
            {
                if (args[0] is DBNull || args[1] is DBNull)
                    return DBNull.Value;
                string text = Convert.ToString(args[1]);
                int from = (int)Math.Max(0, Math.Min(start - 1, text.Length));
                return (long)(text.IndexOf(Convert.ToString(args[0]), from, StringComparison.OrdinalIgnoreCase) + 1);
            }
        }

        /// <summary>CHARINDEX(find, text, start).</summary>
        [SQLiteFunction(Name = "CHARINDEX", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class CharIndexFrom : CharIndex
        {
            public override object Invoke(object[] args)
            {
                return args[2] is DBNull ? DBNull.Value : Find(args, Convert.ToInt64(args[2]));
            }
        }

        [SQLiteFunction(Name = "Reverse", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Reverse : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull)
                    return DBNull.Value;
                char[] chars = Convert.ToString(args[0]).ToCharArray();
                Array.Reverse(chars);
                return new string(chars);
            }
        }

        /// <summary>BigCount(x): COUNT as a 64-bit number (LongCount).</summary>
        [SQLiteFunction(Name = "BigCount", Arguments = 1, FuncType = FunctionType.Aggregate)]
        private class BigCount : SQLiteFunction
        {
            public override void Step(object[] args, int stepNumber, ref object contextData)
            {
                contextData = (long)(contextData ?? 0L) + (args[0] is DBNull ? 0L : 1L);
            }

            public override object Final(object contextData)
            {
                return (long)(contextData ?? 0L);
            }
        }
    }
}
