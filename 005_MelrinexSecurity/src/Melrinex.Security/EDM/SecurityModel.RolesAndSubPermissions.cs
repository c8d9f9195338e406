namespace Melrinex.Security.EDM
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// There are no comments for Melrinex.Security.EDM.Role in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="Role")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Role : EntityObject
    {
        /// <summary>
        /// Create a new Role object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="partnerId">Initial value of the PartnerId property.</param>
        /// <param name="isSystemRole">Initial value of the IsSystemRole property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        /// <param name="applicationId">Initial value of the ApplicationId property.</param>
        /// <param name="creationDate">Initial value of the CreationDate property.</param>
        /// <param name="updateDate">Initial value of the UpdateDate property.</param>
        /// <param name="creationUserId">Initial value of the CreationUserId property.</param>
        /// <param name="updaterUserId">Initial value of the UpdaterUserId property.</param>
        /// <param name="codeName">Initial value of the CodeName property.</param>
        public static Role CreateRole(global::System.Int64 id, global::System.String name, global::System.String description, global::System.Int64 partnerId, global::System.Boolean isSystemRole, global::System.Boolean isActive, global::System.Int64 applicationId, global::System.DateTime creationDate, global::System.DateTime updateDate, global::System.Int64 creationUserId, global::System.Int64 updaterUserId, global::System.String codeName)
        {
            // The factory fills only the non-nullable scalar properties; BranchId, RoleLevel,
            // EnName, FrName and PtName stay null until set later. Each assignment goes through
            // the property setter, so a null name, description or codeName throws here rather than
            // at save time. Role carries DataContract with IsReference=true, so a role reached
            // again through its own users or permissions is serialized as a reference instead of
            // being written out a second time.
            Role role = new Role();
            role.Id = id;
            role.Name = name;
            role.Description = description;
            role.PartnerId = partnerId;
            role.IsSystemRole = isSystemRole;
            role.IsActive = isActive;
            role.ApplicationId = applicationId;
            role.CreationDate = creationDate;
            role.UpdateDate = updateDate;
            role.CreationUserId = creationUserId;
            role.UpdaterUserId = updaterUserId;
            role.CodeName = codeName;
            return role;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only a different value raises change events, so assigning the current key again
                // does nothing. This matters because Entity Framework rejects key changes on an
                // entity it is tracking; the guard lets callers assign the same Id without
                // tripping that check.
                if (_Id != value)
                {
                    // The changing notice must come before the field is written so the change
                    // tracker can capture the old value, and the changed notice must come after
                    // the new value is stored. Reversing these calls would lose the original
                    // value.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Unlike the key, non-key setters report a change on every assignment, even when
                // the value is the same. A tracked role is therefore marked modified whenever Name
                // is set.
                ReportPropertyChanging("Name");
                // Passing false makes null invalid: SetValidValue throws for a null Name, which
                // matches IsNullable=false on the attribute. An empty string is accepted.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                // Description follows the same non-null rule as Name. It can be cleared to an
                // empty string but never to null.
                _Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
        /// <summary>
        /// There are no comments for PartnerId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PartnerId
        {
            get
            {
                return _PartnerId;
            }
            set
            {
                ReportPropertyChanging("PartnerId");
                // Int64 cannot be null, so any value passes through unchanged, including zero and
                // negative numbers.
                _PartnerId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PartnerId");
            }
        }
        private global::System.Int64 _PartnerId;
        /// <summary>
        /// There are no comments for IsSystemRole in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsSystemRole
        {
            get
            {
                return _IsSystemRole;
            }
            set
            {
                ReportPropertyChanging("IsSystemRole");
                _IsSystemRole = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsSystemRole");
            }
        }
        private global::System.Boolean _IsSystemRole;
        /// <summary>
        /// There are no comments for IsActive in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for ApplicationId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for CreationDate in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for UpdateDate in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for CreationUserId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for UpdaterUserId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for CodeName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CodeName
        {
            get
            {
                return _CodeName;
            }
            set
            {
                ReportPropertyChanging("CodeName");
                // CodeName is required like Name, even though the factory assigns it last; a null
                // value throws.
                _CodeName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CodeName");
            }
        }
        private global::System.String _CodeName;
        /// <summary>
        /// There are no comments for BranchId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> BranchId
        {
            get
            {
                return _BranchId;
            }
            set
            {
                ReportPropertyChanging("BranchId");
                // BranchId is nullable in the model, so null passes through and is stored as null.
                _BranchId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BranchId");
            }
        }
        private global::System.Nullable<global::System.Int64> _BranchId;
        /// <summary>
        /// There are no comments for RoleLevel in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> RoleLevel
        {
            get
            {
                return _RoleLevel;
            }
            set
            {
                ReportPropertyChanging("RoleLevel");
                // RoleLevel is nullable like BranchId; null is stored as is and no range is
                // enforced here.
                _RoleLevel = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RoleLevel");
            }
        }
        private global::System.Nullable<global::System.Int64> _RoleLevel;
        /// <summary>
        /// There are no comments for EnName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String EnName
        {
            get
            {
                return _EnName;
            }
            set
            {
                ReportPropertyChanging("EnName");
                // Passing true allows null, so EnName, FrName and PtName may stay unset, unlike
                // Name.
                _EnName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EnName");
            }
        }
        private global::System.String _EnName;
        /// <summary>
        /// There are no comments for FrName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        /// There are no comments for PtName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_Role_Application", "Application")]
        public Application Application
        {
            get
            {
                // The related application is looked up by association name and end role. Both
                // strings must match the model exactly or the lookup fails. XmlIgnore and
                // SoapIgnore keep this property out of XML and SOAP output, while DataMember keeps
                // it in data-contract serialization.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Application>("Melrinex.SecurityModel.FK_Role_Application", "Application").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Application>("Melrinex.SecurityModel.FK_Role_Application", "Application").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Application> ApplicationReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Application>("Melrinex.SecurityModel.FK_Role_Application", "Application");
            }
            set
            {
                // A null value is ignored, so assigning null here leaves the existing reference in
                // place. Setting Application to null is the way to clear the related application.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Application>("Melrinex.SecurityModel.FK_Role_Application", "Application", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_Role_Partner", "Partner")]
        public Partner Partner
        {
            get
            {
                // The setter below changes only the relationship; it does not assign the PartnerId
                // scalar.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Partner>("Melrinex.SecurityModel.FK_Role_Partner", "Partner").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Partner>("Melrinex.SecurityModel.FK_Role_Partner", "Partner").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Partner> PartnerReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Partner>("Melrinex.SecurityModel.FK_Role_Partner", "Partner");
            }
            set
            {
                // As with ApplicationReference, null is ignored and the current reference is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Partner>("Melrinex.SecurityModel.FK_Role_Partner", "Partner", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "PermissionCatergory_Rol", "PermissionCategory")]
        public EntityCollection<PermissionCategory> PermissionCategories
        {
            get
            {
                // The association name is not derived from the property name and must match the
                // model character for character.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PermissionCategory>("Melrinex.SecurityModel.PermissionCatergory_Rol", "PermissionCategory");
            }
            set
            {
                // A null collection is ignored and the existing related collection is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PermissionCategory>("Melrinex.SecurityModel.PermissionCatergory_Rol", "PermissionCategory", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Role_Permission", "Permission")]
        public EntityCollection<Permission> Permissions
        {
            get
            {
                // Role_Permission links roles to permissions. SubPermission reaches the same
                // Permission type through a separate association, Permission_SubPermission.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Permission>("Melrinex.SecurityModel.Role_Permission", "Permission");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Permission>("Melrinex.SecurityModel.Role_Permission", "Permission", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "User_Role", "User")]
        public EntityCollection<User> Users
        {
            get
            {
                // Users come from the User_Role association; assigning a null collection below is
                // ignored.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<User>("Melrinex.SecurityModel.User_Role", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<User>("Melrinex.SecurityModel.User_Role", "User", value);
                }
            }
        }
        #endregion
    }
    
    /// <summary>
    /// There are no comments for Melrinex.Security.EDM.SubPermission in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="SubPermission")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class SubPermission : EntityObject
    {
        /// <summary>
        /// Create a new SubPermission object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        /// <param name="isSystemPermission">Initial value of the IsSystemPermission property.</param>
        /// <param name="isVisible">Initial value of the IsVisible property.</param>
        /// <param name="codeName">Initial value of the CodeName property.</param>
        /// <param name="creationDate">Initial value of the CreationDate property.</param>
        /// <param name="updateDate">Initial value of the UpdateDate property.</param>
        /// <param name="creationUserId">Initial value of the CreationUserId property.</param>
        /// <param name="updaterUserId">Initial value of the UpdaterUserId property.</param>
        public static SubPermission CreateSubPermission(global::System.Int64 id, global::System.String name, global::System.String description, global::System.Boolean isActive, global::System.Boolean isSystemPermission, global::System.Boolean isVisible, global::System.String codeName, global::System.DateTime creationDate, global::System.DateTime updateDate, global::System.Int64 creationUserId, global::System.Int64 updaterUserId)
        {
            // This factory covers only the non-nullable properties; EnName, FrName and PtName stay
            // null. Unlike Role, SubPermission has no PartnerId, ApplicationId or BranchId. A null
            // name, description or codeName throws in the setters.
            SubPermission subPermission = new SubPermission();
            subPermission.Id = id;
            subPermission.Name = name;
            subPermission.Description = description;
            subPermission.IsActive = isActive;
            subPermission.IsSystemPermission = isSystemPermission;
            subPermission.IsVisible = isVisible;
            subPermission.CodeName = codeName;
            subPermission.CreationDate = creationDate;
            subPermission.UpdateDate = updateDate;
            subPermission.CreationUserId = creationUserId;
            subPermission.UpdaterUserId = updaterUserId;
            return subPermission;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The same key guard as Role.Id: assigning an equal Id raises no change events.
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
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // A required string; SetValidValue with false throws on null.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for IsActive in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for IsSystemPermission in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsSystemPermission
        {
            get
            {
                return _IsSystemPermission;
            }
            set
            {
                ReportPropertyChanging("IsSystemPermission");
                _IsSystemPermission = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsSystemPermission");
            }
        }
        private global::System.Boolean _IsSystemPermission;
        /// <summary>
        /// There are no comments for IsVisible in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                ReportPropertyChanging("IsVisible");
                _IsVisible = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsVisible");
            }
        }
        private global::System.Boolean _IsVisible;
        /// <summary>
        /// There are no comments for CodeName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for CreationDate in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for UpdateDate in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for CreationUserId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for UpdaterUserId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        /// There are no comments for EnName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        /// There are no comments for FrName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        /// There are no comments for PtName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Permission_SubPermission", "Permission")]
        public EntityCollection<Permission> Permissions
        {
            get
            {
                // This collection uses its own association name, so it cannot share relationship
                // lookups with Role.Permissions.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Permission>("Melrinex.SecurityModel.Permission_SubPermission", "Permission");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Permission>("Melrinex.SecurityModel.Permission_SubPermission", "Permission", value);
                }
            }
        }
        #endregion
    }
    
    /// <summary>
    /// There are no comments for SecurityModel.sysdiagram in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="sysdiagram")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class sysdiagram : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// There are no comments for name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        internal global::System.String name
        {
            // sysdiagram has no factory method, and all its properties are internal, so only code
            // in this assembly can read or set them.
            get
            {
                return _name;
            }
            set
            {
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("name");
            }
        }
        private global::System.String _name;
        /// <summary>
        /// There are no comments for principal_id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        internal global::System.Int32 principal_id
        {
            get
            {
                return _principal_id;
            }
            set
            {
                ReportPropertyChanging("principal_id");
                // principal_id is Int32, unlike the Int64 identifiers used by Role and
                // SubPermission.
                _principal_id = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("principal_id");
            }
        }
        private global::System.Int32 _principal_id;
        /// <summary>
        /// There are no comments for diagram_id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        internal global::System.Int32 diagram_id
        {
            get
            {
                return _diagram_id;
            }
            set
            {
                // The key here is diagram_id, not name. Only a different value raises change
                // events.
                if (_diagram_id != value)
                {
                    ReportPropertyChanging("diagram_id");
                    _diagram_id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("diagram_id");
                }
            }
        }
        private global::System.Int32 _diagram_id;
        /// <summary>
        /// There are no comments for version in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        internal global::System.Nullable<global::System.Int32> version
        {
            get
            {
                return _version;
            }
            set
            {
                ReportPropertyChanging("version");
                // version is a nullable Int32, so null is stored as is.
                _version = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("version");
            }
        }
        private global::System.Nullable<global::System.Int32> _version;
        /// <summary>
        /// There are no comments for definition in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        internal global::System.Byte[] definition
        {
            get
            {
                // Unlike the other getters in this file, this one passes the stored array through
                // GetValidValue instead of returning the field directly.
                return StructuralObject.GetValidValue(_definition);
            }
            set
            {
                ReportPropertyChanging("definition");
                // Passing true allows a null definition, which matches IsNullable=true.
                _definition = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("definition");
            }
        }
        private global::System.Byte[] _definition;
        #endregion
    }
}
