using System;
using System.ComponentModel;
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using Melrinex.Security.EDM;

[assembly: EdmSchemaAttribute()]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Melrinex.Tests")]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "User_Role", "User", RelationshipMultiplicity.Many, typeof(User), "Role", RelationshipMultiplicity.Many, typeof(Role))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "Partner_User", "Partner", RelationshipMultiplicity.Many, typeof(Partner), "User", RelationshipMultiplicity.Many, typeof(User))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "Branch_User", "Branch", RelationshipMultiplicity.Many, typeof(Branch), "User", RelationshipMultiplicity.Many, typeof(User))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_UserToken_User", "User", RelationshipMultiplicity.One, typeof(User), "UserToken", RelationshipMultiplicity.Many, typeof(UserToken), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_UsersApplication_Application", "Application", RelationshipMultiplicity.One, typeof(Application), "UsersApplication", RelationshipMultiplicity.Many, typeof(UsersApplication), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_UsersApplication_Partner", "Partner", RelationshipMultiplicity.One, typeof(Partner), "UsersApplication", RelationshipMultiplicity.Many, typeof(UsersApplication), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_PermissionCategory_Application", "Application", RelationshipMultiplicity.One, typeof(Application), "PermissionCategory", RelationshipMultiplicity.Many, typeof(PermissionCategory), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "PermissionCategory_Permission", "PermissionCategory", RelationshipMultiplicity.Many, typeof(PermissionCategory), "Permission", RelationshipMultiplicity.Many, typeof(Permission))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "PermissionCatergory_Rol", "PermissionCategory", RelationshipMultiplicity.Many, typeof(PermissionCategory), "Role", RelationshipMultiplicity.Many, typeof(Role))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_Role_Application", "Application", RelationshipMultiplicity.One, typeof(Application), "Role", RelationshipMultiplicity.Many, typeof(Role), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_Role_Partner", "Partner", RelationshipMultiplicity.One, typeof(Partner), "Role", RelationshipMultiplicity.Many, typeof(Role), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "Role_Permission", "Role", RelationshipMultiplicity.Many, typeof(Role), "Permission", RelationshipMultiplicity.Many, typeof(Permission))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "Permission_SubPermission", "Permission", RelationshipMultiplicity.Many, typeof(Permission), "SubPermission", RelationshipMultiplicity.Many, typeof(SubPermission))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_WsToken_Partner", "Partner", RelationshipMultiplicity.One, typeof(Partner), "WsToken", RelationshipMultiplicity.Many, typeof(WsToken), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_WsToken_Application", "Application", RelationshipMultiplicity.One, typeof(Application), "WsToken", RelationshipMultiplicity.Many, typeof(WsToken), true)]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "Partner_Application", "Partner", RelationshipMultiplicity.Many, typeof(Partner), "Application", RelationshipMultiplicity.Many, typeof(Application))]
[assembly: EdmRelationshipAttribute("Melrinex.SecurityModel", "FK_Branch_Partner", "Partner", RelationshipMultiplicity.One, typeof(Partner), "Branch", RelationshipMultiplicity.Many, typeof(Branch), true)]

