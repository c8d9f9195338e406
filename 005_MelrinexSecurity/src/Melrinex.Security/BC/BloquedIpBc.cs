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

        public long CreateBloquedIp(BloquedIpVem hit)
        {
            BlockedIp bloquedIp = _bloquedIpRepository.GetBloquedIpByIp(hit.Ip);
            if (bloquedIp == null)
            {
                var entity = new BlockedIp
                                 {
                                     Ip = hit.Ip,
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
            BlockedIp hit = _bloquedIpRepository.GetBloquedIpByIp(ip);
            if (hit != null && hit.IsBlocked)
                return true;

            return false;
        }

        public long UnBloqueIp(string ip)
        {
            BlockedIp hit = _bloquedIpRepository.GetBloquedIpByIp(ip);
            if (hit == null)
                return 0;
            hit.IsBlocked = false;
            hit.UpdateDate = DateTime.Now;
            _bloquedIpRepository.UpdateBloquedIp();
            return hit.Id;
        }

        public long BloqueIp(string ip)
        {
            BlockedIp hit = _bloquedIpRepository.GetBloquedIpByIp(ip);
            if (hit == null)
                return CreateBloquedIp(new BloquedIpVem { Ip = ip });
            hit.IsBlocked = true;
            hit.UpdateDate = DateTime.Now;
            _bloquedIpRepository.UpdateBloquedIp();
            return hit.Id;
        }

        public List<BloquedIpVem> GetAllBloquedIps()
        {
            List<BlockedIp> blockedIps = _bloquedIpRepository.GetAllBloquedIps();
            var bloquedIpVems = new List<BloquedIpVem>();
            foreach (BlockedIp bloquedIp in blockedIps)
            {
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
