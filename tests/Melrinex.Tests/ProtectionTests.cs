/*
 * Integration tests of IP blocking and attack-hit counting. NewIp makes a private-range address
 * that changes between calls and runs, so each test most likely works on an IP with no earlier
 * rows. BloquedIpBc is checked for creating, unblocking, blocking and listing. AttackHitBc is
 * checked for gathering an IP's hits of one day into a single record that blocks the IP once the
 * application's MaxHits is passed.
 */
using System;
using System.Linq;
using Melrinex.Security.BC;
using Melrinex.Security.VEM;
using Xunit;

namespace Melrinex.Tests
{
    public class ProtectionTests
    {
        /// <summary>
        /// The seed lies in 0..199. All tests share it, and NewIp advances it atomically.
        /// </summary>
        private static long nextIp = DateTime.Now.Ticks % 200;

        public ProtectionTests()
        {
            TestDatabase.Ensure();
        }

        private static string NewIp()
        {
            long n = System.Threading.Interlocked.Increment(ref nextIp) + DateTime.Now.Ticks % 1000 * 1000;
            return "10." + (n >> 16 & 255) + "." + (n >> 8 & 255) + "." + (n & 255);
        }

        [Fact]
        public void IpsAreBlockedUnblockedCheckedAndListed()
        {
            string ip = NewIp();
            var bc = new BloquedIpBc();
            Assert.False(bc.IsIpBloqued(ip));

            long id = bc.CreateBloquedIp(new BloquedIpVem { Ip = ip });
            // Blocking an IP that is already stored returns the existing id instead of adding a
            // row.
            Assert.Equal(id, new BloquedIpBc().CreateBloquedIp(new BloquedIpVem { Ip = ip }));
            Assert.True(new BloquedIpBc().IsIpBloqued(ip));
            // Unblock and block both return the id of the same record, which switches between
            // states.
            Assert.Equal(id, new BloquedIpBc().UnBloqueIp(ip));
            Assert.False(new BloquedIpBc().IsIpBloqued(ip));
            Assert.Equal(id, new BloquedIpBc().BloqueIp(ip));
            Assert.True(new BloquedIpBc().IsIpBloqued(ip));
            Assert.Equal(new[] { id }, new BloquedIpBc().GetAllBloquedIps().Where(b => b.Ip == ip).Select(b => b.Id));
        }

        [Fact]
        public void HitsOfAnIpAccumulateForTheDayAndBlockItAtTheApplicationMaxHits()
        {
            // MaxHits 3 on a new application sets the limit that the hits below are counted
            // against.
            long appId = new ApplicationBc().CreateApplication(new ApplicationVem { Name = SecuritySetUp.Unique("App"), Description = "Hits", MainPartnerId = 1, MaxHits = 3, EmailHits = 1 }, SecuritySetUp.SystemAdmin());
            string ip = NewIp();
            var bc = new AttackHitBc();

            long id = bc.CreateAttackHit(new AttackHitVem { Ip = ip, ApplicationId = appId, Method = "POST", URL = "/login", HitSource = "Login" });
            // Hits of the same IP on the same day accumulate in one record, so each call returns
            // the first id.
            Assert.Equal(id, new AttackHitBc().CreateAttackHit(new AttackHitVem { Ip = ip, ApplicationId = appId, Method = "GET", URL = "/page" }));
            Assert.Equal(id, new AttackHitBc().CreateAttackHit(new AttackHitVem { Ip = ip, ApplicationId = appId, Method = "POST", URL = "/login" }));
            // Three hits reach the limit without blocking; the fourth goes past it and blocks the
            // IP.
            Assert.False(new BloquedIpBc().IsIpBloqued(ip));
            new AttackHitBc().CreateAttackHit(new AttackHitVem { Ip = ip, ApplicationId = appId, Method = "POST", URL = "/admin", RequestedURL = "/admin/users" });
            Assert.True(new BloquedIpBc().IsIpBloqued(ip));

            // The date filters cover whole days and include both ends. Inner hits keep arrival
            // order, with method, URL and, when given, the requested URL.
            AttackHitVem day = Assert.Single(new AttackHitBc().GetAttackHitsByFilters(ip, DateTime.Today, DateTime.Today));
            Assert.Equal(id, day.Id);
            Assert.Equal(id, Assert.Single(new AttackHitBc().GetAttackHitsByFilters(ip, DateTime.Today.AddDays(-40), DateTime.Today.AddDays(40))).Id);
            Assert.Equal(new[] { "/login", "/page", "/login", "/admin" }, day.InsideHits.Select(h => h.URL));
            Assert.Equal(new[] { "POST", "GET", "POST", "POST" }, day.InsideHits.Select(h => h.Method));
            Assert.Equal("/admin/users", day.InsideHits.Last().RequestedURL);
            // A later date range, or an unused IP, gives nothing.
            Assert.Empty(new AttackHitBc().GetAttackHitsByFilters(ip, DateTime.Today.AddDays(1), DateTime.Today.AddDays(2)));
            Assert.Empty(new AttackHitBc().GetAttackHitsByFilters(NewIp(), DateTime.Today, DateTime.Today));
        }
    }
}
