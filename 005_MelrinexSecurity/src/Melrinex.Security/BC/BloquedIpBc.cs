/*
 * Keeps a per-address block list: each method looks the address up through one repository, then
 * creates the record, flips its IsBlocked flag or reads it. All repositories are built on a single
 * SecurityEntities instance, so an entity fetched in one call is tracked by the same context that
 * later saves it. BloqueIp falls back to CreateBloquedIp when no record exists yet.
 */
using System;
using System.Collections.Generic;
using Melrinex.Security.EDM;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;

namespace Melrinex.Security.BC
{
    public class BloquedIpBc
    {
        #region Attributes

        /// <summary>
        /// Created once per instance and handed to both repositories, so they share one unit of
        /// work.
        /// </summary>
        private readonly SecurityEntities _securityContext;
        private readonly BlockedIpRepository _bloquedIpRepository;
        private readonly UserRepository _userRepository;

        #endregion

        #region Constructors

        public BloquedIpBc()
        {
            _securityContext = new SecurityEntities();
            _bloquedIpRepository = new BlockedIpRepository(_securityContext);
            _userRepository = new UserRepository(_securityContext);
        }

        #endregion

        #region Actions

        public long CreateBloquedIp(BloquedIpVem bloquedIpVem)
        {
            // Works as get-or-create: a repeat call for the same Ip returns the existing record's
            // Id, even if that record is currently unblocked, instead of adding a row.
            BlockedIp bloquedIp = _bloquedIpRepository.GetBloquedIpByIp(bloquedIpVem.Ip);
            if (bloquedIp == null)
            {
                // A new record starts active and blocked, with creation and update dates both set
                // to the current local time.
                var entity = new BlockedIp
                                 {
                                     Ip = bloquedIpVem.Ip,
                                     UpdateDate = DateTime.Now,
                                     CreationDate = DateTime.Now,
                                     IsActive = true,
                                     IsBlocked = true
                                 };
                _bloquedIpRepository.AddNewBloquedIp(entity);
                return entity.Id;
            }
            return bloquedIp.Id;
        }

        public bool IsIpBloqued(string ip)
        {
            BlockedIp bloquedIp = _bloquedIpRepository.GetBloquedIpByIp(ip);
            // An unknown address counts as not blocked; a known one is blocked only while
            // IsBlocked is true.
            if (bloquedIp != null && bloquedIp.IsBlocked)
                return true;

            return false;
        }

        public long UnBloqueIp(string ip)
        {
            BlockedIp bloquedIp = _bloquedIpRepository.GetBloquedIpByIp(ip);
            // 0 signals that no record exists for the address, so nothing is changed.
            if (bloquedIp == null)
                return 0;
            bloquedIp.IsBlocked = false;
            bloquedIp.UpdateDate = DateTime.Now;
            // UpdateBloquedIp takes no entity, so the edit is picked up because bloquedIp was
            // loaded through the shared context.
            _bloquedIpRepository.UpdateBloquedIp();
            return bloquedIp.Id;
        }

        public long BloqueIp(string ip)
        {
            BlockedIp bloquedIp = _bloquedIpRepository.GetBloquedIpByIp(ip);
            // An unknown address is created already blocked, and its new Id is returned.
            if (bloquedIp == null)
                return CreateBloquedIp(new BloquedIpVem { Ip = ip });
            bloquedIp.IsBlocked = true;
            bloquedIp.UpdateDate = DateTime.Now;
            _bloquedIpRepository.UpdateBloquedIp();
            return bloquedIp.Id;
        }

        public List<BloquedIpVem> GetAllBloquedIps()
        {
            List<BlockedIp> blockedIps = _bloquedIpRepository.GetAllBloquedIps();
            var bloquedIpVems = new List<BloquedIpVem>();
            foreach (BlockedIp bloquedIp in blockedIps)
            {
                // Only Id, Ip and the two dates are copied into each view.
                var bloquedIpVem = new BloquedIpVem()
                                       {
                                           Id = bloquedIp.Id,
                                           Ip = bloquedIp.Ip,
                                           CreationDate = bloquedIp.CreationDate,
                                           UpdateDate = bloquedIp.UpdateDate
                                       };
                bloquedIpVems.Add(bloquedIpVem);
            }
            return bloquedIpVems;
        }

        #endregion
    }
}
