/*
 * Holds one attack-hit record in mutable properties: source addresses and machine user names, the
 * URLs, method and hit source, a hit count, a date split into parts, audit fields, and an owning
 * ApplicationId. Every property reads or writes its backing field with no checks. InsideHits lets
 * one record carry a list of further records of the same type.
 */
using System;
using System.Collections.Generic;

namespace Melrinex.Security.VEM
{
    public class AttackHitVem
    {
        private long _id;
        private string _ip;
        /// <summary>
        /// The date is kept as three separate numbers with no cross-check, so an impossible
        /// combination such as day 31 of month 2 is accepted.
        /// </summary>
        private long _day;
        private long _month;
        private long _year;
        private string _xml;
        /// <summary>
        /// The count is stored as given, and nothing here increments it or keeps it in step with
        /// the length of InsideHits.
        /// </summary>
        private long _hits;
        private string _dnsIp;
        private string _manchineUser;
        private string _dnsManchineUser;
        private string _url;
        private string _requestedURL;
        private string _hitSource;
        private string _method;
        /// <summary>
        /// Defaults to false, so a newly created instance reads as inactive until set.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Both timestamps default to DateTime.MinValue until assigned, and nothing here sets them.
        /// </summary>
        private DateTime _creationDate;
        private DateTime _updateDate;
        private string _creatorName;
        private string _updaterName;
        /// <summary>
        /// Null until assigned, because the class never creates the list, so callers must assign
        /// one before adding nested hits.
        /// </summary>
        private List<AttackHitVem> _insideHits;
        private long _applicationId;
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        public long Day
        {
            get { return _day; }
            set { _day = value; }
        }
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
        public string XML
        {
            get { return _xml; }
            set { _xml = value; }
        }
        public long Hits
        {
            get { return _hits; }
            set { _hits = value; }
        }
        public string DNSIp
        {
            get { return _dnsIp; }
            set { _dnsIp = value; }
        }
        public string ManchineUser
        {
            get { return _manchineUser; }
            set { _manchineUser = value; }
        }
        public string DNSManchineUser
        {
            get { return _dnsManchineUser; }
            set { _dnsManchineUser = value; }
        }
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }
        public string RequestedURL
        {
            get { return _requestedURL; }
            set { _requestedURL = value; }
        }
        public string HitSource
        {
            get { return _hitSource; }
            set { _hitSource = value; }
        }
        public string Method
        {
            get { return _method; }
            set { _method = value; }
        }
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
        public DateTime CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }
        public DateTime UpdateDate
        {
            get { return _updateDate; }
            set { _updateDate = value; }
        }
        public string CreatorName
        {
            get { return _creatorName; }
            set { _creatorName = value; }
        }
        public string UpdaterName
        {
            get { return _updaterName; }
            set { _updaterName = value; }
        }
        public List<AttackHitVem> InsideHits
        {
            get { return _insideHits; }
            set { _insideHits = value; }
        }
        public long ApplicationId
        {
            get { return _applicationId; }
            set { _applicationId = value; }
        }
    }
}
