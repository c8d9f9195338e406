/*
 * Carries one object log between callers and ObjectLogBc: the partner, application, branch, object
 * and object type identifiers, the raw description XML, and the last update time. When saving,
 * ObjectLogBc reads ApplicationId, BranchId, ObjectId, ObjectType, PartnerId and Xml. When
 * reading, it fills those plus Id and LastUpdateDate, then hands the object and its Xml to
 * XMLCreator.GetXmlData.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Melrinex.Logging.VEM
{
    public class ObjectLogVem
    {
        #region Private members

        private long _month;
        private long _year;
        private long _id;
        private long _partnerId;
        private long _applicationId;
        private long _branchId;
        private long _objectId;
        private long _objectType;
        private string _xml;
        private DateTime _lastUpdateDate;
        /// <summary>
        /// Comments grouped by timestamp, where each timestamp maps to its own string-to-string
        /// dictionary; because the key is a DateTime, two entries with the same instant cannot both
        /// be held.
        /// </summary>
        private Dictionary<DateTime, Dictionary<string, string>> _commentList;
        #endregion

        #region Public methods

        public long Month
        {
            get { return _month; }
            set { _month = value; }
        }

        public long Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long PartnerId
        {
            get { return _partnerId; }
            set { _partnerId = value; }
        }

        public long ApplicationId
        {
            get { return _applicationId; }
            set { _applicationId = value; }
        }

        public long BranchId
        {
            get { return _branchId; }
            set { _branchId = value; }
        }

        public long ObjectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        public long ObjectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }

        public string Xml
        {
            get { return _xml; }
            set { _xml = value; }
        }

        public DateTime LastUpdateDate
        {
            get { return _lastUpdateDate; }
            set { _lastUpdateDate = value; }
        }

        public Dictionary<DateTime, Dictionary<string, string>> CommentList
        {
            get { return _commentList; }
            set { _commentList = value; }
        }

        /// <summary>
        /// CommentList starts empty rather than null, so callers can add entries right away; it
        /// becomes null only if null is assigned through the setter.
        /// </summary>
        public ObjectLogVem()
        {
            CommentList = new Dictionary<DateTime, Dictionary<string, string>>();
        }

        #endregion


    }
}
