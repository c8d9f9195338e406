/*
 * Keeps one log record per object, object type and calendar month, and turns those records into
 * ObjectLogVem view objects for callers. Writes look up the record for the current month and year.
 * They create the record when it is absent, or overwrite its XML and update time when it is
 * present. Reads use the same repository, which shares the LoggingEntities instance created with
 * the class. Each result is copied field by field into a new ObjectLogVem, and then its XML is
 * passed to XMLCreator. Entity type numbers found for an application are turned into Spanish
 * display names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Melrinex.Logging.EDM;
using Melrinex.Logging.Repository;
using Melrinex.Logging.Utilities;
using Melrinex.Logging.VEM;
using System.Xml.Serialization;

namespace Melrinex.Logging.BC
{
    public class ObjectLogBc
    {
        #region Private members
        /// <summary>
        /// Created in the constructor and handed to the repository, so each instance of this class
        /// works with its own context.
        /// </summary>
        private readonly LoggingEntities _loggingEntities;
        private readonly ObjectLogRepository _objectLogRepository;
        #endregion

        #region public methods
        public ObjectLogBc()
        {
            _loggingEntities = new LoggingEntities();
            _objectLogRepository = new ObjectLogRepository(_loggingEntities);
        }

        public void AddOrUpdateObjectLog(ObjectLogVem objectLogVem)
        {
            // Month and year come from the local clock, so saving the same object on the last day
            // of one month and again on the first day of the next produces two separate records.
            DateTime now = DateTime.Now;
            int month = now.Month;

            int year = now.Year;
            Log objectLog = _objectLogRepository.GetObjectLogByObjectId(objectLogVem.ObjectId, objectLogVem.ObjectType, month, year);
            if (objectLog == null)
            {
                objectLog = new Log();
                objectLog.AppId = objectLogVem.ApplicationId;
                objectLog.BranchId = objectLogVem.BranchId;
                objectLog.LastUpdateDate = DateTime.Now;
                objectLog.ObjectId = objectLogVem.ObjectId;
                objectLog.Month = month;
                objectLog.Year = year;
                objectLog.ObjectType = objectLogVem.ObjectType;
                objectLog.PartnerId = objectLogVem.PartnerId;
                objectLog.DescriptionXml = objectLogVem.Xml;

                _objectLogRepository.CreateNewObjectLog(objectLog);
            }
            else
            {
                // The existing record keeps its partner, branch and application values; only the
                // update time and the XML are replaced, so the last save within a month wins.
                objectLog.LastUpdateDate = DateTime.Now;
                objectLog.DescriptionXml = objectLogVem.Xml;
                _objectLogRepository.UpdateLog();
            }
        }

        /// <summary>
        /// Packs the loose arguments into an ObjectLogVem, casting the entity type to its number,
        /// and then takes the same create-or-update path.
        /// </summary>
        public void AddOrUpdateObjectLog(long objectId,string xml, Type.EEntitiyType entityType, string detail, long appId, long branchId, long partnerId)
        {
            ObjectLogVem objectLogVem = new ObjectLogVem
                                            {
                                                ApplicationId = appId,
                                                BranchId = branchId,
                                                ObjectId = objectId,
                                                ObjectType = (int) entityType,
                                                Xml = xml,
                                                PartnerId = partnerId
                                            };

            AddOrUpdateObjectLog(objectLogVem);
        }

        public List<ObjectLogVem> GetObjectLogByFilters(long partnerId, long branchId, long objectType, long month, long year, long appId)
        {
            List<ObjectLogVem> lstResult = new List<ObjectLogVem>();
            List<Log> lstObjectLogEdm =  _objectLogRepository.GetObjectLogByFilters(partnerId, branchId, objectType,
                                                                          month, year, appId);
            ObjectLogVem objectLogVem;
            foreach (Log log in lstObjectLogEdm)
            {
                objectLogVem = new ObjectLogVem();
                GetObjectLogVem(log, objectLogVem);
                lstResult.Add(objectLogVem);
            }
            return lstResult;
        }
        public ObjectLogVem GetObjectLogByObjectId(long objectId, long objectType, long month, long year)
        {
            Log objectLogEdm = _objectLogRepository.GetObjectLogByObjectId(objectId, objectType, month, year);
            if (objectLogEdm != null)
            {
                ObjectLogVem objectLogVem = new ObjectLogVem();
                GetObjectLogVem(objectLogEdm, objectLogVem);
                return objectLogVem;
            }
            // Null when no record exists for that object, type, month and year.
            return null;
        }

        public Dictionary<long,string> GetEntitiesByApplicationId(long appId)
        {
            Dictionary<long, string> result = new Dictionary<long, string>();
            List<long> objLstEntityType = _objectLogRepository.GetEntityTypesByAppId(appId);
            foreach (long entity in objLstEntityType)
            {
                // Language code 1 selects the Spanish names, and an unknown type number yields an
                // empty string. Dictionary.Add throws if the repository returns the same type
                // number twice.
                var entityName = ConvertEnumToReadableString.GetSpanishEntities(entity,1);
                result.Add(entity,entityName);
            }
            return result;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Fills the ObjectLogVem passed in instead of returning a new one, so callers must create
        /// the target first.
        /// </summary>
        private void GetObjectLogVem(Log objectLog, ObjectLogVem objectLogVem)
        {
            objectLogVem.PartnerId = objectLog.PartnerId;
            objectLogVem.ApplicationId = objectLog.AppId;
            objectLogVem.BranchId = objectLog.BranchId;
            objectLogVem.ObjectId = objectLog.ObjectId;
            objectLogVem.ObjectType = objectLog.ObjectType;
            objectLogVem.LastUpdateDate = objectLog.LastUpdateDate;
            objectLogVem.Id = objectLog.Id;
            objectLogVem.Xml = objectLog.DescriptionXml;
            XMLCreator.GetXmlData(objectLogVem.Xml, objectLogVem);


        }
        #endregion
    }
}
