/*
 * Object context for the agents pool model. Each of the three constructors opens the
 * "AgentsPoolServiceEntities" container from a different connection source and turns lazy loading
 * on. The Agents and Services sets are created on first read and then reused for the life of the
 * context.
 */
namespace Melrinex.AgentsPoolService.EDM
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    public class AgentsPoolServiceEntities : ObjectContext
    {
        /// <summary>
        /// The "name=" form looks up the connection string of that name in the application's
        /// configuration file.
        /// </summary>
        public AgentsPoolServiceEntities() : base("name=AgentsPoolServiceEntities", "AgentsPoolServiceEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
        public AgentsPoolServiceEntities(string connectionString) : base(connectionString, "AgentsPoolServiceEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
        public AgentsPoolServiceEntities(EntityConnection connection) : base(connection, "AgentsPoolServiceEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        private ObjectSet<Agent> _Agents;
        private ObjectSet<Service> _Services;
    
        public ObjectSet<Agent> Agents
        {
            get
            {
                if ((_Agents == null))
                {
                    _Agents = CreateObjectSet<Agent>("Agents");
                }
                return _Agents;
            }
        }

        public ObjectSet<Service> Services
        {
            get
            {
                if ((_Services == null))
                {
                    _Services = CreateObjectSet<Service>("Services");
                }
                return _Services;
            }
        }
    }
}
