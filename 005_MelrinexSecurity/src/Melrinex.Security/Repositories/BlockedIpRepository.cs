using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;

namespace Melrinex.Security.Repositories
{
    /// <summary>
    /// Represents de methos to access de data base from the BlockIp Entity
    /// </summary>
    internal class BlockedIpRepository
    {
        private readonly SecurityEntities _securityContext;

        /// <summary>
        /// The context comes from the caller and may be shared; enabling lazy loading here changes
        /// it for every other user of the same context.
        /// </summary>
        internal BlockedIpRepository(SecurityEntities context)
        {
            _securityContext = context;

            _securityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Create and save in the data base a new BlockIp
        /// </summary>
        /// <param name="newBlockedIp"> The new BlockIp to create</param>
        internal void AddNewBloquedIp(BlockedIp newBlockedIp)
        {

            // SaveChanges commits every pending change tracked by the context, not only this new
            // row.
            _securityContext.BlockedIps.AddObject(newBlockedIp);
            _securityContext.SaveChanges();
        }

        /// <summary>
        ///  Get the BlockIp with the Id = BlockIp
        /// </summary>
        /// <param name="id">Id that identify a BlockIp </param>
        /// <returns> null if the BlockIp with the id does not exists, else the the BlockIp that match with the Id </returns>
        internal BlockedIp GetBloquedIpById(long id)
        {
            //Search into the data base the BlockedIp with the Id = id
            BlockedIp blockedIp = (from r in _securityContext.BlockedIps
                                   where r.Id == id
                                   select r).FirstOrDefault();

            return blockedIp;
        }

        /// <summary>
        ///  Get the BlockIp that match with the ip and are Active.
        /// </summary>
        /// <param name="ip">Identifier ip of a Blocked ip</param>
        /// <returns> null if an active BlockIp with the ip does not exists, else the the BlockIp that match with the ip </returns>
        internal BlockedIp GetBloquedIpByIp(string ip)
        {
            //Search into the data base the active BlockedIp with the Ip = ip
            BlockedIp blockedIp = (from r in _securityContext.BlockedIps
                                   where (r.Ip == ip && r.IsActive == true)
                                   select r).FirstOrDefault();

            // With no ordering, which row comes back is not defined if several active entries
            // share the same ip; inactive entries are never returned.
            return blockedIp;
        }

        /// <summary>
        /// Get the list of the BlokedIp registers that are not deactivated
        /// </summary>
        /// <returns> the list of the BlokedIp registers that are not deactivated, if there is not 
        /// returns an empty list</returns>
        internal List<BlockedIp> GetAllBloquedIps()
        {
            // Only active entries are listed; GetBloquedIpById ignores IsActive and can still
            // reach an inactive one.
            List<BlockedIp> bloquedIp = (from r in _securityContext.BlockedIps
                                         where r.IsActive == true
                                         select r).ToList();

            return bloquedIp;
        }

        /// <summary>
        /// Saves changes made to entities already tracked by this context; an entity read through
        /// another context is not saved by this call.
        /// </summary>
        internal void UpdateBloquedIp()
        {
            _securityContext.SaveChanges();
        }

    }
}
