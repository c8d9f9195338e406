/*
 * Runs one agent's work loop while a named single-instance guard is held. Main stores the id,
 * reads the agent's record, and while it is marked active sets status Execution, calls the
 * subclass's Execute, then waits. Wait sleeps in 5-second slices and re-reads the record after
 * each one, so a deactivated agent stops within about 5 seconds. The id, active flag and wait time
 * are static, so every instance in the process shares them. After the loop ends, the last-run time
 * and Stopped status are written.
 */
using System;
using Melrinex.AgentsPoolAgent.BC;
using Melrinex.AgentsPoolService.VEM;
using System.Threading;
using Melrinex.AgentsPoolService.State;

namespace Melrinex.Agent.Common.Agent
{
    public abstract class AgentBase
    {
        private static long _agentId;
        private static bool _isActive;
        private static long _waitTime;

        public abstract void Execute();

        public void Main(string agentAssembly, long agentId)
        {
            AgentBc agentBc = new AgentBc();
            // The guard is disposed before the last-run time and Stopped status are written.
            using (SingleGlobalInstance instance = new SingleGlobalInstance(1000, agentAssembly))
            {
                _agentId = agentId;
                VerifyAgentData();
                while (_isActive)
                {
                    agentBc.UpdateAgentStatusByAgentId(_agentId, ERunState.Execution);
                    Execute();
                    Wait();
                }
            }
            agentBc.UpdateLastRunAgentsByAppId(_agentId, DateTime.Now);
            agentBc.UpdateAgentStatusByAgentId(_agentId, ERunState.Stopped);
        }

        private static void VerifyAgentData()
        {
            AgentBc agentBc = new AgentBc();
            AgentVem agentVem = agentBc.GetAgentById(_agentId);
            _isActive = agentVem.IsActive;
            // Sleeping times under 5000 ms are raised to 5000, so Wait always runs at least one
            // 5-second slice.
            _waitTime = agentVem.SleepingTime < 5000 ? 5000 : agentVem.SleepingTime;
        }

        private static void Wait()
        {
            AgentBc agentBc = new AgentBc();
            agentBc.UpdateAgentRunStateById(_agentId, EAgentRunState.Sleeping);
            // Integer division drops the remainder: 12000 ms gives 2 loops, or 10 seconds of
            // sleep.
            long totalLoops = _waitTime / 5000;
            for (int i = 0; i < totalLoops; i++)
            {
                Thread.Sleep(5000);
                VerifyAgentData();
                if (_isActive == false)
                {
                    break;
                }
            }
        }
    }
}
