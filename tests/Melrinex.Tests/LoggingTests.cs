/*
 * Integration tests of the object-log business class. AddOrUpdateObjectLog stores an XML log per
 * object, and the getters read it back by partner, branch, entity type, month, year and
 * application. Each test draws a new application id from a static counter seeded from the clock
 * and passes it to every write and filtered read. This keeps rows from other tests and earlier
 * runs out of the filtered results. Xml builds the log documents, whose Entry attributes become
 * the comment list read back by object.
 */
using System;
using System.Linq;
using Melrinex.Logging.BC;
using Melrinex.Logging.EDM;
using Melrinex.Logging.Repository;
using Melrinex.Logging.Type;
using Melrinex.Logging.VEM;
using Xunit;

namespace Melrinex.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// The seed is 9000 plus ten times the tick count modulo 100000, so it lies between 9000
        /// and 1,008,990. Each test pre-increments the counter, so no test uses the seed itself.
        /// For example, ticks ending in 04321 give 9000 + 43210 = 52210, and the first test uses
        /// 52211.
        /// </summary>
        private static long nextAppId = 9000 + DateTime.Now.Ticks % 100000 * 10;

        public LoggingTests()
        {
            TestDatabase.Ensure();
        }

        /// <summary>
        /// Wraps each comment in an Entry element whose month is the comment's position plus one,
        /// so the entries get distinct dates. The single-digit month format holds only for up to
        /// nine comments.
        /// </summary>
        private static string Xml(params string[] comments)
        {
            return "<Log>" + string.Concat(comments.Select((c, i) =>
                string.Format("<Entry Date=\"2026-0{0}-10T10:00:00\" Comment=\"{1}\" />", i + 1, c))) + "</Log>";
        }

        [Fact]
        public void SecondCallInTheSameMonthUpdatesTheObjectLog()
        {
            long appId = ++nextAppId;
            var bc = new ObjectLogBc();
            // The first write comes from a model and the second from the parameter overload. The
            // model sets partner 3 and branch 4, so the overload takes branch before partner.
            bc.AddOrUpdateObjectLog(new ObjectLogVem { ApplicationId = appId, PartnerId = 3, BranchId = 4, ObjectId = 900077, ObjectType = (long)EEntitiyType.User, Xml = Xml("created") });
            bc.AddOrUpdateObjectLog(900077, Xml("created", "renamed"), EEntitiyType.User, "detail", appId, 4, 3);

            // Exactly one row holding the second XML shows that the second call in the same month
            // replaced the log instead of adding a row.
            var logs = new ObjectLogBc().GetObjectLogByFilters(3, 4, (long)EEntitiyType.User, DateTime.Now.Month, DateTime.Now.Year, appId);
            var log = Assert.Single(logs);
            Assert.Equal(900077, log.ObjectId);
            Assert.Equal(Xml("created", "renamed"), log.Xml);
        }

        [Fact]
        public void LogsAreReadBackByFiltersAndByObjectWithTheirComments()
        {
            long appId = ++nextAppId;
            var bc = new ObjectLogBc();
            bc.AddOrUpdateObjectLog(900010, Xml("a", "b"), EEntitiyType.User, null, appId, 1, 5);
            bc.AddOrUpdateObjectLog(900011, Xml("c"), EEntitiyType.User, null, appId, 2, 5);
            bc.AddOrUpdateObjectLog(900012, Xml("d"), EEntitiyType.Allowance, null, appId, 1, 6);
            long month = DateTime.Now.Month, year = DateTime.Now.Year;

            // Zero for branch or partner acts as no filter. A year with no writes gives nothing.
            Assert.Equal(new long[] { 900010, 900011 }, bc.GetObjectLogByFilters(5, 0, (long)EEntitiyType.User, month, year, appId).Select(l => l.ObjectId).OrderBy(i => i));
            Assert.Equal(new long[] { 900010 }, bc.GetObjectLogByFilters(5, 1, (long)EEntitiyType.User, month, year, appId).Select(l => l.ObjectId));
            Assert.Equal(new long[] { 900012 }, bc.GetObjectLogByFilters(0, 1, (long)EEntitiyType.Allowance, month, year, appId).Select(l => l.ObjectId));
            Assert.Empty(bc.GetObjectLogByFilters(5, 0, (long)EEntitiyType.User, month, year - 1, appId));

            // The by-object read takes no application id. Its comment list is keyed by entry date,
            // and each value maps attribute names such as "Comment" to their text.
            ObjectLogVem byObject = bc.GetObjectLogByObjectId(900010, (long)EEntitiyType.User, month, year);
            Assert.Equal(5, byObject.PartnerId);
            Assert.Equal(new[] { "a", "b" }, byObject.CommentList.OrderBy(c => c.Key).Select(c => c.Value["Comment"]));
            Assert.Null(bc.GetObjectLogByObjectId(900010, (long)EEntitiyType.Allowance, month, year));

            var repository = new ObjectLogRepository(new LoggingEntities());
            // On the repository, zero for partner and for application also widens the search.
            Assert.Equal(900010, Assert.Single(repository.GetObjectLogByFilters(0, 0, 1, 900010, (long)EEntitiyType.User)).ObjectId);
            Assert.Equal(900010, Assert.Single(repository.GetObjectLogByFilters(0, appId, 1, 900010, (long)EEntitiyType.User)).ObjectId);
            Assert.Equal(900010, Assert.Single(repository.GetObjectLogByFilters(5, appId, 1, 900010, (long)EEntitiyType.User)).ObjectId);

            // Both entries carry the same timestamp.
            bc.AddOrUpdateObjectLog(900013, "<Log><Entry Date=\"2026-01-10T10:00:00\" Comment=\"e\" /><Entry Date=\"2026-01-10T10:00:00\" Comment=\"f\" /></Log>", EEntitiyType.Allowance, null, appId, 3, 7);
            var sameDate = bc.GetObjectLogByObjectId(900013, (long)EEntitiyType.Allowance, month, year).CommentList;
            // Both comments survive and the smallest key equals the shared timestamp, so the
            // colliding entry is stored under a different, later key.
            Assert.Equal(new[] { "e", "f" }, sameDate.OrderBy(c => c.Key).Select(c => c.Value["Comment"]));
            Assert.Equal(new DateTime(2026, 1, 10, 10, 0, 0), sameDate.Keys.Min());
        }

        [Fact]
        public void EntitiesLoggedForAnApplicationHaveSpanishNames()
        {
            long appId = ++nextAppId;
            var bc = new ObjectLogBc();
            bc.AddOrUpdateObjectLog(900020, Xml("x"), EEntitiyType.User, null, appId, 0, 1);
            bc.AddOrUpdateObjectLog(900021, Xml("y"), EEntitiyType.User, null, appId, 0, 1);
            bc.AddOrUpdateObjectLog(900022, Xml("z"), EEntitiyType.Allowance, null, appId, 0, 1);

            // There is one entry per entity type even though two User logs were written. The keys
            // are type values and the values are Spanish names, in key order.
            var entities = bc.GetEntitiesByApplicationId(appId);
            Assert.Equal(new long[] { 1, 2 }, entities.Keys.ToArray());
            Assert.Equal(new[] { "Gastos", "Usuarios" }, entities.Values.ToArray());
            // An application id that was never written gives an empty result.
            Assert.Empty(bc.GetEntitiesByApplicationId(appId + 100000));
        }
    }
}
