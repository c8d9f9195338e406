/*
 * Flat agent data passed between AgentBc and its callers; the entity's long State and
 * AgentRunState appear here as enums. Which properties are filled depends on the AgentBc method,
 * and a missing last run shows as DateTime.MinValue.
 */
using System;
using Melrinex.AgentsPoolService.State;

namespace Melrinex.AgentsPoolService.VEM
{
    public class AgentVem
    {
        public long Id { get; set; }
        public string CreatorName { get; set; }
        public string UpdaterName { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public long ApplicationId { get; set; }
        public DateTime LastRunDate { get; set; }
        public long SleepingTime { get; set; }
        public string Path { get; set; }
        public ERunState State { get; set; }
        public bool KeepAlive { get; set; }
        public EAgentRunState AgentRunState { get; set; }
        public bool IsDebugging { get; set; }
    }
}
