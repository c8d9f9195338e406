/*
 * Reads and writes Service rows through an Entity Framework object context supplied by the caller.
 * Adds save at once. UpdateService saves whatever changes are pending on the context, so callers
 * edit an entity from GetServiceById and then call it.
 */
using System.Collections.Generic;
using System.Linq;
using Melrinex.AgentsPoolService.EDM;

namespace Melrinex.AgentsPoolService.Repositories
{
    public class ServiceRepository
    {
        private readonly AgentsPoolServiceEntities _agentsPoolServiceEntities;
        internal ServiceRepository(AgentsPoolServiceEntities entities)
        {
            _agentsPoolServiceEntities = entities;
            // Turns lazy loading on for the whole supplied context, which affects every other user
            // of it.
            _agentsPoolServiceEntities.ContextOptions.LazyLoadingEnabled = true;
        }
        internal void AddNewService(Service service)
        {
            _agentsPoolServiceEntities.Services.AddObject(service);
            _agentsPoolServiceEntities.SaveChanges();
        }

        internal Service GetServiceById(long id)
        {
            var service = _agentsPoolServiceEntities.Services.Where(p => p.Id == id).FirstOrDefault();
            return service;
        }

        internal void UpdateService()
        {
            _agentsPoolServiceEntities.SaveChanges();
        }


        /// <summary>
        /// Matches names containing serviceName with IsActive equal to state. It returns at most
        /// 500 rows and applies no ordering.
        /// </summary>
        internal List<Service> GetServiceByFilters(string serviceName, bool state)
        {
            var serviceList = _agentsPoolServiceEntities.Services.Where(s => s.Name.Contains(serviceName) && s.IsActive == state).Take(500).ToList();
            return serviceList;
        }


        internal List<Service> GetAllServices()
        {
            var serviceList = _agentsPoolServiceEntities.Services.Where(s => s.IsActive).Take(500).ToList();
            return serviceList;
        }
    }
}
