/*
 * Plain data carriers for a sub-permission: a full shape with audit fields and extra names, and a
 * lighter shape with only identity, status and code name. Each property just reads or writes its
 * backing field with no checks. Unset values therefore keep their defaults: zero for ids, false
 * for flags, null for strings and DateTime.MinValue for the dates.
 */
using System;

namespace Melrinex.Security.VEM
{
    /// <summary>
    /// Full shape, carrying who created or last changed the entry and when.
    /// </summary>
    public class SubPermissionVem
    {
        private long _id;
        /// <summary>
        /// __اصلی
        ///کد
        /// </summary>
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        /// <summary>
        /// __اصلی
        ///نام
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _description;
        /// <summary>
        /// __اصلی
        ///توضیحات
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _codeName;
        /// <summary>
        /// __اصلی
        ///نام برنامه نویسی
        /// </summary>
        public string CodeName
        {
            get { return _codeName; }
            set { _codeName = value; }
        }

        private bool _isActive;
        /// <summary>
        /// __اصلی
        ///فعال
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// The lite class has no member by this name and calls its flag IsSystem, so copying
        /// between the two shapes must map this flag by hand.
        /// </summary>
        private bool _isSubpermissionSystem;
        /// <summary>
        /// __اصلی
        ///
        /// </summary>
        public bool IsSubpermissionSystem
        {
            get { return _isSubpermissionSystem; }
            set { _isSubpermissionSystem = value; }
        }

        /// <summary>
        /// Plain DateTime, with no kind or time zone handling in this class.
        /// </summary>
        private DateTime _updateDate;
        /// <summary>
        /// __اصلی
        ///تغييرات در
        /// </summary>
        public DateTime UpdateDate
        {
            get { return _updateDate; }
            set { _updateDate = value; }
        }

        /// <summary>
        /// Holds only the numeric id of the last editor; UpdaterName is a separate field, and
        /// nothing here keeps the two consistent.
        /// </summary>
        private long _updateUserId;
        /// <summary>
        /// __اصلی
        ///اصلاح كننده
        /// </summary>
        public long UpdateUserId
        {
            get { return _updateUserId; }
            set { _updateUserId = value; }
        }

        private DateTime _creationDate;
        /// <summary>
        /// __اصلی
        ///ايجاد در
        /// </summary>
        public DateTime CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        /// <summary>
        /// Display text for the creator; unlike the updater, this class has no creator id field.
        /// </summary>
        private string _creatorName;

        public string CreatorName
        {
            get { return _creatorName; }
            set { _creatorName = value; }
        }

        private string _updaterName;

        public string UpdaterName
        {
            get { return _updaterName; }
            set { _updaterName = value; }
        }

        /// <summary>
        /// EnName, FrName and PtName are three further name strings alongside Name, each set on its
        /// own and possibly null.
        /// </summary>
        private string _enName;

        public string EnName
        {
            get { return _enName; }
            set { _enName = value; }
        }

        private string _frName;

        public string FrName
        {
            get { return _frName; }
            set { _frName = value; }
        }

        private string _ptName;

        public string PtName
        {
            get { return _ptName; }
            set { _ptName = value; }
        }
    }

    /// <summary>
    /// Reduced shape without audit fields, dates or the additional names.
    /// </summary>
    public class SubPermissionLiteVem
    {
        /// <summary>
        /// Id is a long here, as in the full shape, so values copy across without conversion.
        /// </summary>
        private long _id;
        /// <summary>
        /// __اصلی
        ///کد
        /// </summary>
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        /// <summary>
        /// __اصلی
        ///نام
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private bool _isActive;
        /// <summary>
        /// __اصلی
        ///فعال
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        private string _description;
        /// <summary>
        /// __اصلی
        ///توضیحات
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _codeName;
        /// <summary>
        /// __اصلی
        ///نام برنامه نویسی
        /// </summary>
        public string CodeName
        {
            get { return _codeName; }
            set { _codeName = value; }
        }

        /// <summary>
        /// Set separately from IsActive; nothing in this class links the two flags.
        /// </summary>
        private bool _isSystem;

        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem = value; }
        }
    }
}
