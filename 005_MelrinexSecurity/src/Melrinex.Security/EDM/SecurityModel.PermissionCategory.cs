/*
 * Defines a permission category entity for the Entity Framework ObjectContext model, mapped to the
 * conceptual type PermissionCategory in the Melrinex.SecurityModel namespace. Each scalar setter
 * runs the same sequence: the partial Changing hook, ReportPropertyChanging, validation and
 * assignment, ReportPropertyChanged, then the partial Changed hook. This lets the object state
 * manager capture original values and mark the entity modified. Navigation properties hold no
 * fields of their own; they read and write related Application, Permission and Role entities
 * through the RelationshipManager, using association names that must match the model exactly.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;

namespace Melrinex.Security.EDM
{ 
    #region Entities
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="PermissionCategory")]
    public partial class PermissionCategory : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Builds a detached category with every non-nullable property filled in. The nullable ones
        /// (DefaultCategory, EnName, FrName, PtName) stay null, and no relationships are set. Each
        /// assignment goes through the public setters, so a null name or codeName throws before the
        /// object is returned.
        /// </summary>
        public static PermissionCategory CreatePermissionCategory(global::System.Int64 id, global::System.String name, global::System.Boolean isActive, global::System.String codeName, global::System.DateTime creationDate, global::System.DateTime updateDate, global::System.Int64 creationUserId, global::System.Int64 updaterUserId, global::System.Int64 applicationId)
        {
            PermissionCategory permissionCategory = new PermissionCategory();
            permissionCategory.Id = id;
            permissionCategory.Name = name;
            permissionCategory.IsActive = isActive;
            permissionCategory.CodeName = codeName;
            permissionCategory.CreationDate = creationDate;
            permissionCategory.UpdateDate = updateDate;
            permissionCategory.CreationUserId = creationUserId;
            permissionCategory.UpdaterUserId = updaterUserId;
            permissionCategory.ApplicationId = applicationId;
            return permissionCategory;
        }
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Marks Id as the entity key, so the state manager identifies tracked instances by this
        /// value alone.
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
                // Only the key setter has this equality guard. Assigning the key it already holds
                // returns without raising any change events.
                if (_Id != value)
                {
                    // The order matters because ReportPropertyChanging must come before the write
                    // so the state manager can snapshot the old value. The framework expects
                    // ReportPropertyChanged to follow a matching Changing call for the same
                    // property name.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        /// <summary>
        /// These partial hooks let another part of this partial class react to the change, before
        /// and after the write. If no part implements them, the calls do nothing.
        /// </summary>
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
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
                // Unlike Id, there is no equality check here, so assigning the current value still
                // reports a change for Name.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Passing false makes SetValidValue throw a ConstraintException on null. That
                // happens after OnNameChanging and ReportPropertyChanging have already run, and
                // _Name keeps its old value.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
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
                OnIsActiveChanging(value);
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        private global::System.Boolean _IsActive;
        partial void OnIsActiveChanging(global::System.Boolean value);
        partial void OnIsActiveChanged();
    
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
                OnCodeNameChanging(value);
                ReportPropertyChanging("CodeName");
                // Also non-nullable: a null CodeName throws here, just as a null Name does.
                _CodeName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CodeName");
                OnCodeNameChanged();
            }
        }
        private global::System.String _CodeName;
        partial void OnCodeNameChanging(global::System.String value);
        partial void OnCodeNameChanged();
    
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
                OnCreationDateChanging(value);
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
                OnCreationDateChanged();
            }
        }
        private global::System.DateTime _CreationDate;
        partial void OnCreationDateChanging(global::System.DateTime value);
        partial void OnCreationDateChanged();
    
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
                OnUpdateDateChanging(value);
                ReportPropertyChanging("UpdateDate");
                // Nothing in this class ties UpdateDate to CreationDate. Any ordering between the
                // two dates has to be kept by whoever sets them.
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
                OnUpdateDateChanged();
            }
        }
        private global::System.DateTime _UpdateDate;
        partial void OnUpdateDateChanging(global::System.DateTime value);
        partial void OnUpdateDateChanged();
    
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
                // The user ids are plain numbers with no navigation property, so nothing in the
                // entity checks that they point to an existing user.
                OnCreationUserIdChanging(value);
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
                OnCreationUserIdChanged();
            }
        }
        private global::System.Int64 _CreationUserId;
        partial void OnCreationUserIdChanging(global::System.Int64 value);
        partial void OnCreationUserIdChanged();
    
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
                OnUpdaterUserIdChanging(value);
                ReportPropertyChanging("UpdaterUserId");
                _UpdaterUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdaterUserId");
                OnUpdaterUserIdChanged();
            }
        }
        private global::System.Int64 _UpdaterUserId;
        partial void OnUpdaterUserIdChanging(global::System.Int64 value);
        partial void OnUpdaterUserIdChanged();
    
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
                OnApplicationIdChanging(value);
                ReportPropertyChanging("ApplicationId");
                // This scalar exists alongside the Application navigation property below, which is
                // built on the FK_PermissionCategory_Application association. Callers may set
                // either one.
                _ApplicationId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ApplicationId");
                OnApplicationIdChanged();
            }
        }
        private global::System.Int64 _ApplicationId;
        partial void OnApplicationIdChanging(global::System.Int64 value);
        partial void OnApplicationIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> DefaultCategory
        {
            get
            {
                return _DefaultCategory;
            }
            set
            {
                OnDefaultCategoryChanging(value);
                ReportPropertyChanging("DefaultCategory");
                // Being nullable, this field has three states: true, false and null. Null is what
                // the factory leaves and what a new instance starts with.
                _DefaultCategory = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DefaultCategory");
                OnDefaultCategoryChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _DefaultCategory;
        partial void OnDefaultCategoryChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnDefaultCategoryChanged();
    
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
                OnEnNameChanging(value);
                ReportPropertyChanging("EnName");
                // Passing true lets null through, so these three alternate names may be left
                // unset. The same applies to FrName and PtName.
                _EnName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EnName");
                OnEnNameChanged();
            }
        }
        private global::System.String _EnName;
        partial void OnEnNameChanging(global::System.String value);
        partial void OnEnNameChanged();
    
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
                OnFrNameChanging(value);
                ReportPropertyChanging("FrName");
                _FrName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FrName");
                OnFrNameChanged();
            }
        }
        private global::System.String _FrName;
        partial void OnFrNameChanging(global::System.String value);
        partial void OnFrNameChanged();
    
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
                OnPtNameChanging(value);
                ReportPropertyChanging("PtName");
                _PtName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PtName");
                OnPtNameChanged();
            }
        }
        private global::System.String _PtName;
        partial void OnPtNameChanging(global::System.String value);
        partial void OnPtNameChanged();
        #endregion
    
        #region Navigation Properties
        [BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EntityReference<Melrinex.Security.EDM.Application> ApplicationReference
        {
            get
            {
                // Returns the EntityReference object itself rather than the related entity.
                // Callers can use it to load the application or inspect its key without touching
                // Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_PermissionCategory_Application", "Application");
            }
            set
            {
                // A null assignment is ignored. A non-null reference is attached to this entity's
                // relationship manager for the association, as DataContract deserialization does
                // when it restores the member.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_PermissionCategory_Application", "Application", value);
                }
            }
        }
        /// <summary>
        /// The XmlIgnore and SoapIgnore attributes keep XML and SOAP serializers from walking into
        /// the related entity graph. DataMember keeps it in DataContract serialization, where
        /// IsReference=true on the class writes repeated objects as references instead of looping.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_PermissionCategory_Application", "Application")]
        public Melrinex.Security.EDM.Application Application
        {
            get
            {
                // Reads the Value of the same reference that ApplicationReference exposes. It is
                // null when no related Application is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_PermissionCategory_Application", "Application").Value;
            }
            // Assigning the reference Value updates the relationship in the state manager.
            // Assigning null removes the link to the current application.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_PermissionCategory_Application", "Application").Value = value;
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "PermissionCategory_Permission", "Permission")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Melrinex.Security.EDM.Permission> Permissions
        {
            get
            {
                // Returns the live collection for the PermissionCategory_Permission association.
                // Adding or removing items changes the tracked relationships, not a copy.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.Permission>("Melrinex.SecurityModel.PermissionCategory_Permission", "Permission");
            }
            set
            {
                // As with ApplicationReference, a null value is ignored. A non-null collection is
                // attached through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.Permission>("Melrinex.SecurityModel.PermissionCategory_Permission", "Permission", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "PermissionCatergory_Rol", "Role")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Melrinex.Security.EDM.Role> Roles
        {
            get
            {
                // The association name string must match the model's association name character
                // for character, both here and in the attribute above, or the relationship lookup
                // fails.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.PermissionCatergory_Rol", "Role");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.PermissionCatergory_Rol", "Role", value);
                }
            }
        }
        #endregion
    }
    #endregion
}
