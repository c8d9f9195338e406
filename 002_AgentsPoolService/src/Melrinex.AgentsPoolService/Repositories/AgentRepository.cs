/*
 * Data access for agents over one shared AgentsPoolServiceEntities context. Queries filter Agents
 * by id or by application, with GetAgentsByAppId keeping only active rows and GetAllAgentsByAppId
 * keeping all of them. Writes call SaveChanges, so UpdateAgent saves every pending change the
 * context tracks, not just one agent.
 */
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using Melrinex.AgentsPoolService.EDM;

namespace Melrinex.AgentsPoolService.Repositories
{
    public class AgentRepository
    {
        private readonly AgentsPoolServiceEntities _agentsPoolServiceEntities;
        internal AgentRepository(AgentsPoolServiceEntities entities)
        {
            _agentsPoolServiceEntities = entities;
            // Turns lazy loading on even if the caller's context had it switched off.
            _agentsPoolServiceEntities.ContextOptions.LazyLoadingEnabled = true;
        }
        internal void AddNewAgent(Agent agent)
        {
            _agentsPoolServiceEntities.Agents.AddObject(agent);
            _agentsPoolServiceEntities.SaveChanges();
        }

        internal Agent GetAgentById(long id)
        {
            // FirstOrDefault yields null when no agent has this id.
            var agent = _agentsPoolServiceEntities.Agents.Where(a => a.Id == id).FirstOrDefault();
            return agent;
        }

        internal Agent GetAgentByIdWithRefresh(long id)
        {
            var agent = GetAgentById(id);
            // StoreWins overwrites the tracked agent's values with the database row, which throws
            // away unsaved edits to it.
            if (agent != null)
                _agentsPoolServiceEntities.Refresh(RefreshMode.StoreWins, agent);
            return agent;
        }

        internal void UpdateAgent()
        {
            _agentsPoolServiceEntities.SaveChanges();
        }

        internal List<Agent> GetAgentsByAppId(long appId)
        {
            var agentList = _agentsPoolServiceEntities.Agents.Where(a => a.ApplicationId == appId && a.IsActive).ToList();
            return agentList;
        }

        internal List<Agent> GetAllAgentsByAppId(long appId)
        {
            var agentList = _agentsPoolServiceEntities.Agents.Where(a => a.ApplicationId == appId).ToList();
            return agentList;
        }
    }
}
