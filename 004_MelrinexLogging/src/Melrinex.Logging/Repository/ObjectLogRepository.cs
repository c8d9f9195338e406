/*
 * Wraps one LoggingEntities context and reads and writes Log rows through it. CreateNewObjectLog
 * adds a row and saves at once, while UpdateLog only calls SaveChanges, so it persists edits made
 * to Log objects this same context is tracking, such as those returned by the getters here. The
 * getters return either a single Log or null, or a list capped at 500 rows; the two
 * GetObjectLogByFilters overloads skip a filter whose id is zero or less, each for its own set of
 * optional ids. GetEntityTypesByAppId returns the distinct object types recorded for one app.
 */
using System.Collections.Generic;
using System.Linq;
using Melrinex.Logging.EDM;

namespace Melrinex.Logging.Repository
{
    public class ObjectLogRepository
    {
        /// <summary>
        /// Shared by every method; the repository neither creates nor disposes it, so its lifetime
        /// belongs to whoever passes it in, and a save from any method also writes any other change
        /// pending on this context.
        /// </summary>
        private readonly LoggingEntities _loggingEntities;

        public ObjectLogRepository(LoggingEntities context)
        {
            _loggingEntities = context;
            // This changes the options of the passed context itself, so other code using the same
            // context also sees lazy loading on; related objects of loaded entities are then
            // fetched from the database when first accessed.
            _loggingEntities.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Создает новую запись лога
        /// </summary>
        /// <param name="objectLog"></param>
        /// <returns></returns>
        internal void CreateNewObjectLog(Log objectLog)
        {
            // AddObject only marks the row as added; SaveChanges right after writes it, so the row
            // is in the database when the method returns, and a failing save surfaces here as an
            // exception.
            _loggingEntities.Log.AddObject(objectLog);
            _loggingEntities.SaveChanges();
        }

        internal void UpdateLog()
        {
            // Saves every pending change on the context rather than one particular log; the caller
            // must have edited a Log tracked by this context, for example one from
            // GetObjectLogById, since an object attached to another context is not tracked here.
            _loggingEntities.SaveChanges();
        }
        /// <summary>
        /// Выбирает объект лога по id
        /// </summary>
        /// <param name="id">Id объекта лога</param>
        /// <returns></returns>
        internal Log GetObjectLogById(long id)
        {
            // FirstOrDefault yields null when no row has this id, so callers must check before
            // use.
            var objectLog = (from o in _loggingEntities.Log
                            where o.Id == id
                            select o).FirstOrDefault();
            return objectLog;
        }

        internal Log GetObjectLogByObjectId(long objectId, long entityType, long month, long year)
        {
            // All four values must match; entityType is compared with ObjectType. With several
            // matches, FirstOrDefault takes whichever row the database returns first, as no order
            // is given, and with none the result is null.
            var objectLog = (from o in _loggingEntities.Log
                             where o.ObjectId == objectId && o.ObjectType == entityType && o.Month == month && o.Year == year
                             select o).FirstOrDefault();
            return objectLog;
        }

        /// <summary>
        /// Выбирает объекты лога по типу объекта 
        /// </summary>
        /// <param name="type">Тип объекта</param>
        /// <returns></returns>
        internal List<Log> GetObjectLogByObjectType(long type)
        {
            // Take without an OrderBy caps the list at 500 rows and leaves which rows are kept to
            // the database; a type with no logs gives an empty list.
            var objectLogs = (from o in _loggingEntities.Log
                             where o.ObjectType == type
                             select o).Take(500).ToList();
            return objectLogs;
        }



        /// <summary>
        /// Each of the five ids adds an equality condition on its column only when it is greater
        /// than zero; zero or a negative value leaves that column unfiltered. The nested ifs spell
        /// out all 32 combinations as separate queries, tested in the order partner, app, branch,
        /// object id, object type, and every leaf caps its result at 500 rows.
        /// </summary>
        internal List<Log> GetObjectLogByFilters(long partnerId,
                                                  long appId,
                                                  long branchId,
                                                  long objectId, 
                                                  long objectType)
        {

            // Left unassigned here; each of the 32 leaves sets it, which C# definite assignment
            // needs for the final return.
            List<Log> objectLogs;

            // Partner filter on: every query in this half includes PartnerId == partnerId.
            if (partnerId > 0)
            {
                // App filter on as well, so every query below also matches AppId.
                if (appId > 0)
                {
                    // Partner, app and branch are all set; what remains is whether object id and
                    // object type narrow further.
                    if (branchId > 0)
                    {
                        if (objectId > 0)
                        {
                            // All five filters set: the narrowest query, requiring ObjectType,
                            // ObjectId, BranchId, AppId and PartnerId to match.
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                                    && o.BranchId == branchId && o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                // objectType is zero or less here, so rows of any object type with
                                // this object id are kept.
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                                    && o.BranchId == branchId && o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            // No object id filter; only the object type may still narrow the
                            // partner, app and branch match.
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                                    && o.BranchId == branchId && o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();                                
                            }
                            else
                            {
                                // Only partner, app and branch constrain this query.
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.BranchId == branchId && o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }                        
                    }
                    else
                    {
                        // Branch not set: BranchId is left out, so logs from every branch of this
                        // partner and app qualify.
                        if (objectId > 0)
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                                    && o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                                    && o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            // Neither branch nor object id set under partner and app; object type
                            // is the last optional condition.
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                                    && o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.AppId == appId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }
                    }
                }
                else
                {
                    // App not set under a partner: the queries here never compare AppId.
                    if (branchId > 0)
                    {
                        if (objectId > 0)
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                                    && o.BranchId == branchId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                                    && o.BranchId == branchId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            // Partner and branch only, plus object type if it is positive.
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                                    && o.BranchId == branchId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.BranchId == branchId && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }
                    }
                    else
                    {
                        // Neither app nor branch set: only partnerId plus the optional object
                        // filters apply.
                        if (objectId > 0)
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                                    && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                                    && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            // Object id not set; rows of the partner are kept whatever their
                            // object id.
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                                    && o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                // Only the partner filter is active, so this returns up to 500 of
                                // that partner's logs.
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.PartnerId == partnerId
                                              select o).Take(500).ToList();
                            }
                        }
                    }
                }
            }
            else
            {
                // Partner filter off: no query in this half mentions PartnerId, and the app check
                // decides the next level.
                if (appId > 0)
                {
                    if (branchId > 0)
                    {
                        if (objectId > 0)
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                                    && o.BranchId == branchId && o.AppId == appId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                                    && o.BranchId == branchId && o.AppId == appId 
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                                    && o.BranchId == branchId && o.AppId == appId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                // App and branch only; object id and type are free.
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.BranchId == branchId && o.AppId == appId
                                              select o).Take(500).ToList();
                            }
                        }
                    }
                    else
                    {
                        if (objectId > 0)
                        {
                            if (objectType > 0)
                            {
                                // Reached with, for example, partnerId 0, appId 7, branchId 0,
                                // objectId 15 and objectType 3, giving rows where ObjectType is 3,
                                // ObjectId is 15 and AppId is 7, from any partner or branch.
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                                    && o.AppId == appId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                                    && o.AppId == appId
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                                    && o.AppId == appId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                // Only the app filter applies.
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.AppId == appId
                                              select o).Take(500).ToList();
                            }
                        }
                    }
                }
                else
                {
                    // Neither partner nor app set; the branch check decides the next level.
                    if (branchId > 0)
                    {
                        if (objectId > 0)
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                                    && o.BranchId == branchId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                                    && o.BranchId == branchId
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            // Branch filter with object type only.
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                                    && o.BranchId == branchId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.BranchId == branchId
                                              select o).Take(500).ToList();
                            }
                        }
                    }
                    else
                    {
                        // No partner, app or branch filter; only object id and object type may
                        // narrow the search.
                        if (objectId > 0)
                        {
                            if (objectType > 0)
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType && o.ObjectId == objectId
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectId == objectId
                                              select o).Take(500).ToList();
                            }
                        }
                        else
                        {
                            if (objectType > 0)
                            {
                                // Object type alone, across all partners, apps and branches.
                                objectLogs = (from o in _loggingEntities.Log
                                              where o.ObjectType == objectType
                                              select o).Take(500).ToList();
                            }
                            else
                            {
                                // Every id is zero or less, so there is no condition at all and
                                // the result is simply the first 500 Log rows the database
                                // returns.
                                objectLogs = (from o in _loggingEntities.Log
                                              select o).Take(500).ToList();
                            }
                        }
                    }
                }
            }
            // Never null: the list built by ToList is returned, empty when nothing matched.
            return objectLogs;
        }

        /// <summary>
        /// Unlike the five-id overload, only partnerId and branchId are optional here, applied when
        /// greater than zero; objectType, month, year and appId are always compared, so passing 0
        /// for any of them matches only rows stored with 0. The parameter order also differs, with
        /// branchId second and appId last, so positional long arguments must follow this order.
        /// Results are capped at 500 rows.
        /// </summary>
        internal List<Log> GetObjectLogByFilters(long partnerId,
                                                  long branchId,
                                                  long objectType,
                                                  long month,
                                                  long year,
                                                  long appId)
        {
            List<Log> objectLogs;

            // Four branches cover the two optional filters: both, partner only, branch only, or
            // neither.
            if (partnerId > 0)
            {
                if (branchId > 0)
                {
                    // Both optional filters set, so partner and branch must match along with type,
                    // month, year and app.
                    objectLogs = (from lt in _loggingEntities.Log
                                  where lt.PartnerId == partnerId
                                  && lt.BranchId == branchId
                                  && lt.ObjectType == objectType
                                  && lt.Month == month
                                  && lt.Year == year
                                  && lt.AppId == appId
                                  select lt).Take(500).ToList();
                }
                else
                {
                    // branchId is zero or less, so every branch of the partner is included for the
                    // given type, month, year and app.
                    objectLogs = (from lt in _loggingEntities.Log
                                  where lt.PartnerId == partnerId
                                  && lt.ObjectType == objectType
                                  && lt.Month == month
                                  && lt.Year == year
                                  && lt.AppId == appId
                                  select lt).Take(500).ToList();
                }
            }
            else
            {

                // Partner filter off; only the branch may still narrow the fixed conditions.
                if (branchId > 0)
                {
                    objectLogs = (from lt in _loggingEntities.Log
                                  where lt.BranchId == branchId
                                  && lt.ObjectType == objectType
                                  && lt.Month == month
                                  && lt.Year == year
                                  && lt.AppId == appId
                                  select lt).Take(500).ToList();
                }
                else
                {
                    // Neither optional filter: rows match on type, month, year and app alone.
                    objectLogs = (from lt in _loggingEntities.Log
                                  where lt.ObjectType == objectType
                                  && lt.Month == month
                                  && lt.Year == year
                                  && lt.AppId == appId
                                  select lt).Take(500).ToList();
                }
            }

            // A list, possibly empty, never null.
            return objectLogs;
        }

        /// <summary>
        /// Returns each distinct ObjectType found in logs of the given app, sorted ascending; rows
        /// with types 5, 2, 5 and 9 give 2, 5, 9, and an app with no logs gives an empty list.
        /// </summary>
        internal List<long> GetEntityTypesByAppId(long appId)
        {
            // Grouping and ordering run in the query, so only the keys come back, and unlike the
            // other list methods there is no 500-row cap.
            var objectLogs = (from a in _loggingEntities.Log
                              where a.AppId == appId
                              group a by a.ObjectType into newGroup
                              orderby newGroup.Key
                              select newGroup.Key).ToList();
            return objectLogs;
        }
    }
}
