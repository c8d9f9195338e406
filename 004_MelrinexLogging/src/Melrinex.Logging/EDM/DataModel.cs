/*
 * Defines the Log entity that Entity Framework object services map to the Log type of the
 * LoggingModel model. It holds ten non-nullable values: a key, several numeric identifiers and a
 * numeric type, a month and year pair, an XML description string and a last-update time. CreateLog
 * builds a complete instance in one call. Every property setter routes the new value through the
 * same sequence so change tracking sees it: partial Changing hook, ReportPropertyChanging,
 * assignment through StructuralObject.SetValidValue, ReportPropertyChanged, then partial Changed
 * hook. Only the Id setter compares before acting.
 */
using System.Data.Objects.DataClasses;

namespace Melrinex.Logging.EDM
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="LoggingModel", Name="Log")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Log : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new Log object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="partnerId">Initial value of the PartnerId property.</param>
        /// <param name="appId">Initial value of the AppId property.</param>
        /// <param name="branchId">Initial value of the BranchId property.</param>
        /// <param name="objectId">Initial value of the ObjectId property.</param>
        /// <param name="objectType">Initial value of the ObjectType property.</param>
        /// <param name="month">Initial value of the Month property.</param>
        /// <param name="year">Initial value of the Year property.</param>
        /// <param name="descriptionXml">Initial value of the DescriptionXml property.</param>
        /// <param name="lastUpdateDate">Initial value of the LastUpdateDate property.</param>
        public static Log CreateLog(global::System.Int64 id, global::System.Int64 partnerId, global::System.Int64 appId, global::System.Int64 branchId, global::System.Int64 objectId, global::System.Int64 objectType, global::System.Int64 month, global::System.Int64 year, global::System.String descriptionXml, global::System.DateTime lastUpdateDate)
        {
            // The object initializer assigns through each public setter in the listed order, so
            // hooks and notifications run during construction and a null descriptionXml is
            // rejected here rather than later; with id 0 the Id setter does nothing, because the
            // field already holds 0.
            return new Log
            {
            Id = id,
            PartnerId = partnerId,
            AppId = appId,
            BranchId = branchId,
            ObjectId = objectId,
            ObjectType = objectType,
            Month = month,
            Year = year,
            DescriptionXml = descriptionXml,
            LastUpdateDate = lastUpdateDate
            };
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            // Getters return the backing field directly, with no notification or lazy work, so
            // reads never mark the entity as changed.
            get
            {
                return _Id;
            }
            set
            {
                // This comparison skips the whole notification sequence when the key is given its
                // current value; for example, setting Id to 5 on an entity whose Id is already 5
                // reports nothing, while 6 is reported as a key change.
                if (_Id != value)
                {
                    // The Changing hook runs before any notification and before the field is
                    // written, so an implementation in another part of this partial class can
                    // still read the old value and can throw to stop the assignment.
                    OnIdChanging(value);
                    // The string passed must equal the property's name so the change is recorded
                    // against the right member; the same holds for every setter below.
                    ReportPropertyChanging("Id");
                    // The changing and changed notifications bracket this write so the tracker is
                    // told before the old value is replaced and again after the new one is in
                    // place.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Starts at 0 on a new instance, which is why a first assignment of 0 is filtered out by
        /// the comparison in the setter.
        /// </summary>
        private global::System.Int64 _Id;
        /// <summary>
        /// If no other part of the partial class implements these methods, the compiler removes
        /// both the declarations and their calls, so the setter costs nothing extra.
        /// </summary>
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 PartnerId
        {
            get
            {
                return _PartnerId;
            }
            set
            {
                // Unlike Id there is no equality check, so assigning the current value still runs
                // both hooks and both notifications; the same pattern repeats for every remaining
                // property.
                OnPartnerIdChanging(value);
                ReportPropertyChanging("PartnerId");
                _PartnerId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PartnerId");
                OnPartnerIdChanged();
            }
        }
        /// <summary>
        /// Defaults to 0 until assigned; the setter applies no range or existence check against
        /// other data.
        /// </summary>
        private global::System.Int64 _PartnerId;
        partial void OnPartnerIdChanging(global::System.Int64 value);
        partial void OnPartnerIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 AppId
        {
            get
            {
                return _AppId;
            }
            set
            {
                // The new value goes to the hook before it is stored, so a hook implementation
                // sees the old field value and the incoming one side by side.
                OnAppIdChanging(value);
                ReportPropertyChanging("AppId");
                _AppId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AppId");
                OnAppIdChanged();
            }
        }
        private global::System.Int64 _AppId;
        partial void OnAppIdChanging(global::System.Int64 value);
        partial void OnAppIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 BranchId
        {
            get
            {
                return _BranchId;
            }
            set
            {
                // No validation beyond what SetValidValue and the partial hooks provide; any Int64
                // is stored.
                OnBranchIdChanging(value);
                ReportPropertyChanging("BranchId");
                _BranchId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BranchId");
                OnBranchIdChanged();
            }
        }
        private global::System.Int64 _BranchId;
        partial void OnBranchIdChanging(global::System.Int64 value);
        partial void OnBranchIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ObjectId
        {
            get
            {
                return _ObjectId;
            }
            set
            {
                // The same notification order applies here, so a hook that throws leaves the field
                // and the change state untouched.
                OnObjectIdChanging(value);
                ReportPropertyChanging("ObjectId");
                _ObjectId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ObjectId");
                OnObjectIdChanged();
            }
        }
        private global::System.Int64 _ObjectId;
        partial void OnObjectIdChanging(global::System.Int64 value);
        partial void OnObjectIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ObjectType
        {
            get
            {
                return _ObjectType;
            }
            set
            {
                // The value is stored as a plain Int64; nothing in this class interprets it.
                OnObjectTypeChanging(value);
                ReportPropertyChanging("ObjectType");
                _ObjectType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ObjectType");
                OnObjectTypeChanged();
            }
        }
        private global::System.Int64 _ObjectType;
        partial void OnObjectTypeChanging(global::System.Int64 value);
        partial void OnObjectTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Month
        {
            get
            {
                return _Month;
            }
            set
            {
                // No range is checked here: any Int64, including 0 or 13, is stored unless an
                // OnMonthChanging implementation rejects it.
                OnMonthChanging(value);
                ReportPropertyChanging("Month");
                _Month = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Month");
                OnMonthChanged();
            }
        }
        private global::System.Int64 _Month;
        partial void OnMonthChanging(global::System.Int64 value);
        partial void OnMonthChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Year
        {
            get
            {
                return _Year;
            }
            set
            {
                // Like Month, stored without a range check; the two are separate properties and
                // nothing here keeps them consistent with LastUpdateDate.
                OnYearChanging(value);
                ReportPropertyChanging("Year");
                _Year = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Year");
                OnYearChanged();
            }
        }
        private global::System.Int64 _Year;
        partial void OnYearChanging(global::System.Int64 value);
        partial void OnYearChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String DescriptionXml
        {
            get
            {
                return _DescriptionXml;
            }
            set
            {
                OnDescriptionXmlChanging(value);
                ReportPropertyChanging("DescriptionXml");
                // The false argument marks the string as non-nullable, matching IsNullable=false
                // on the attribute, so SetValidValue throws on null; the field then keeps its old
                // value and ReportPropertyChanged and OnDescriptionXmlChanged never run, although
                // ReportPropertyChanging already has.
                _DescriptionXml = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DescriptionXml");
                OnDescriptionXmlChanged();
            }
        }
        /// <summary>
        /// Null on a new instance until assigned, so a Log built with new instead of CreateLog
        /// still carries null here despite the non-nullable mapping.
        /// </summary>
        private global::System.String _DescriptionXml;
        partial void OnDescriptionXmlChanging(global::System.String value);
        partial void OnDescriptionXmlChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastUpdateDate
        {
            get
            {
                return _LastUpdateDate;
            }
            set
            {
                OnLastUpdateDateChanging(value);
                ReportPropertyChanging("LastUpdateDate");
                // The setter stores whatever time it is given; it never stamps the current time
                // itself, so callers supply the value.
                _LastUpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastUpdateDate");
                OnLastUpdateDateChanged();
            }
        }
        /// <summary>
        /// Holds DateTime.MinValue on a new instance until the setter or CreateLog assigns it.
        /// </summary>
        private global::System.DateTime _LastUpdateDate;
        partial void OnLastUpdateDateChanging(global::System.DateTime value);
        partial void OnLastUpdateDateChanged();
        #endregion

    }
    
    #endregion
}
