/*
 * Stores and queries AttackHit rows per IP and calendar day through a caller-supplied
 * SecurityEntities context, committing each insert immediately and leaving updates to a bare
 * SaveChanges.
 */
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;

namespace Melrinex.Security.Repositories
{
    internal class AttackHitRepository
    {
        private readonly SecurityEntities _securityContext;

        internal AttackHitRepository(SecurityEntities context)
        {
            _securityContext = context;

            _securityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal void AddNewAttackHit(AttackHit newAttackHit)
        {
            _securityContext.AttackHits.AddObject(newAttackHit);
            _securityContext.SaveChanges();
        }

        internal AttackHit GetAttackHitById(long id)
        {
            var result = _securityContext.AttackHits.Where(r => r.Id == id).FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Saves every pending change on the shared context, not only edits to AttackHit rows.
        /// </summary>
        internal void UpdateAttackHit()
        {
            _securityContext.SaveChanges();
        }

        internal List<AttackHit> GetAttackHitsByFilters(string ip, long fromDay, long fromMonth, long fromYear, long toDay , long toMonth, long toYear)
        {
            // Each date is packed as Year*10000 + Month*100 + Day so that a single comparison
            // orders it; year 12, month 3, day 9 gives 120309, and both ends of the range are
            // inclusive.
            var result =
                _securityContext.AttackHits.Where(r => r.Ip == ip
                                    && r.Year * 10000 + r.Month * 100 + r.Day >= fromYear * 10000 + fromMonth * 100 + fromDay
                                    && r.Year * 10000 + r.Month * 100 + r.Day <= toYear * 10000 + toMonth * 100 + toDay)
                                    .ToList();
            return result;
        }
        
        /// <summary>
        /// Returns null when that IP has no row for the given day.
        /// </summary>
        internal AttackHit GetAttackHitByDate(string ip, long day, long month, long year)
        {
            var result = _securityContext.AttackHits.Where(r => r.Ip == ip && r.Day == day && r.Month == month &&
                                                      r.Year == year).FirstOrDefault();
            return result;
        }

    }
}
