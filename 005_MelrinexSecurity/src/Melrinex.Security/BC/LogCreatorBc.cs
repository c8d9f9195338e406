/*
 * Appends user-change entries to a monthly log record held by the logging module. For a user, the
 * user object type and the current month and year, it fetches the existing ObjectLogVem or creates
 * one, and then saves it back. All entries live in one XML string. Each append parses that XML
 * into LogVem objects, adds the new entry and rewrites the whole string, so the record grows with
 * every entry that month. The two internal overloads differ only in where a new record's
 * application, branch and partner ids come from.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Melrinex.Cryptography;
using Melrinex.Security.EDM;
using Melrinex.Security.Repositories;
using Melrinex.Security.Exception;
using Melrinex.Security.VEM;
using Melrinex.Security.Dictionary;

namespace Melrinex.Security.BC
{
    public class LogCreatorBc
    {
        /// <summary>
        /// Stored on every record this class creates and used in every lookup; it is the logging
        /// module's user entity type cast to long.
        /// </summary>
        private const long UserLogObjectType = (long)Melrinex.Logging.Type.EEntitiyType.User;

        /// <summary>
        /// Stamps the entry with the current local time and the updater's id, and files it under
        /// user.Id. A new record takes its ids from the logged-in user.
        /// </summary>
        internal void CreateNewUserLog(User user, long updaterUserId, string logDescription, LoggedInUserVem loggedInUserVem)
        {
            var logVem = new LogVem {UserId = updaterUserId, Date = DateTime.Now, LogDescription = logDescription};

            CreateNewUserLog(user.Id, logVem, loggedInUserVem);
        }

        /// <summary>
        /// Builds the same entry, but a new record gets appId, and BranchId and PartnerId of 0.
        /// </summary>
        internal void CreateNewUserLog(User user, long updaterUserId, string logDescription, long appId)
        {
            var logVem = new LogVem { UserId = updaterUserId, Date = DateTime.Now, LogDescription = logDescription };

            CreateNewUserLog(user.Id, logVem, appId);
        }

        private void CreateNewUserLog(long objectId, LogVem logVem, LoggedInUserVem loggedInUserVem)
        {
            var month = DateTime.Now.Month;
            var year = DateTime.Now.Year;
            var objectLogBc = new Melrinex.Logging.BC.ObjectLogBc();
            var objectLogVem = objectLogBc.GetObjectLogByObjectId(objectId, UserLogObjectType,
                                                                  month, year);
            // Only a new record gets the caller's application, branch and partner ids. An existing
            // record keeps the ids it was created with, and only its Xml is replaced.
            if (objectLogVem == null)
            {
                objectLogVem = new Melrinex.Logging.VEM.ObjectLogVem();
                var logListVem = new List<LogVem> { logVem };
                objectLogVem.ApplicationId = loggedInUserVem.AppId;
                objectLogVem.BranchId = loggedInUserVem.BranchId;
                objectLogVem.ObjectId = objectId;
                objectLogVem.ObjectType = UserLogObjectType;
                objectLogVem.PartnerId = loggedInUserVem.PartnerId;
                objectLogVem.Xml = CreateXmlLog(logListVem);
                objectLogBc.AddOrUpdateObjectLog(objectLogVem);
            }
            else
            {
                var logListVem = GetXmlLog(objectLogVem.Xml);
                logListVem.Add(logVem);
                objectLogVem.Xml = CreateXmlLog(logListVem);
                objectLogBc.AddOrUpdateObjectLog(objectLogVem);
            }
        }

        private void CreateNewUserLog(long objectId, LogVem logVem, long appId)
        {
            var month = DateTime.Now.Month;
            var year = DateTime.Now.Year;
            var objectLogBc = new Melrinex.Logging.BC.ObjectLogBc();
            var objectLogVem = objectLogBc.GetObjectLogByObjectId(objectId, UserLogObjectType,
                                                                 month, year);
            if (objectLogVem == null)
            {
                objectLogVem = new Melrinex.Logging.VEM.ObjectLogVem();
                var logListVem = new List<LogVem> { logVem };
                objectLogVem.ApplicationId = appId;
                objectLogVem.BranchId =0;
                objectLogVem.ObjectId = objectId;
                objectLogVem.ObjectType = UserLogObjectType;
                objectLogVem.PartnerId = 0;
                objectLogVem.Xml = CreateXmlLog(logListVem);
                objectLogBc.AddOrUpdateObjectLog(objectLogVem);
            }
            else
            {
                var logListVem = GetXmlLog(objectLogVem.Xml);
                logListVem.Add(logVem);
                objectLogVem.Xml = CreateXmlLog(logListVem);
                objectLogBc.AddOrUpdateObjectLog(objectLogVem);
            }

        }

        /// <summary>
        /// Writes a LogList root with one Log element per entry, in list order. For one entry with
        /// UserId 7 and no description, the result is a single Log element with UserId="7", the
        /// Date and LogDescription="".
        /// </summary>
        private string CreateXmlLog(List<LogVem> logListVem)
        {
            XDocument xdoc = new XDocument();
            XElement mainElement = new XElement("LogList");
            foreach (LogVem log in logListVem)
            {
                XElement xe = new XElement("Log");
                xe.Add(new XAttribute("UserId", log.UserId));
                // XAttribute writes the DateTime in XML date format, which Convert.ToDateTime in
                // GetXmlLog reads back.
                xe.Add(new XAttribute("Date", log.Date));
                // A null description is stored as an empty attribute, so it is read back as an
                // empty string rather than null.
                xe.Add(new XAttribute("LogDescription", (log.LogDescription ?? string.Empty)));
                mainElement.Add(xe);
            }
            xdoc.Add(mainElement);
            return xdoc.ToString();
        }

        /// <summary>
        /// Reverses CreateXmlLog. A root other than LogList yields an empty list. A Log element
        /// that lacks an attribute keeps that field's default: 0, DateTime.MinValue or null.
        /// Malformed XML makes XDocument.Parse throw, which stops the append before anything is
        /// saved.
        /// </summary>
        private List<LogVem> GetXmlLog(string xml)
        {
            var logListvem = new List<LogVem>();
            var xdoc = XDocument.Parse(xml);
            var mainElement = xdoc.Element("LogList");
            if (mainElement != null)
            {
                var logXmlElements = mainElement.Elements("Log");
                if (logXmlElements != null)
                    foreach (var xe in logXmlElements)
                    {
                        var logVem = new LogVem();
                        var userIdAttribute = xe.Attribute("UserId");
                        if (userIdAttribute != null)
                            logVem.UserId = Convert.ToInt64(userIdAttribute.Value);
                        var dateAttribute = xe.Attribute("Date");
                        if (dateAttribute != null)
                            logVem.Date = Convert.ToDateTime(dateAttribute.Value);
                        var logDescriptionAttribute = xe.Attribute("LogDescription");
                        if (logDescriptionAttribute != null)
                            logVem.LogDescription = logDescriptionAttribute.Value;
                        logListvem.Add(logVem);

                    }


            }
            return logListvem;

        }
    }
}
