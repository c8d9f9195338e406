/*
 * xUnit tests that drive the agents pool code end to end against the test database: agent rows
 * through AgentBc (add, update, activate, deactivate, run states, debugging, settings), services
 * through ServiceRepository, the single-instance loop of AgentBase.Main, the process supervision
 * of AgentManagerBase, the pool settings of AppConfiguration, and FTP transfers through
 * FtpManager. Each test makes its own application, partner, role and user through SecuritySetUp
 * and names its rows with Unique, so tests share one database without seeing each other's rows.
 * The agent process and FTP tests start real child processes, a shell script and a python3
 * pyftpdlib server, each working on fresh files under TestDatabase.BaseDirectory. Most checks
 * build a new AgentBc per call, because a reused AgentBc can return an earlier result, as the
 * settings test asserts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Melrinex.Agent.Common;
using Melrinex.Agent.Common.Agent;
using Melrinex.Agent.Common.Ftp;
using Melrinex.AgentsPoolAgent.BC;
using Melrinex.AgentsPoolService.EDM;
using Melrinex.AgentsPoolService.Repositories;
using Melrinex.AgentsPoolService.State;
using Melrinex.AgentsPoolService.VEM;
using Melrinex.Security.Exception;
using Melrinex.Security.VEM;
using Xunit;

namespace Melrinex.Tests
{
    public class AgentsTests
    {
        public AgentsTests()
        {
            // xUnit creates one instance per test method, so this runs before every test and each
            // test can rely on the database being in place.
            TestDatabase.Ensure();
        }

        private static string Unique(string prefix)
        {
            return SecuritySetUp.Unique(prefix);
        }

        /// <summary>
        /// Builds a fresh application, partner and role plus a user in them, so each test gets its
        /// own application id and its agent lists hold only its own agents.
        /// </summary>
        private static LoggedInUserVem LoggedInUser()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            return SecuritySetUp.LoggedIn(user.Id, appId, partnerId, roleId);
        }

        /// <summary>
        /// AddOrUpdate without an Id inserts a row but gives the test no id back, so the id is
        /// found again by the unique name; Single throws if the add failed or the name matched
        /// twice.
        /// </summary>
        private static long AddAgent(LoggedInUserVem user, string name, long sleepingTime)
        {
            var agentBc = new AgentBc();
            agentBc.AddOrUpdate(new AgentVem { Name = name, Description = "Agent " + name, Path = "/opt/agents/" + name, SleepingTime = sleepingTime, ApplicationId = user.AppId }, user);
            return agentBc.GetAllAgentsByAppId(user.AppId).Single(a => a.Name == name).Id;
        }

        [Fact]
        public void AgentsAreAddedUpdatedActivatedAndTrackedThroughAgentBc()
        {
            LoggedInUserVem user = LoggedInUser();
            string name = Unique("agent");
            long id = AddAgent(user, name, 60000);

            // A new agent is expected to start active, kept alive, not debugging, Free and
            // NotRunning, in the caller's application.
            AgentVem agent = new AgentBc().GetAgentById(id);
            Assert.True(agent.IsActive);
            Assert.True(agent.KeepAlive);
            Assert.False(agent.IsDebugging);
            Assert.Equal(ERunState.Free, agent.State);
            Assert.Equal(EAgentRunState.NotRunning, agent.AgentRunState);
            Assert.Equal(user.AppId, agent.ApplicationId);

            // A VEM carrying Id updates the existing row; ApplicationId is left unset here, yet
            // the later lookups by user.AppId show the agent stays in its application.
            new AgentBc().AddOrUpdate(new AgentVem { Id = id, Name = name + "x", Description = "changed", Path = "/opt/agents/x", SleepingTime = 9000 }, user);
            var details = new AgentVem();
            // This overload fills the object passed in and also supplies the creator's name, which
            // the user from LoggedInUser provides.
            new AgentBc().GetAgentById(id, details, user);
            Assert.Equal(name + "x", details.Name);
            Assert.Equal("changed", details.Description);
            Assert.False(string.IsNullOrWhiteSpace(details.CreatorName));
            Assert.Equal(9000, new AgentBc().GetSleepingTimeFromDataBase(id));

            // Deactivation returns the agent id; afterwards UpdateAgentByStateById reports false
            // and leaves NotRunning, and the agent drops out of the available list while still
            // listed, inactive, among all agents.
            Assert.Equal(id, new AgentBc().DeactivateAgentByAgentId(id, user));
            Assert.False(new AgentBc().UpdateAgentByStateById(id));
            Assert.Equal(EAgentRunState.NotRunning, new AgentBc().GetAgentById(id).AgentRunState);
            Assert.DoesNotContain(new AgentBc().GetAllAvailableAgentsByAppId(user.AppId), a => a.Id == id);
            Assert.Contains(new AgentBc().GetAllAgentsByAppId(user.AppId), a => a.Id == id && !a.IsActive);

            // Once active again, UpdateAgentByStateById returns true and moves the run state from
            // NotRunning to Running.
            new AgentBc().ActivateAgentByAgentId(id, user);
            Assert.True(new AgentBc().UpdateAgentByStateById(id));
            Assert.Equal(EAgentRunState.Running, new AgentBc().GetAgentById(id).AgentRunState);
            Assert.Contains(new AgentBc().GetAllAvailableAgentsByAppId(user.AppId), a => a.Id == id);

            // RestartAgent is expected to reset an Execution state to Free and set the run state
            // to ForceRestart.
            new AgentBc().UpdateAgentStatusByAgentId(id, ERunState.Execution, user.UserId);
            Assert.Equal(ERunState.Execution, new AgentBc().GetAgentById(id).State);
            new AgentBc().RestartAgent(id);
            agent = new AgentBc().GetAgentById(id);
            Assert.Equal(EAgentRunState.ForceRestart, agent.AgentRunState);
            Assert.Equal(ERunState.Free, agent.State);

            // A whole-second value, so the equality check does not depend on how finely the store
            // keeps fractions of a second.
            var lastRun = new DateTime(2024, 5, 6, 7, 8, 9);
            new AgentBc().UpdateLastRunAgentsByAppId(id, lastRun);
            new AgentBc().UpdateCommentaries(id, "ran fine", lastRun);
            Assert.Equal(lastRun, new AgentBc().GetAgentLastRunDate(id));
            // Read straight from the entities because only the end of the text is fixed: the
            // message follows whatever prefix UpdateCommentaries puts in front.
            using (var context = new AgentsPoolServiceEntities())
                Assert.EndsWith(" ran fine", context.Agents.Single(a => a.Id == id).Commentaries);
            // An agent that never ran is expected to report DateTime.MinValue as its last run
            // date.
            Assert.Equal(DateTime.MinValue, new AgentBc().GetAgentLastRunDate(AddAgent(user, Unique("agent"), 0)));
        }

        // The branches AgentBc checks
        [Fact]
        public void DebuggingSuspendedAndUnknownAgentsAreHandledAsAgentBcChecks()
        {
            LoggedInUserVem user = LoggedInUser();
            long id = AddAgent(user, Unique("agent"), 0);

            // While debugging is on, deactivation is expected to have no effect: the agent stays
            // active.
            new AgentBc().SetOrRemoveAgentDebugging(id, true, user);
            new AgentBc().DeactivateAgentByAgentId(id, user);
            AgentVem agent = new AgentBc().GetAgentById(id);
            Assert.True(agent.IsDebugging);
            Assert.True(agent.IsActive);

            // Removing debugging is expected to leave the agent inactive, although the
            // deactivation above did not take effect at the time.
            new AgentBc().SetOrRemoveAgentDebugging(id, false, user);
            Assert.False(new AgentBc().GetAgentById(id).IsActive);

            new AgentBc().ActivateAgentByAgentId(id, user);
            // For a Suspended agent UpdateAgentByStateById still returns true but keeps Suspended
            // instead of moving to Running.
            new AgentBc().UpdateAgentRunStateById(id, EAgentRunState.Suspended);
            Assert.True(new AgentBc().UpdateAgentByStateById(id));
            Assert.Equal(EAgentRunState.Suspended, new AgentBc().GetAgentById(id).AgentRunState);

            // No row has id long.MaxValue; each call is expected to return its empty result, 0 or
            // false, rather than throw.
            Assert.Equal(0, new AgentBc().DeactivateAgentByAgentId(long.MaxValue, user));
            Assert.False(new AgentBc().UpdateAgentByStateById(long.MaxValue));
            Assert.Equal(0, new AgentBc().GetSleepingTimeFromDataBase(long.MaxValue));

            // An application id with no application behind it: AddOrUpdate is expected to throw
            // SecurityFriendlyException and store nothing under that id.
            var unknownApplication = new AgentVem { Name = Unique("agent"), SleepingTime = 1, ApplicationId = long.MaxValue };
            Assert.Throws<SecurityFriendlyException>(() => new AgentBc().AddOrUpdate(unknownApplication, user));
            Assert.DoesNotContain(new AgentBc().GetAllAgentsByAppId(long.MaxValue), a => a.Name == unknownApplication.Name);
        }

        [Fact]
        public void AgentSettingsAreSavedAndReadAsXmlGroups()
        {
            LoggedInUserVem user = LoggedInUser();
            long id = AddAgent(user, Unique("agent"), 0);
            // Three groups, one of them empty; only Ftp and Mail come back, in the order given, so
            // empty groups are expected to be dropped on save.
            var groups = new List<SettingGroupVem>
            {
                new SettingGroupVem { Name = "Ftp", SettingList = new List<SettingVem> { new SettingVem { Key = "Host", Value = "127.0.0.1" }, new SettingVem { Key = "Port", Value = "21" } } },
                new SettingGroupVem { Name = "Empty", SettingList = new List<SettingVem>() },
                new SettingGroupVem { Name = "Mail", SettingList = new List<SettingVem> { new SettingVem { Key = "From", Value = "agents@melrinex.test" } } }
            };
            // Kept for the whole test to show that a reused AgentBc keeps returning what it read
            // first.
            var reader = new AgentBc();
            Assert.Empty(reader.GetAppSettings(id));
            new AgentBc().AddOrUpdateAppSettings(groups, id, user);

            List<SettingGroupVem> saved = new AgentBc().GetAppSettingGroup(id);
            Assert.Equal(new[] { "Ftp", "Mail" }, saved.Select(g => g.Name));
            Assert.Equal(new[] { "Host=127.0.0.1", "Port=21" }, saved[0].SettingList.Select(s => s.Key + "=" + s.Value));
            // GetAppSettings flattens all groups into one list of settings in group order.
            Assert.Equal(new[] { "Host", "Port", "From" }, new AgentBc().GetAppSettings(id).Select(s => s.Key));
            Assert.Empty(new AgentBc().GetAppSettings(id, false));

            // Changing one value and saving again: the kept reader still returns its earlier empty
            // list, while GetAppSettingsWithRefresh reads the new port.
            groups[0].SettingList[1].Value = "2121";
            new AgentBc().AddOrUpdateAppSettings(groups, id, user);
            Assert.Empty(reader.GetAppSettings(id));
            Assert.Equal("2121", reader.GetAppSettingsWithRefresh(id).Single(s => s.Key == "Port").Value);
        }

        [Fact]
        public void ServicesAreStoredAndQueriedByNameAndState()
        {
            string name = Unique("service");
            // One repository and context serve the adds, the lookups and the update; UpdateService
            // takes no argument, and the test expects it to save the change made on the tracked
            // service object.
            var repository = new ServiceRepository(new AgentsPoolServiceEntities());
            var service = new Service { Name = name, IsActive = true };
            repository.AddNewService(service);
            repository.AddNewService(new Service { Name = name + "off", IsActive = false });

            Assert.Equal(name, repository.GetServiceById(service.Id).Name);
            // The name filter also finds name + "off", so it is expected to match part of a name,
            // and the flag picks between the active and the inactive service.
            Assert.Equal(new[] { name }, repository.GetServiceByFilters(name, true).Select(s => s.Name));
            Assert.Equal(new[] { name + "off" }, repository.GetServiceByFilters(name, false).Select(s => s.Name));
            Assert.Contains(repository.GetAllServices(), s => s.Id == service.Id);
            service.IsActive = false;
            repository.UpdateService();
            // A new repository and context prove the change was saved, and GetAllServices is
            // expected to leave out inactive services.
            Assert.DoesNotContain(new ServiceRepository(new AgentsPoolServiceEntities()).GetAllServices(), s => s.Id == service.Id);
        }

        /// <summary>
        /// Execute counts its run, reads the stored state while running, tries a second Main for
        /// the same assembly name on another thread, then deactivates its own agent.
        /// </summary>
        private class DeactivatingAgent : AgentBase
        {
            public long AgentId;
            public string AssemblyName;
            public int Runs;
            public ERunState StateWhileRunning;
            public Exception SecondInstanceError;
            public LoggedInUserVem User;

            public override void Execute()
            {
                Runs++;
                StateWhileRunning = new AgentBc().GetAgentById(AgentId).State;
                // The second instance runs on its own thread and is joined; the test expects it to
                // fail with TimeoutException because the first Main still holds the
                // single-instance lock named by AssemblyName.
                var second = new Thread(() =>
                {
                    try { new DeactivatingAgent().Main(AssemblyName, AgentId); }
                    catch (Exception ex) { SecondInstanceError = ex; }
                });
                second.Start();
                second.Join();
                // With the agent now inactive the test expects Main to return after this one run.
                new AgentBc().DeactivateAgentByAgentId(AgentId, User);
            }
        }

        [Fact]
        public void AgentMainRunsUntilDeactivatedAsASingleInstance()
        {
            LoggedInUserVem user = LoggedInUser();
            long id = AddAgent(user, Unique("agent"), 0);
            // A unique assembly name gives this test a single-instance lock of its own.
            var agent = new DeactivatingAgent { AgentId = id, AssemblyName = Unique("Melrinex.Agent."), User = user };
            // One second back, so a last run date stored at the same instant or with less
            // precision still passes the >= check.
            DateTime start = DateTime.Now.AddSeconds(-1);

            agent.Main(agent.AssemblyName, id);

            Assert.Equal(1, agent.Runs);
            Assert.Equal(ERunState.Execution, agent.StateWhileRunning);
            // Assert.IsType checks the exact type, so the second Main must fail with
            // TimeoutException itself.
            Assert.IsType<TimeoutException>(agent.SecondInstanceError);
            AgentVem stored = new AgentBc().GetAgentById(id);
            // After Main returns the agent is expected to be Stopped and Sleeping, with a last run
            // date from this run.
            Assert.Equal(ERunState.Stopped, stored.State);
            Assert.Equal(EAgentRunState.Sleeping, stored.AgentRunState);
            Assert.True(stored.LastRunDate >= start);
            // Taking the same lock with a 1000 ms wait succeeds only if Main released it;
            // otherwise it would time out as the second instance did.
            using (new SingleGlobalInstance(1000, agent.AssemblyName)) { }
        }

        /// <summary>
        /// Entries are filtered by this log's own source, so managers writing under other unique
        /// sources do not show up here.
        /// </summary>
        private static List<EventLogEntry> Entries(EventLog log)
        {
            return log.Entries.Cast<EventLogEntry>().Where(e => e.Source == log.Source).ToList();
        }

        /// <summary>
        /// A new unique source per call, registered under the shared log, keeps each manager's
        /// entries apart.
        /// </summary>
        private static EventLog NewEventLog()
        {
            string source = Unique("AgentsPool");
            EventLog.CreateEventSource(source, "MelrinexAgentsPool");
            return new EventLog("MelrinexAgentsPool", ".", source);
        }

        [Fact]
        public void AgentManagerStartsRestartsAndKillsTheAgentProcess()
        {
            string folder = Path.Combine(TestDatabase.BaseDirectory, Unique("agentrun"));
            Directory.CreateDirectory(folder);
            string runs = Path.Combine(folder, "runs.txt");
            string script = Path.Combine(folder, "agent.sh");
            // The script appends its own pid to runs.txt and exits after a second, so each start
            // of the agent leaves one line.
            File.WriteAllText(script, "#!/bin/sh\necho $$ >> " + runs + "\nsleep 1\n");
            // The script must be executable for the manager to start it by its path.
            Process.Start("chmod", "+x " + script).WaitForExit();
            EventLog log = NewEventLog();
            var manager = new AgentManagerBase(log, 200, "agent", script);

            var service = new Thread(manager.Execute);
            service.Start();
            // About 3.5 seconds lets the one-second script end and be started again at least once,
            // which the test checks as two or more pids.
            Thread.Sleep(3500);
            manager.StopExecution();
            // StopExecution must end the Execute loop; the thread gets 15 seconds to finish.
            Assert.True(service.Join(15000));

            string[] pids = File.ReadAllLines(runs);
            Assert.True(pids.Length >= 2);
            // Every started process is expected to be gone: GetProcessById throws
            // ArgumentException for a pid with no running process.
            foreach (string pid in pids)
                Assert.Throws<ArgumentException>(() => Process.GetProcessById(int.Parse(pid)));
            // Messages are matched by entry type and leading text: a start for the first and the
            // second pid, a warning about the agent and a linked-process notice.
            List<string> messages = Entries(log).Select(e => e.EntryType + " " + e.Message).ToList();
            Assert.Contains(messages, m => m.StartsWith("Information Starting process Id: " + pids[0]));
            Assert.Contains(messages, m => m.StartsWith("Warning It seems the agent: ["));
            Assert.Contains(messages, m => m.StartsWith("Information Starting process Id: " + pids[1]));
            Assert.Contains(messages, m => m.StartsWith("Information Linked process: ["));

            // A manager pointed at a script that does not exist is expected to log a warning
            // naming the agent and the path, log no error, and still stop cleanly.
            EventLog missingLog = NewEventLog();
            var missing = new AgentManagerBase(missingLog, 100, "missing", Path.Combine(folder, "missing.sh"));
            service = new Thread(missing.Execute);
            service.Start();
            Thread.Sleep(300);
            missing.StopExecution();
            Assert.True(service.Join(5000));
            List<EventLogEntry> entries = Entries(missingLog);
            Assert.Contains(entries, e => e.EntryType == EventLogEntryType.Warning && e.Message.Contains("[missing], with path: [" + Path.Combine(folder, "missing.sh") + "] does not exists"));
            Assert.DoesNotContain(entries, e => e.EntryType == EventLogEntryType.Error);
        }

        [Fact]
        public void AppConfigurationReadsThePoolSettings()
        {
            // The expected numbers and path are fixed here, so changing the pool settings the
            // tests run with means changing these assertions too.
            Assert.Equal(5000, AppConfiguration.GetSleepingTime());
            Assert.Equal(17, AppConfiguration.GetAgentId());
            var authorization = AppConfiguration.GetAppAuthorizationConfiguration();
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, new[] { authorization.AppId, authorization.PartnerId, authorization.UserId, authorization.RoleId, authorization.BranchId });
            Assert.Equal("/opt/agents/MessageProcessor.exe", AppConfiguration.GetMessageProcessorPath());
            Assert.True(AppConfiguration.RunDemoAgents());
        }

        /// <summary>
        /// Runs a python3 pyftpdlib FTP server on a free loopback port for a unique user whose home
        /// is a fresh folder, optionally requiring TLS, and kills it on Dispose.
        /// </summary>
        private sealed class FtpServer : IDisposable
        {
            /// <summary>
            /// Arguments are port, user, password, home folder and, only for TLS, a certificate
            /// file; a sixth argv entry switches to TLS_FTPHandler on both control and data
            /// connections. Each session starts in binary type, and a 300-second timer ends the
            /// process even if Dispose never runs.
            /// </summary>
            private const string Script =
                "import os, sys, threading\n" +
                "from pyftpdlib.authorizers import DummyAuthorizer\n" +
                "from pyftpdlib.handlers import FTPHandler, TLS_FTPHandler\n" +
                "from pyftpdlib.servers import FTPServer\n" +
                "class Handler(TLS_FTPHandler if len(sys.argv) > 5 else FTPHandler):\n" +
                "    def __init__(self, *args, **kwargs):\n" +
                "        super().__init__(*args, **kwargs)\n" +
                "        self._current_type = 'i'\n" +
                "Handler.authorizer = DummyAuthorizer()\n" +
                "Handler.authorizer.add_user(sys.argv[2], sys.argv[3], sys.argv[4], perm='elradfmwMT')\n" +
                "if len(sys.argv) > 5:\n" +
                "    Handler.certfile = sys.argv[5]\n" +
                "    Handler.tls_control_required = Handler.tls_data_required = True\n" +
                "threading.Timer(300, os._exit, [0]).start()\n" +
                "FTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()\n";

            private readonly Process _process;
            public readonly string Folder;
            public readonly string User = Unique("ftp");
            public readonly string Password = Unique("pw");
            public readonly string Url;

            public FtpServer(bool ssl)
            {
                Folder = Path.Combine(TestDatabase.BaseDirectory, Unique("ftproot"));
                Directory.CreateDirectory(Folder);
                string home = Directory.GetParent(Folder).FullName;
                string script = Path.Combine(home, "ftpserver.py");
                File.WriteAllText(script, Script);
                string certificate = ssl ? Path.Combine(home, "ftpserver.pem") : string.Empty;
                if (ssl)
                    Process.Start("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -keyout " + certificate + " -out " + certificate).WaitForExit(60000);

                // Port 0 makes the system pick a free port; the listener is stopped at once so the
                // server can bind that port.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                Url = "ftp://127.0.0.1:" + port + "/";
                var start = new ProcessStartInfo("/usr/bin/python3", string.Join(" ", script, port, User, Password, Folder, certificate)) { UseShellExecute = false, RedirectStandardError = true };
                _process = Process.Start(start);
                // Standard error is redirected and read asynchronously into an empty handler, so
                // the server's log output is drained and cannot fill the pipe.
                _process.ErrorDataReceived += (s, e) => { };
                _process.BeginErrorReadLine();
                // Polls up to 100 times, 100 ms apart (about 10 seconds), returning from the
                // constructor at the first successful connect; if none succeeds it throws.
                for (int i = 0; i < 100; i++)
                {
                    try { using (new TcpClient("127.0.0.1", port)) return; }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                throw new InvalidOperationException("The FTP server did not start on port " + port);
            }

            public void Dispose()
            {
                // The server may already have ended through its own timer, so it is killed only
                // while running, then given up to 10 seconds to exit.
                if (!_process.HasExited)
                    _process.Kill();
                _process.WaitForExit(10000);
            }
        }

        private static byte[] RandomBytes(int length)
        {
            var bytes = new byte[length];
            // Seeding with the length makes the bytes the same on every run for a given length.
            new Random(length).NextBytes(bytes);
            return bytes;
        }

        [Fact]
        public void FtpManagerDownloadsResumesUploadsListsAndDeletes()
        {
            using (var server = new FtpServer(false))
            {
                byte[] data = RandomBytes(20000);
                File.WriteAllBytes(Path.Combine(server.Folder, "data.bin"), data);
                // The local file sits beside the server root, not inside it, so it never shows in
                // the server's listing.
                string local = server.Folder + "-local.bin";
                var ftp = new FtpManager(server.Url + "data.bin", local, 2, 30, server.User, server.Password, true);
                int progress = 0, completed = 0;
                ftp.OnDownloadProgressChanged += (s, e) => progress++;
                ftp.OnDownloadCompleted += (s, e) => completed++;
                // Download is expected to copy the file, raise progress more than once, complete
                // exactly once and count every byte.
                ftp.Download();
                Assert.True(ftp.DownloadHasFinished);
                Assert.Equal(data, File.ReadAllBytes(local));
                Assert.True(progress > 1);
                Assert.Equal(data.Length, ftp.TotalDownloadedBytes);
                Assert.Equal(1, completed);

                // Only the first 7000 bytes stay local; a new FtpManager is expected to resume
                // from them and end with all 20000 bytes.
                File.WriteAllBytes(local, data.Take(7000).ToArray());
                var resume = new FtpManager(server.Url + "data.bin", local, 2, 30, server.User, server.Password, true);
                resume.Download();
                Assert.Equal(data, File.ReadAllBytes(local));
                Assert.Equal(20000, resume.GetFileSize(server.Url + "data.bin"));
                // A name with a space checks that such a URL works for size and delete.
                File.WriteAllBytes(Path.Combine(server.Folder, "my data.bin"), data.Take(5).ToArray());
                Assert.Equal(5, resume.GetFileSize(server.Url + "my data.bin"));
                resume.DeleteFile(server.Url + "my data.bin");

                var upload = new FtpManager(server.Url, local, server.Url + "up.bin", 2, 30, server.User, server.Password, true, false);
                int uploaded = 0;
                upload.OnUploadCompleted += (s, e) => uploaded++;
                upload.UploadFile();
                // A second upload to the same target through a new manager; the count stays 1
                // because only the first manager's event was subscribed.
                new FtpManager(server.Url, local, server.Url + "up.bin", 2, 30, server.User, server.Password, true, false).UploadFile();
                Assert.Equal(1, uploaded);
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(server.Folder, "up.bin")));

                // Sorted because the server need not list names in order; data.bin and up.bin are
                // the only files left in the root.
                Assert.Equal(new[] { "data.bin", "up.bin" }, upload.GetListDirectory().OrderBy(f => f));
                Assert.Contains(upload.GetListDirectoryDetails(), line => line.Contains(" 20000 ") && line.EndsWith(" up.bin"));
                upload.DeleteFile(server.Url + "up.bin");
                Assert.False(File.Exists(Path.Combine(server.Folder, "up.bin")));
                // Asking the size of the deleted file is expected to fail with WebException.
                Assert.Throws<WebException>(() => upload.GetFileSize(server.Url + "up.bin"));
            }
        }

        // A failed download is retried, then reported
        [Fact]
        public void FtpManagerRetriesAFailedDownloadAndRaisesTheFailedEvent()
        {
            using (var server = new FtpServer(false))
            {
                string local = server.Folder + "-missing.bin";
                // The third argument is 3 here, and for a file the server lacks the test expects
                // three chunk failures, one failed event, no completion and no local file, with
                // the FTP 550 reply in the message.
                var ftp = new FtpManager(server.Url + "missing.bin", local, 3, 30, server.User, server.Password, true);
                int chunkFailed = 0, failed = 0, completed = 0;
                ftp.OnDownloadChunkFailed += (s, e) => chunkFailed++;
                ftp.OnDownloadFailed += (s, e) => failed++;
                ftp.OnDownloadCompleted += (s, e) => completed++;
                ftp.Download();
                Assert.Equal(3, chunkFailed);
                Assert.Equal(1, failed);
                Assert.Equal(0, completed);
                Assert.False(ftp.DownloadHasFinished);
                Assert.Contains("550", ftp.ExceptionMessage);
                Assert.False(File.Exists(local));
            }
        }

        // Over TLS
        [Fact]
        public void FtpManagerDownloadsOverSsl()
        {
            using (var server = new FtpServer(true))
            {
                byte[] data = RandomBytes(30000);
                File.WriteAllBytes(Path.Combine(server.Folder, "secure.bin"), data);
                string local = server.Folder + "-secure.bin";
                // The local file already holds the first 1000 bytes, so the TLS download must
                // resume as well.
                File.WriteAllBytes(local, data.Take(1000).ToArray());
                // The server's certificate is self-signed, so validation is set to accept any
                // certificate during the test; the setting is process-wide, hence the previous
                // callback is put back in finally.
                var validation = ServicePointManager.ServerCertificateValidationCallback;
                ServicePointManager.ServerCertificateValidationCallback = (s, certificate, chain, errors) => true;
                try
                {
                    var ftp = new FtpManager(server.Url + "secure.bin", local, server.Url + "secure-up.bin", 2, 30, server.User, server.Password, true, true);
                    int completed = 0;
                    ftp.OnDownloadCompleted += (s, e) => completed++;
                    ftp.DownloadWithSsl();
                    Assert.Equal(1, completed);
                    Assert.Equal(data, File.ReadAllBytes(local));

                    var plain = new FtpManager(server.Url + "secure.bin", server.Folder + "-plain.bin", server.Url, 1, 30, server.User, server.Password, true, false);
                    // Assert.Throws checks the exact type: a manager built with false as its last
                    // argument must fail on DownloadWithSsl with Exception itself, not a subclass.
                    Assert.Throws<Exception>(() => plain.DownloadWithSsl());
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback = validation;
                }
            }
        }
    }
}
