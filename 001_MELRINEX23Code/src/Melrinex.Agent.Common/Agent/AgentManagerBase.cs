/*
 * Keeps one external agent executable running as a hidden child process. Execute and
 * RestartExecution call RunMainExecution, which starts the process and then blocks. Each pass
 * checks whether the process has exited, restarts it if so, and sleeps for the configured time.
 * StopExecution sets a flag that the loop reads once per pass. When the loop ends, the child
 * process is killed, with each attempt written to the event log.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace Melrinex.Agent.Common.Agent
{

    public class AgentManagerBase
    {
        private AgentVm _agent;

        private readonly EventLog _logger;

        /// <summary>
        /// Read only between loop passes, so a stop takes effect after the current sleep.
        /// </summary>
        bool _stopAgent;
        /// <summary>
        /// Milliseconds, passed to Thread.Sleep after every pass, including failed ones.
        /// </summary>
        int _serviceSleepingTime;

        public AgentManagerBase(EventLog eventLogger, int serviceSleepingTime, string agentName, string agentPath)
        {
            _agent = new AgentVm();
            _agent.Name = agentName;
            _agent.Path = agentPath;
            _logger = eventLogger;
            _stopAgent = false;
            _serviceSleepingTime = serviceSleepingTime;
        }

        /// <summary>
        /// Blocks the calling thread until StopExecution is called from another thread.
        /// </summary>
        public void Execute()
        {
            RunMainExecution();
        }

        public void StopExecution()
        {
            _logger.WriteEntry("Seting StopAgent to TRUE", EventLogEntryType.Information);
            _stopAgent = true;
        }

        /// <summary>
        /// Clears the stop flag and starts a fresh process through SetAgent, blocking just like
        /// Execute.
        /// </summary>
        public void RestartExecution()
        {
            _logger.WriteEntry("Restarting execution", EventLogEntryType.Information);
            _stopAgent = false;
            RunMainExecution();
        }

        /// Private methods ///
        private void RunMainExecution()
        {
            SetAgent();
            while (!_stopAgent)
            {
                try
                {
                    // Any exception from a pass is logged, and the loop waits before trying again
                    // rather than ending.
                    ManageAgent();
                    Thread.Sleep(_serviceSleepingTime);
                }
                catch (Exception ex)
                {
                    _logger.WriteEntry(ex.Message, EventLogEntryType.Error);
                    Thread.Sleep(_serviceSleepingTime);
                }
            }

            if (_stopAgent)
            {
                _logger.WriteEntry("StopAgent is TRUE", EventLogEntryType.Information);
                // ProcessAgent is null when the executable was missing at start, so there is
                // nothing to kill.
                if (_agent.ProcessAgent != null) KillProcess(_agent.ProcessAgent);
            }

        }

        /// <summary>
        /// Only an existing file is started. Otherwise a warning is logged and ProcessAgent keeps
        /// its previous value.
        /// </summary>
        private void SetAgent()
        {
            if (File.Exists(_agent.Path))
            {
                Process procAgent = new Process();
                RunProcess(procAgent, _agent.Path);
                _agent.ProcessAgent = procAgent;
            }
            else
            {
                string message = string.Format("The agent: [{0}], with path: [{1}] does not exists", _agent.Name, _agent.Path);
                _logger.WriteEntry(message, EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Starts the file directly, without the shell and with no window, then logs the new
        /// process id and name.
        /// </summary>
        private void RunProcess(Process targetProcess, string targetProcessPath)
        {
            targetProcess.StartInfo.UseShellExecute = false;
            targetProcess.StartInfo.FileName = targetProcessPath;
            targetProcess.StartInfo.CreateNoWindow = true;
            targetProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            targetProcess.Start();

            string message = string.Format("Starting process Id: {0}, Name: {1}", targetProcess.Id, targetProcess.ProcessName);
            _logger.WriteEntry(message, EventLogEntryType.Information);
        }

        /// <summary>
        /// If HasExited throws, for example because ProcessAgent is null, the process counts as
        /// still running and nothing is restarted.
        /// </summary>
        private void ManageAgent()
        {
            bool controlProcessHasExited = false;

            try
            {
                controlProcessHasExited = _agent.ProcessAgent.HasExited;
            }
            catch (Exception)
            {

            }

            if (controlProcessHasExited)
            {
                string messageException = string.Format("It seems the agent: [{0}] was shut down with code: {1}, at: {2}",
                                                _agent.ProcessAgent.ProcessName, _agent.ProcessAgent.ExitCode, _agent.ProcessAgent.ExitTime);
                _logger.WriteEntry(messageException, EventLogEntryType.Warning);

                // restart process //
                if (_agent.ProcessAgent == null) _agent.ProcessAgent = new Process();
                // Reuses the same Process object and path, so the next pass checks the restarted
                // process.
                RunProcess(_agent.ProcessAgent, _agent.Path);
            }
        }

        /// <summary>
        /// Loops until the process reports it has exited. Kill errors are logged as warnings and
        /// the kill is tried again, so this returns only once the process is gone.
        /// </summary>
        private void KillProcess(Process targetProcess)
        {
            string message;

            while (!targetProcess.HasExited)
            {
                message = string.Format("Trying to kill {0} process", targetProcess.ProcessName);
                _logger.WriteEntry(message, EventLogEntryType.Information);
                try
                {
                    targetProcess.Kill();
                }
                catch (Exception ex)
                {
                    message = string.Format("Trying to kill {0} process - ", ex.Message);
                    _logger.WriteEntry(message, EventLogEntryType.Warning);
                }
            }

            message = string.Format("Linked process: [{0}] has been killed", targetProcess.ProcessName);
            _logger.WriteEntry(message, EventLogEntryType.Information);
        }
    }
}
