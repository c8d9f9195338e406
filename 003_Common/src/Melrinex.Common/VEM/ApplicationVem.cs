/*
 * Holds the data of one application as plain get and set properties, each backed by a private
 * field, with no checks or logic.
 */
using System;

namespace Melrinex.Common.VEM
{
    public class ApplicationVem
    {
        private long _id;
        private string _name;
        private string _description;
        private bool _isActive;
        /// <summary>
        /// Unset DateTime fields keep default(DateTime), which is DateTime.MinValue, so an unset
        /// date cannot be told apart from that value.
        /// </summary>
        private DateTime _creationDate;
        private DateTime _updateDate;
        private string _creatorName;
        private string _updaterName;
        /// <summary>
        /// A new instance starts this count at 0, and the setter stores any value without a lower
        /// bound.
        /// </summary>
        private long visitCounter;

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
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

        /// <summary>
        /// Setting this only replaces the stored number, so any increment has to be done by the
        /// caller through get and set.
        /// </summary>
        public long VisitCounter
        {
            get { return visitCounter; }
            set { visitCounter = value; }
        }
    }
}
