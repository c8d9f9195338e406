/*
 * Records suspicious requests per IP and calendar day and blocks an IP once its daily count
 * reaches the application's limit. Each day's hits live in one row, with every hit serialized into
 * its XML column and a counter of qualifying hits. When the counter reaches the limit, BloquedIpBc
 * is asked to block the IP. All three repositories share the one SecurityEntities context created
 * in the constructor. GetAttackHitsByFilters reads the daily rows back and expands each row's XML
 * into a nested hit list.
 */
using System;
using System.Collections.Generic;
using Melrinex.Security.EDM;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;

namespace Melrinex.Security.BC
{
    public class AttackHitBc
    {
        private readonly SecurityEntities _securityContext;

        private readonly AttackHitRepository _attackHitRepository;

        private readonly UserRepository _userRepository;

        private readonly ApplicationReposirtory _applicationRepository;

        public AttackHitBc()
        {
            _securityContext = new SecurityEntities();
            _attackHitRepository = new AttackHitRepository(_securityContext);
            _userRepository = new UserRepository(_securityContext);
            _applicationRepository = new ApplicationReposirtory(_securityContext);
        }

        public long CreateAttackHit(AttackHitVem hit)
        {
            var today = DateTime.Now;
            // The lookup key is the IP plus today's day, month and year, so a fresh row and
            // counter start each calendar day.
            var hitReg = _attackHitRepository.GetAttackHitByDate(hit.Ip, today.Day, today.Month, today.Year);
            var hits = new List<AttackHitVem>();
            // On the first hit of the day, Hits starts at 1 whatever the method or source, and the
            // method returns before the limit check below.
            if (hitReg == null)
            {
                var hitentity = new AttackHit
                                    {
                                        Ip = hit.Ip,
                                        UpdateDate = DateTime.Now,
                                        CreationDate = DateTime.Now,
                                        Day = today.Day,
                                        Month = today.Month,
                                        Year = today.Year,
                                        IsActive = true
                                    };
                hit.CreationDate = DateTime.Now;
                hits.Add(hit);
                hitentity.XML = XMLCreator.CreateAttackHitXML(hits);
                hitentity.Hits = 1;
                _attackHitRepository.AddNewAttackHit(hitentity);
                return hitentity.Id;
            }
            // The stored XML is parsed into the list, the new hit is appended and the whole list
            // is re-serialized. Every hit is kept in the XML, GET ones included.
            XMLCreator.GetAttackHitList(hitReg.XML, hits);
            hit.CreationDate = DateTime.Now;
            hitReg.UpdateDate = DateTime.Now;
            hits.Add(hit);
            hitReg.XML = XMLCreator.CreateAttackHitXML(hits);

            // Only non-GET requests that did not come from "DoSAuthorize" raise the counter. A GET
            // hit is recorded in the XML but leaves Hits unchanged.
            if (hit.Method != "GET" && hit.HitSource !="DoSAuthorize")
                hitReg.Hits += 1;

            _attackHitRepository.UpdateAttackHit();

            



            var applicationInDb = _applicationRepository.GetAppById(hit.ApplicationId);

            // The value is nullable because it comes from the application's MaxHits. If that is
            // null, the lifted >= comparison below is false and no block happens.
            long? maxHits = 0;

            if (applicationInDb != null)
            {
                maxHits = applicationInDb.MaxHits;
            }
            else
            {
                // An unknown ApplicationId falls back to 100. For example, a row moving from 99 to
                // 100 qualifying hits triggers a block.
                maxHits = 100;//Default value
            }

            // Because Hits stays at or above the limit, every later hit that day repeats the
            // CreateBloquedIp call.
            if (hitReg.Hits >= maxHits)
            {
                var bloquedIp = new BloquedIpVem
                                    {
                                        Ip = hitReg.Ip
                                    };
                var bloquedBc = new BloquedIpBc();
                bloquedBc.CreateBloquedIp(bloquedIp);
            }


            return hitReg.Id;
        }
        public List<AttackHitVem> GetAttackHitsByFilters(string ip, DateTime from, DateTime to)
        {
            var hits = new List<AttackHitVem>();
            // The range is split into day, month and year parts to match how rows are keyed.
            var hitsInDb = _attackHitRepository.GetAttackHitsByFilters(ip, from.Day, from.Month,
                                                                       from.Year, to.Day, to.Month, to.Year);

            foreach (var hit in hitsInDb)
            {
                // Only Id and Ip are copied from the row; the individual hits come from its XML.
                var hitVem = new AttackHitVem
                                 {
                                     Id = hit.Id,
                                     Ip = hit.Ip,
                                     InsideHits = new List<AttackHitVem>()
                                 };
                XMLCreator.GetAttackHitList(hit.XML, hitVem.InsideHits);
                hits.Add(hitVem);
            }


            return hits;
        }
    }
}
