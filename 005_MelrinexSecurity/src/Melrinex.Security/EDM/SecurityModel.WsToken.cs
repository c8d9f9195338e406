/*
 * Holds one WsToken entity of the Melrinex.SecurityModel for an Entity Framework ObjectContext,
 * deriving from EntityObject so that a context can track its changes. Each scalar setter runs a
 * fixed sequence: a partial Changing hook, ReportPropertyChanging, StructuralObject.SetValidValue,
 * ReportPropertyChanged, then a partial Changed hook. The context relies on these reports to learn
 * which columns changed. Partner and Application keep no fields of their own; they read and write
 * the relationship manager's references for the FK_WsToken_Partner and FK_WsToken_Application
 * associations. CreateWsToken fills a new instance through these same setters.
 */
using System.Data.Objects.DataClasses;

namespace Melrinex.Security.EDM
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="WsToken")]
    [global::System.Serializable()]
    public partial class WsToken : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new WsToken object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="partnerId">Initial value of the PartnerId property.</param>
        /// <param name="applicationId">Initial value of the ApplicationId property.</param>
        /// <param name="token">Initial value of the Token property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        /// <param name="creationDate">Initial value of the CreationDate property.</param>
        /// <param name="updateDate">Initial value of the UpdateDate property.</param>
        /// <param name="creationUserId">Initial value of the CreationUserId property.</param>
        /// <param name="updaterUserId">Initial value of the UpdaterUserId property.</param>
        public static WsToken CreateWsToken(global::System.Int64 id, global::System.Int64 partnerId, global::System.Int64 applicationId, global::System.String token, global::System.Boolean isActive, global::System.DateTime creationDate, global::System.DateTime updateDate, global::System.Int64 creationUserId, global::System.Int64 updaterUserId)
        {
            // A freshly constructed entity belongs to no context, so the change reports below are
            // not recorded anywhere; it has to be added or attached before SaveChanges will see
            // it.
            WsToken wsToken = new WsToken();
            // Id's setter does nothing when the value is unchanged. With id 0 the field already
            // holds the default 0, so neither the reports nor the Id hooks run. Every later
            // assignment fires its reports even when the value equals the default.
            wsToken.Id = id;
            wsToken.PartnerId = partnerId;
            wsToken.ApplicationId = applicationId;
            // Token's setter rejects null with a ConstraintException, so a null token makes the
            // factory throw here, after Id, PartnerId, ApplicationId and IsActive's predecessors
            // have been set on an object that is then lost.
            wsToken.Token = token;
            wsToken.IsActive = isActive;
            wsToken.CreationDate = creationDate;
            wsToken.UpdateDate = updateDate;
            wsToken.CreationUserId = creationUserId;
            wsToken.UpdaterUserId = updaterUserId;
            // Only the scalar values are set; the Partner and Application navigation properties
            // start empty even though PartnerId and ApplicationId hold values.
            return wsToken;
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
            get
            {
                // Reads return the backing field directly; no reporting or loading happens on a
                // get.
                return _Id;
            }
            set
            {
                // Id is the entity key (EntityKeyProperty=true) and is the only setter here that
                // compares before acting, so assigning the current key value never reaches the
                // hooks or ReportPropertyChanging.
                if (_Id != value)
                {
                    // The Changing hook runs before anything is reported or stored, so an
                    // implementation receives the new value while _Id still holds the old one; an
                    // exception thrown there leaves the entity unchanged.
                    OnIdChanging(value);
                    // ReportPropertyChanging has to come before the assignment so that the state
                    // manager can capture the original value before it is overwritten;
                    // ReportPropertyChanged after the assignment completes the pair.
                    ReportPropertyChanging("Id");
                    // For Int64, SetValidValue returns the value unchanged; it only has an effect
                    // for reference types such as the Token string.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Assigning this field directly skips both reports, so a tracking context would not notice
        /// the change.
        /// </summary>
        private global::System.Int64 _Id;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnIdChanging(global::System.Int64 value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnIdChanged();
        #endregion
        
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
                // Unlike Id, this setter reports every assignment, even of the same value, so the
                // context is told of a change each time PartnerId is set.
                OnPartnerIdChanging(value);
                ReportPropertyChanging("PartnerId");
                // PartnerId is a plain Int64 copy of the key value; this setter does not touch the
                // Partner reference further down.
                _PartnerId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PartnerId");
                OnPartnerIdChanged();
            }
        }
        /// <summary>
        /// Backing field for PartnerId; direct writes bypass the change reports.
        /// </summary>
        private global::System.Int64 _PartnerId;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnPartnerIdChanging(global::System.Int64 value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnPartnerIdChanged();
        #endregion
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ApplicationId
        {
            get
            {
                return _ApplicationId;
            }
            set
            {
                // Same sequence as PartnerId, with no equality check; ApplicationId is updated
                // independently of the Application reference.
                OnApplicationIdChanging(value);
                ReportPropertyChanging("ApplicationId");
                _ApplicationId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ApplicationId");
                OnApplicationIdChanged();
            }
        }
        /// <summary>
        /// Backing field for ApplicationId; direct writes bypass the change reports.
        /// </summary>
        private global::System.Int64 _ApplicationId;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnApplicationIdChanging(global::System.Int64 value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnApplicationIdChanged();
        #endregion
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Token
        {
            get
            {
                return _Token;
            }
            set
            {
                // The hook runs before validation, so it also receives null values that
                // SetValidValue rejects on the next line but one.
                OnTokenChanging(value);
                ReportPropertyChanging("Token");
                // With isNullable false, SetValidValue throws ConstraintException for null and
                // passes any other string, including an empty one. On null, ReportPropertyChanging
                // has already been sent, ReportPropertyChanged is not, and _Token keeps its
                // previous value.
                _Token = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Token");
                OnTokenChanged();
            }
        }
        /// <summary>
        /// Backing field for Token; it stays null on a new instance until the setter runs.
        /// </summary>
        private global::System.String _Token;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnTokenChanging(global::System.String value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnTokenChanged();
        #endregion
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                // IsActive follows the unconditional pattern, so setting it to its current value
                // still reports a change.
                OnIsActiveChanging(value);
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        private global::System.Boolean _IsActive;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnIsActiveChanging(global::System.Boolean value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnIsActiveChanged();
        #endregion
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // For DateTime, SetValidValue returns the value as given, so its Kind and
                // precision are stored exactly as passed; nothing here fills CreationDate
                // automatically.
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
                OnCreationDateChanged();
            }
        }
        private global::System.DateTime _CreationDate;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnCreationDateChanging(global::System.DateTime value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnCreationDateChanged();
        #endregion
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // UpdateDate changes only when a caller sets it; other setters in this class do
                // not refresh it.
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
                OnUpdateDateChanged();
            }
        }
        private global::System.DateTime _UpdateDate;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnUpdateDateChanging(global::System.DateTime value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnUpdateDateChanged();
        #endregion
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreationUserId
        {
            get
            {
                return _CreationUserId;
            }
            set
            {
                OnCreationUserIdChanging(value);
                ReportPropertyChanging("CreationUserId");
                // CreationUserId is a plain Int64 with no navigation property here, so no
                // relationship is checked when it changes.
                _CreationUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
                OnCreationUserIdChanged();
            }
        }
        private global::System.Int64 _CreationUserId;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnCreationUserIdChanging(global::System.Int64 value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnCreationUserIdChanged();
        #endregion
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Like CreationUserId, UpdaterUserId is stored as a bare number and is reported on
                // every assignment.
                _UpdaterUserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdaterUserId");
                OnUpdaterUserIdChanged();
            }
        }
        private global::System.Int64 _UpdaterUserId;
        #region PartialMethods

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnUpdaterUserIdChanging(global::System.Int64 value);

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        partial void OnUpdaterUserIdChanged();
        #endregion
            
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_WsToken_Partner", "Partner")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Partner Partner
        {
            // XmlIgnore and SoapIgnore keep XmlSerializer from following this reference, while
            // DataMember includes it for DataContractSerializer. IsReference=true on the class
            // lets that serializer write an object shared through several references only once.
            get
            {
                // Fetches the reference by the full relationship name and the target role Partner
                // and returns its Value. This is null when no Partner has been attached or loaded,
                // because reading does not load it.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_WsToken_Partner", "Partner").Value;
            }
            // Writing sets the reference's Value, which the relationship manager records as a
            // relationship change; assigning null removes the current Partner.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_WsToken_Partner", "Partner").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Partner> PartnerReference
        {
            get
            {
                // Returns the EntityReference itself, through which callers can Load the Partner
                // or read its EntityKey without loading the entity.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_WsToken_Partner", "Partner");
            }
            set
            {
                // A null value is ignored and leaves the current reference in place. A non-null
                // one is installed with InitializeRelatedReference, which lets a reference rebuilt
                // during data contract deserialization be attached to this entity.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_WsToken_Partner", "Partner", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_WsToken_Application", "Application")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Application Application
        {
            get
            {
                // Same lookup as Partner, using the FK_WsToken_Application relationship and the
                // Application role; the result is null until the related Application is attached
                // or loaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_WsToken_Application", "Application").Value;
            }
            // Assigning sets or, with null, clears the relationship; ApplicationId is not updated
            // by this setter.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_WsToken_Application", "Application").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Application> ApplicationReference
        {
            get
            {
                // Gives access to the underlying EntityReference for explicit loading or for
                // reading its EntityKey.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_WsToken_Application", "Application");
            }
            set
            {
                // As with PartnerReference, null is ignored and only a non-null reference is
                // initialized into the relationship manager.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_WsToken_Application", "Application", value);
                }
            }
        }
        #endregion
    }

    #endregion
    
}