namespace Melrinex.Security.EDM
{
    #region Entities
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="Permission")]
    public partial class Permission : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Entity key of Permission (EntityKeyProperty=true), so together with its entity set it
        /// identifies the object in the ObjectStateManager, and a context cannot track two
        /// Permission objects with the same Id at once.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            // Reads the backing field directly; a get never goes to the context or the store.
            get
            {
                return _Id;
            }
            set
            {
                // The key setter only reports a change when the value really differs, so assigning
                // 42 over 42 skips both notifications. This matters because the change tracker
                // rejects key changes on an entity that is attached and not in the Added state,
                // and re-assigning the same key would otherwise trigger that rejection.
                if (_Id != value)
                {
                    // Must run before the field write so the tracker can capture the original
                    // value; if this call throws, _Id keeps its old value and the later steps do
                    // not run.
                    ReportPropertyChanging("Id");
                    // For an Int64, SetValidValue returns the value as given, so there is no range
                    // check here; 0 or a negative Id is stored without complaint.
                    _Id = StructuralObject.SetValidValue(value);
                    // Marks Id as modified and raises PropertyChanged; without this call the new
                    // value would sit in the field but not count as a change for the context.
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing field for the key; a newly constructed Permission reads 0 here until Id is
        /// assigned.
        /// </summary>
        private global::System.Int64 _Id;
    
        /// <summary>
        /// Required string (IsNullable=false). SetValidValue(value, false) throws a
        /// ConstraintException for null but accepts an empty string, so Name = "" is stored, while
        /// Name = null stops after ReportPropertyChanging, leaving _Name unchanged and
        /// ReportPropertyChanged not called.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Unlike the key setter, there is no equality guard, so assigning the same name
                // again still raises both notifications.
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// Required like Name, but the check only fires on assignment; a new Permission whose
        /// Description is never set still holds null in _Description.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
    
        /// <summary>
        /// Third required string on Permission, with the same null rule as Name and Description;
        /// nothing in this class enforces uniqueness, so two Permission objects may carry the same
        /// CodeName.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CodeName
        {
            get
            {
                return _CodeName;
            }
            set
            {
                ReportPropertyChanging("CodeName");
                _CodeName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CodeName");
            }
        }
        private global::System.String _CodeName;
    
        /// <summary>
        /// A bool cannot be null, so SetValidValue just passes it through; a new Permission reads
        /// false here until IsActive is set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Boolean _IsActive;
    
        /// <summary>
        /// The string handed to ReportPropertyChanging and ReportPropertyChanged must match this
        /// property's name exactly, as it does below, because the tracker looks the member up by
        /// that string; renaming the property without the strings, or the other way round, breaks
        /// change reporting for it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsSystemPermision
        {
            get
            {
                return _IsSystemPermision;
            }
            set
            {
                ReportPropertyChanging("IsSystemPermision");
                _IsSystemPermision = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsSystemPermision");
            }
        }
        private global::System.Boolean _IsSystemPermision;
    
        /// <summary>
        /// Plain Int64 column. No association in this file links Permission to Application, so
        /// changing ApplicationId does not move the Permission between Application objects in
        /// memory, and no navigation property reflects it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ApplicationId
        {
            get
            {
                return _ApplicationId;
            }
            set
            {
                ReportPropertyChanging("ApplicationId");
                _ApplicationId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ApplicationId");
            }
        }
        private global::System.Int64 _ApplicationId;
    
        /// <summary>
        /// Non-nullable DateTime with no default in this class, so an unset value is
        /// DateTime.MinValue; callers creating a Permission must assign it themselves.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
        /// <summary>
        /// Set independently of CreationDate; nothing here keeps UpdateDate at or after
        /// CreationDate or refreshes it when other properties change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
    
        /// <summary>
        /// Holds a user key as a bare Int64 with no navigation to any user entity; an unset value
        /// reads 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreationUserId
        {
            get
            {
                return _CreationUserId;
            }
            set
            {
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
            }
        }
        private global::System.Int64 _CreationUserId;
    
        /// <summary>
        /// Paired with UpdateDate by name only; each must be assigned separately on every edit,
        /// because no setter here touches the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 UpdaterUserId
        {
            get
            {
                return _UpdaterUserId;
            }
            set
            {
                ReportPropertyChanging("UpdaterUserId");
                _UpdaterUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdaterUserId");
            }
        }
        private global::System.Int64 _UpdaterUserId;
    
        /// <summary>
        /// Optional string: SetValidValue(value, true) lets null through, so EnName, FrName and
        /// PtName can each be absent while Name stays required.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String EnName
        {
            get
            {
                return _EnName;
            }
            set
            {
                ReportPropertyChanging("EnName");
                _EnName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EnName");
            }
        }
        private global::System.String _EnName;
    
        /// <summary>
        /// Null and empty are distinct here: a never-set FrName reads null, whereas assigning ""
        /// stores an empty string.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String FrName
        {
            get
            {
                return _FrName;
            }
            set
            {
                ReportPropertyChanging("FrName");
                _FrName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FrName");
            }
        }
        private global::System.String _FrName;
    
        /// <summary>
        /// Nullable like EnName and FrName; the three are independent, so setting one leaves the
        /// others as they were.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PtName
        {
            get
            {
                return _PtName;
            }
            set
            {
                ReportPropertyChanging("PtName");
                _PtName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PtName");
            }
        }
        private global::System.String _PtName;
        #endregion
    
        #region Navigation Properties
        /// <summary>
        /// Many-to-many through PermissionCategory_Permission, so neither side has a key property.
        /// The collection is located by the qualified association name plus the target role
        /// "PermissionCategory", and both strings must match the assembly-level
        /// EdmRelationshipAttribute.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "PermissionCategory_Permission", "PermissionCategory")]
        public EntityCollection<Melrinex.Security.EDM.PermissionCategory> PermissionCategories
        {
            get
            {
                // Returns the EntityCollection the RelationshipManager keeps for this end, so Add
                // and Remove on it change the relationship itself; on an attached entity the
                // context picks up the link change for SaveChanges.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.PermissionCategory>("Melrinex.SecurityModel.PermissionCategory_Permission", "PermissionCategory");
            }
            // This setter serves deserialization: InitializeRelatedCollection wires a collection
            // built elsewhere, for example by a DataContract serializer, into this relationship
            // end.
            set
            {
                // A null assignment is ignored rather than clearing the relationship, so
                // PermissionCategories = null leaves the current collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.PermissionCategory>("Melrinex.SecurityModel.PermissionCategory_Permission", "PermissionCategory", value);
                }
            }
        }
        /// <summary>
        /// Roles reached through the many-to-many Role_Permission. XmlIgnore and SoapIgnore keep
        /// XML and SOAP serialization from walking into related entities, while DataMember keeps
        /// them in DataContract serialization, where IsReference=true on the class writes each
        /// shared object once and refers back to it.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Role_Permission", "Role")]
        public EntityCollection<Melrinex.Security.EDM.Role> Roles
        {
            get
            {
                // Uses role name "Role", the far end of Role_Permission from this Permission;
                // passing the other role name would return the wrong end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.Role_Permission", "Role");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.Role_Permission", "Role", value);
                }
            }
        }
        /// <summary>
        /// Role name "SubPermission" selects the far end of Permission_SubPermission; the
        /// Permission role is this object's own side, so the string decides which end is returned.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Permission_SubPermission", "SubPermission")]
        public EntityCollection<Melrinex.Security.EDM.SubPermission> SubPermissions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.SubPermission>("Melrinex.SecurityModel.Permission_SubPermission", "SubPermission");
            }
            set
            {
                // Same null rule as the other collection setters: only a non-null collection is
                // wired in, and null leaves the existing one untouched.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.SubPermission>("Melrinex.SecurityModel.Permission_SubPermission", "SubPermission", value);
                }
            }
        }
        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="Application")]
    public partial class Application : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Key for Application, which is the One end of FK_UsersApplication_Application,
        /// FK_PermissionCategory_Application, FK_Role_Application and FK_WsToken_Application, so
        /// dependents on those associations reference this value through their foreign-key
        /// properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Same guard as Permission.Id: an equal value skips the notifications, so
                // re-assigning an attached entity's own key does not raise a key-change rejection.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// Required string: null is rejected at assignment by SetValidValue(value, false), while an
        /// empty string passes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// Also required, and likewise checked only when assigned, so an Application built without
        /// setting Description still holds null here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
    
        /// <summary>
        /// Stored as given. This class never reads IsActive, so excluding inactive applications is
        /// left to whoever queries or uses them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Boolean _IsActive;
    
        /// <summary>
        /// Like the other audit dates, a new Application holds DateTime.MinValue here until a value
        /// is assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreationUserId
        {
            get
            {
                return _CreationUserId;
            }
            set
            {
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
            }
        }
        private global::System.Int64 _CreationUserId;
    
        /// <summary>
        /// The updater audit field is named UpdateUserId on this entity, while Permission and
        /// Partner call it UpdaterUserId, so code that copies audit fields across entities has to
        /// use each entity's own name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 UpdateUserId
        {
            get
            {
                return _UpdateUserId;
            }
            set
            {
                ReportPropertyChanging("UpdateUserId");
                _UpdateUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateUserId");
            }
        }
        private global::System.Int64 _UpdateUserId;
    
        /// <summary>
        /// Nullable Int64, so null means no main partner is recorded, which differs from 0. It is a
        /// plain value, not part of Partner_Application, so nothing here requires the partner it
        /// names to appear in Partners.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> MainPartnerId
        {
            get
            {
                return _MainPartnerId;
            }
            set
            {
                ReportPropertyChanging("MainPartnerId");
                _MainPartnerId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MainPartnerId");
            }
        }
        private global::System.Nullable<global::System.Int64> _MainPartnerId;
    
        /// <summary>
        /// Nullable limit: null and 0 are different states. Code comparing a count against it must
        /// handle null first, because in C# a comparison with a null long? is false both ways; for
        /// example, 5 &gt; null and 5 &lt;= null both yield false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> MaxHits
        {
            get
            {
                return _MaxHits;
            }
            set
            {
                ReportPropertyChanging("MaxHits");
                _MaxHits = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxHits");
            }
        }
        private global::System.Nullable<global::System.Int64> _MaxHits;
    
        /// <summary>
        /// Also nullable, with no rule tying it to MaxHits, so EmailHits may hold a larger value
        /// than MaxHits, or a value while MaxHits is null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> EmailHits
        {
            get
            {
                return _EmailHits;
            }
            set
            {
                ReportPropertyChanging("EmailHits");
                _EmailHits = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EmailHits");
            }
        }
        private global::System.Nullable<global::System.Int64> _EmailHits;
        #endregion
    
        #region Navigation Properties
        /// <summary>
        /// Application side of the many-to-many Partner_Application; Partner.Applications is the
        /// other end, and the RelationshipManager keeps both ends in step, so adding a Partner here
        /// makes this Application show up in that Partner's Applications.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Partner_Application", "Partner")]
        public EntityCollection<Melrinex.Security.EDM.Partner> Partners
        {
            get
            {
                // Role name "Partner" picks the Partner end of Partner_Application; the
                // association name carries the Melrinex.SecurityModel namespace prefix, unlike the
                // short name in the attribute.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.Partner_Application", "Partner");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.Partner_Application", "Partner", value);
                }
            }
        }
        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="Partner")]
    public partial class Partner : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Key for Partner, which is the One end of FK_UsersApplication_Partner, FK_Role_Partner,
        /// FK_WsToken_Partner and FK_Branch_Partner.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Equality guard as on the other keys, so setting the same Id again raises no
                // notifications.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// Required name: null throws at assignment, and an empty string is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// Plain flag; false for a new Partner until set, and not consulted anywhere in this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Boolean _IsActive;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreationUserId
        {
            get
            {
                return _CreationUserId;
            }
            set
            {
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
            }
        }
        private global::System.Int64 _CreationUserId;
    
        /// <summary>
        /// Named UpdaterUserId here as on Permission, not UpdateUserId as on Application and
        /// PartnerOperationSetting.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 UpdaterUserId
        {
            get
            {
                return _UpdaterUserId;
            }
            set
            {
                ReportPropertyChanging("UpdaterUserId");
                _UpdaterUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdaterUserId");
            }
        }
        private global::System.Int64 _UpdaterUserId;
        #endregion
    
        #region Navigation Properties
        /// <summary>
        /// The Partner end's view of the many-to-many Partner_Application, mirroring
        /// Application.Partners; role "Application" returns the collection of Application objects.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Partner_Application", "Application")]
        public EntityCollection<Melrinex.Security.EDM.Application> Applications
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.Partner_Application", "Application");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.Partner_Application", "Application", value);
                }
            }
        }
        /// <summary>
        /// One-to-many through the foreign-key association FK_Branch_Partner: each Branch carries
        /// PartnerId. Adding a Branch to this collection points that Branch's Partner at this
        /// object, and once it is tracked its PartnerId follows this Partner's Id.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_Branch_Partner", "Branch")]
        public EntityCollection<Melrinex.Security.EDM.Branch> Branches
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.Branch>("Melrinex.SecurityModel.FK_Branch_Partner", "Branch");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.Branch>("Melrinex.SecurityModel.FK_Branch_Partner", "Branch", value);
                }
            }
        }
        /// <summary>
        /// Roles tied to this Partner by the foreign-key association FK_Role_Partner. This is a
        /// different association from Permission.Roles, which uses the many-to-many
        /// Role_Permission, so one Role type is reached through two distinct paths.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_Role_Partner", "Role")]
        public EntityCollection<Melrinex.Security.EDM.Role> Roles
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.FK_Role_Partner", "Role");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.FK_Role_Partner", "Role", value);
                }
            }
        }
        /// <summary>
        /// Many-to-many through Partner_User, with role "User" as the far end; there is no
        /// foreign-key property on either side, so the link lives only in the association.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Partner_User", "User")]
        public EntityCollection<Melrinex.Security.EDM.User> Users
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.User>("Melrinex.SecurityModel.Partner_User", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.User>("Melrinex.SecurityModel.Partner_User", "User", value);
                }
            }
        }
        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="Branch")]
    public partial class Branch : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Key for Branch; it is the Many end of FK_Branch_Partner and one side of the many-to-many
        /// Branch_User.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Same no-op rule for an unchanged key as the other entities.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Required name, checked at assignment like the other non-nullable strings.
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Boolean _IsActive;
    
        /// <summary>
        /// Foreign-key property behind FK_Branch_Partner, which is declared with the trailing true
        /// flag. Because it is a non-nullable Int64 and the Partner end has multiplicity One, every
        /// Branch is meant to point at a Partner, and 0 is what a new Branch holds before one is
        /// set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 PartnerId
        {
            get
            {
                return _PartnerId;
            }
            set
            {
                // Changing PartnerId on an attached Branch moves it to another Partner in a
                // foreign-key association; the context reconciles Partner and PartnerReference
                // with the new value during change detection.
                ReportPropertyChanging("PartnerId");
                _PartnerId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PartnerId");
            }
        }
        private global::System.Int64 _PartnerId;
        #endregion
    
        #region Navigation Properties
        /// <summary>
        /// Exposes the EntityReference for the Partner end so callers can Load it or check
        /// IsLoaded. BrowsableAttribute(false) hides it from property grids, and as a DataMember it
        /// still travels with DataContract serialization.
        /// </summary>
        [BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EntityReference<Melrinex.Security.EDM.Partner> PartnerReference
        {
            get
            {
                // Role name "Partner" picks the single-valued end of FK_Branch_Partner, which is
                // why GetRelatedReference is used here rather than GetRelatedCollection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_Branch_Partner", "Partner");
            }
            set
            {
                // As with the collections, a null assignment is skipped, so this setter can only
                // wire in a reference and never clears one.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_Branch_Partner", "Partner", value);
                }
            }
        }
        /// <summary>
        /// Convenience wrapper over the same EntityReference that PartnerReference returns: reading
        /// gives its Value and writing sets it, so branch.Partner = p and
        /// branch.PartnerReference.Value = p have the same effect.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_Branch_Partner", "Partner")]
        public Melrinex.Security.EDM.Partner Partner
        {
            get
            {
                // Value may be null until the Partner is loaded or assigned, even when PartnerId
                // already holds a number, so callers must not read a null here as meaning no
                // partner exists.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_Branch_Partner", "Partner").Value;
            }
            // This setter has no null check, so assigning null clears the relationship end, unlike
            // the PartnerReference setter, which ignores null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_Branch_Partner", "Partner").Value = value;
            }
        }
        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="BlockedIp")]
    public partial class BlockedIp : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Key for BlockedIp; no association in this file involves BlockedIp, so it is a standalone
        /// row.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// Required address text. The class never parses or normalises it, so the same address
        /// written in two forms, such as with and without leading zeros, is stored as two different
        /// strings.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Ip
        {
            get
            {
                return _Ip;
            }
            set
            {
                ReportPropertyChanging("Ip");
                _Ip = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Ip");
            }
        }
        private global::System.String _Ip;
    
        /// <summary>
        /// IsActive and IsBlocked are separate flags with no rule between them, so all four
        /// combinations (true/true, true/false, false/true, false/false) can be stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Boolean _IsActive;
    
        /// <summary>
        /// Read and written like any other bool column; whether a row blocks anything depends on
        /// how callers combine it with IsActive.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsBlocked
        {
            get
            {
                return _IsBlocked;
            }
            set
            {
                ReportPropertyChanging("IsBlocked");
                _IsBlocked = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsBlocked");
            }
        }
        private global::System.Boolean _IsBlocked;
    
        /// <summary>
        /// Creation and update timestamps follow the same pattern as elsewhere: DateTime.MinValue
        /// until assigned, and never refreshed automatically.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="AttackHit")]
    public partial class AttackHit : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Key for AttackHit, a standalone entity with no navigation properties or declared
        /// associations.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// Required string, so null throws on assignment, as for BlockedIp.Ip; no link between the
        /// two entities exists here, so matching rows by Ip is up to callers.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Ip
        {
            get
            {
                return _Ip;
            }
            set
            {
                ReportPropertyChanging("Ip");
                _Ip = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Ip");
            }
        }
        private global::System.String _Ip;
    
        /// <summary>
        /// The only nullable column on AttackHit, passed through SetValidValue(value, true); the
        /// text is kept as a plain string and is not parsed or checked as XML here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String XML
        {
            get
            {
                return _XML;
            }
            set
            {
                ReportPropertyChanging("XML");
                _XML = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("XML");
            }
        }
        private global::System.String _XML;
    
        /// <summary>
        /// Day, Month and Year are three independent Int64 columns rather than one DateTime, with
        /// no range or calendar check: Day 31 with Month 2 is accepted, so code that writes or
        /// queries by date must keep the three consistent.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Day
        {
            get
            {
                return _Day;
            }
            set
            {
                ReportPropertyChanging("Day");
                _Day = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Day");
            }
        }
        private global::System.Int64 _Day;
    
        /// <summary>
        /// Month is stored as given; nothing limits it to 1 to 12.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Month
        {
            get
            {
                return _Month;
            }
            set
            {
                ReportPropertyChanging("Month");
                _Month = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Month");
            }
        }
        private global::System.Int64 _Month;
    
        /// <summary>
        /// Year is stored as given as well; the split date has no link to CreationDate below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Year
        {
            get
            {
                return _Year;
            }
            set
            {
                ReportPropertyChanging("Year");
                _Year = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Year");
            }
        }
        private global::System.Int64 _Year;
    
        /// <summary>
        /// The counter is an Int64 whose setter stores whatever total the caller supplies, for
        /// example reading 4 and assigning 5; the entity offers no increment operation of its own.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Hits
        {
            get
            {
                return _Hits;
            }
            set
            {
                ReportPropertyChanging("Hits");
                _Hits = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Hits");
            }
        }
        private global::System.Int64 _Hits;
    
        /// <summary>
        /// Flag with the usual false default for a new object; AttackHit has no IsBlocked, so
        /// blocking state lives on BlockedIp.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Boolean _IsActive;
    
        /// <summary>
        /// A full timestamp kept apart from the Day/Month/Year split, and nothing ties the two
        /// representations together.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="PartnerOperationSetting")]
    public partial class PartnerOperationSetting : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Key for PartnerOperationSetting; like BlockedIp and AttackHit it takes part in no
        /// declared association.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// PartnerId and ApplicationId are bare Int64 values; no association links this entity to
        /// Partner or Application, so there is no navigation property, and changing these numbers
        /// moves nothing in memory.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 PartnerId
        {
            get
            {
                return _PartnerId;
            }
            set
            {
                ReportPropertyChanging("PartnerId");
                _PartnerId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PartnerId");
            }
        }
        private global::System.Int64 _PartnerId;
    
        /// <summary>
        /// Required key value of an application as a number; 0 is what an unset value reads.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ApplicationId
        {
            get
            {
                return _ApplicationId;
            }
            set
            {
                ReportPropertyChanging("ApplicationId");
                _ApplicationId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ApplicationId");
            }
        }
        private global::System.Int64 _ApplicationId;
    
        /// <summary>
        /// A count of months as an Int64 with no bounds here, so 0 or a negative number is stored
        /// as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 FilterMonths
        {
            get
            {
                return _FilterMonths;
            }
            set
            {
                ReportPropertyChanging("FilterMonths");
                _FilterMonths = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FilterMonths");
            }
        }
        private global::System.Int64 _FilterMonths;
    
        /// <summary>
        /// Required DateTime; as with the audit dates, an unset value is DateTime.MinValue, and no
        /// ordering against CreationDate is enforced.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime InitialOperationDate
        {
            get
            {
                return _InitialOperationDate;
            }
            set
            {
                ReportPropertyChanging("InitialOperationDate");
                _InitialOperationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("InitialOperationDate");
            }
        }
        private global::System.DateTime _InitialOperationDate;
    
        /// <summary>
        /// Stored without interpretation; nothing in this class prevents several active settings
        /// for the same PartnerId and ApplicationId pair.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Boolean _IsActive;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreationUserId
        {
            get
            {
                return _CreationUserId;
            }
            set
            {
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
            }
        }
        private global::System.Int64 _CreationUserId;
    
        /// <summary>
        /// Named UpdateUserId, matching Application rather than Permission and Partner.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 UpdateUserId
        {
            get
            {
                return _UpdateUserId;
            }
            set
            {
                ReportPropertyChanging("UpdateUserId");
                _UpdateUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateUserId");
            }
        }
        private global::System.Int64 _UpdateUserId;
        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="ObjectLog")]
    public partial class ObjectLog : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// Key for ObjectLog, a standalone entity with no navigation properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// PartnerId, AppId and BranchId are plain Int64 columns with no associations, so they are
        /// not kept in step with the Partner, Application or Branch objects they number.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 PartnerId
        {
            get
            {
                return _PartnerId;
            }
            set
            {
                ReportPropertyChanging("PartnerId");
                _PartnerId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PartnerId");
            }
        }
        private global::System.Int64 _PartnerId;
    
        /// <summary>
        /// The application column is named AppId on this entity, whereas Permission and
        /// PartnerOperationSetting use ApplicationId, so LINQ queries against ObjectLog must use
        /// this name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 AppId
        {
            get
            {
                return _AppId;
            }
            set
            {
                ReportPropertyChanging("AppId");
                _AppId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AppId");
            }
        }
        private global::System.Int64 _AppId;
    
        /// <summary>
        /// Non-nullable, so every row carries some branch number; a new ObjectLog holds 0 until it
        /// is assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 BranchId
        {
            get
            {
                return _BranchId;
            }
            set
            {
                ReportPropertyChanging("BranchId");
                _BranchId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BranchId");
            }
        }
        private global::System.Int64 _BranchId;
    
        /// <summary>
        /// ObjectId alone does not locate the logged object; it is meaningful only together with
        /// ObjectType.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ObjectId
        {
            get
            {
                return _ObjectId;
            }
            set
            {
                ReportPropertyChanging("ObjectId");
                _ObjectId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ObjectId");
            }
        }
        private global::System.Int64 _ObjectId;
    
        /// <summary>
        /// A numeric type code that this class stores without interpreting; nothing here restricts
        /// which values are allowed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ObjectType
        {
            get
            {
                return _ObjectType;
            }
            set
            {
                ReportPropertyChanging("ObjectType");
                _ObjectType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ObjectType");
            }
        }
        private global::System.Int64 _ObjectType;
    
        /// <summary>
        /// Month and Year are separate Int64 columns with no range check, and ObjectLog has no Day
        /// column, unlike AttackHit.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Month
        {
            get
            {
                return _Month;
            }
            set
            {
                ReportPropertyChanging("Month");
                _Month = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Month");
            }
        }
        private global::System.Int64 _Month;
    
        /// <summary>
        /// Stored as given and independent of LastUpdateDate, so the two can disagree.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Year
        {
            get
            {
                return _Year;
            }
            set
            {
                ReportPropertyChanging("Year");
                _Year = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Year");
            }
        }
        private global::System.Int64 _Year;
    
        /// <summary>
        /// Required, unlike AttackHit.XML: null throws on assignment while an empty string is
        /// accepted, and the content is never parsed as XML.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String DescriptionXml
        {
            get
            {
                return _DescriptionXml;
            }
            set
            {
                ReportPropertyChanging("DescriptionXml");
                _DescriptionXml = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DescriptionXml");
            }
        }
        private global::System.String _DescriptionXml;
    
        /// <summary>
        /// ObjectLog has a single LastUpdateDate instead of the CreationDate/UpdateDate pair used
        /// elsewhere; it reads DateTime.MinValue until set and is not updated by the other setters.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastUpdateDate
        {
            get
            {
                return _LastUpdateDate;
            }
            set
            {
                ReportPropertyChanging("LastUpdateDate");
                _LastUpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastUpdateDate");
            }
        }
        private global::System.DateTime _LastUpdateDate;
        #endregion
    }
    #endregion
}
