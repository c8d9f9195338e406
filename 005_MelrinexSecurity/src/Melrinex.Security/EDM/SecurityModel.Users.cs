/*
 * Defines three Entity Framework entity classes for the conceptual namespace
 * Melrinex.SecurityModel: User, UsersApplication and UserToken. Each scalar property keeps its
 * value in a private field. Each setter runs ReportPropertyChanging, then
 * StructuralObject.SetValidValue, then ReportPropertyChanged, so a tracking ObjectContext sees the
 * old value before the change and the new value after it. Navigation properties hold no fields of
 * their own and hand every read and write to the entity's RelationshipManager. User.UserTokens and
 * UserToken.User name the same association, FK_UserToken_User, from its two ends, so a change made
 * through one is visible through the other.
 */
namespace Melrinex.Security.EDM
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="User")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class User : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new User object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="userName">Initial value of the UserName property.</param>
        /// <param name="password">Initial value of the Password property.</param>
        /// <param name="firstName">Initial value of the FirstName property.</param>
        /// <param name="lastName">Initial value of the LastName property.</param>
        /// <param name="isSystemUser">Initial value of the IsSystemUser property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        /// <param name="creationDate">Initial value of the CreationDate property.</param>
        /// <param name="udateDate">Initial value of the UdateDate property.</param>
        /// <param name="creationUserId">Initial value of the CreationUserId property.</param>
        /// <param name="udaterUserId">Initial value of the UdaterUserId property.</param>
        /// <param name="email">Initial value of the Email property.</param>
        /// <param name="isPublic">Initial value of the IsPublic property.</param>
        public static User CreateUser(long id, string userName, string password, string firstName, string lastName, bool isSystemUser, bool isActive, global::System.DateTime creationDate, global::System.DateTime udateDate, long creationUserId, long udaterUserId, string email, bool isPublic)
        {
            // CreateUser builds a detached User and assigns every property the model marks
            // non-nullable. The nullable ones, such as LastAccessDate, ConfirmationCode and
            // FailedPasswordAttempts, stay null. Each assignment goes through the property setter,
            // so a null userName, password, firstName, lastName or email makes that setter throw.
            // The half-built object is then dropped, because nothing else holds it yet.
            User user = new User();
            // A new User starts with _Id at 0. Passing id 0 therefore skips the Id setter's
            // notifications because of its equality guard, while id 5 goes through them.
            user.Id = id;
            user.UserName = userName;
            // The setter only checks for null, so the password string is stored exactly as the
            // caller passes it.
            user.Password = password;
            user.FirstName = firstName;
            user.LastName = lastName;
            user.IsSystemUser = isSystemUser;
            user.IsActive = isActive;
            // CreationDate and UdateDate are taken from the caller as given. Nothing here fills
            // them in or checks that one comes before the other.
            user.CreationDate = creationDate;
            user.UdateDate = udateDate;
            user.CreationUserId = creationUserId;
            user.UdaterUserId = udaterUserId;
            // Email is assigned after the name fields. A null email therefore throws only after
            // the earlier setters have already run on the discarded object.
            user.Email = email;
            user.IsPublic = isPublic;
            // The returned entity belongs to no context. It is tracked only after the caller adds
            // or attaches it, and until then the setters' change reports update no state entry.
            return user;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            // Returns the backing field directly. Reading the key never reports a change or
            // touches the relationship manager.
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the value Id already holds returns at once, with no notification. This
                // matters because the tracker rejects a reported change to the key of an attached
                // entity that is not in the Added state, even when the value is equal.
                if (_Id != value)
                {
                    // This call must come before the field write so the tracker can record the
                    // original key. For a tracked entity whose key may not change, it throws and
                    // _Id keeps its old value.
                    ReportPropertyChanging("Id");
                    // For a long, SetValidValue has no check to make and returns the value
                    // unchanged. The call only keeps this setter in step with the others.
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    // Signals that the write is complete, so the state entry and any
                    // PropertyChanged subscribers observe the new key.
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key. It defaults to 0 until the factory or a caller assigns
        /// it.
        /// </summary>
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName
        {
            get
            {
                // Returns the stored name without trimming or normalising it.
                return _UserName;
            }
            set
            {
                // Unlike Id, this setter has no equality check. Every assignment, even of the
                // current value, raises both the changing and the changed notifications.
                ReportPropertyChanging("UserName");
                // Passing false makes SetValidValue throw a ConstraintException for null. The
                // changing notification has already been raised by then, but the field keeps its
                // old value and ReportPropertyChanged never runs.
                _UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("UserName");
            }
        }
        /// <summary>
        /// Holds the user name. It is null only on an instance built with new User() whose UserName
        /// has not yet been assigned.
        /// </summary>
        private string _UserName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                // The string passed here must match the property's model name exactly, because the
                // tracker identifies the changed member by this name.
                ReportPropertyChanging("Password");
                // Empty strings pass this check. Only null is rejected, so the stored value can be
                // anything from an empty string up.
                _Password = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Password");
            }
        }
        /// <summary>
        /// Backing field for Password. Nothing in this class reads it other than the getter.
        /// </summary>
        private string _Password;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                // FirstName follows the same changing, validate, changed order as every other
                // non-key scalar in this class.
                ReportPropertyChanging("FirstName");
                // Null is rejected, as for UserName and LastName.
                _FirstName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FirstName");
            }
        }
        private string _FirstName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                // Reports the change under the name "LastName". SecondLastName further down is
                // reported separately under its own name.
                ReportPropertyChanging("LastName");
                // LastName is required (false here), while SecondLastName below accepts null
                // (true). A user with one surname sets only LastName.
                _LastName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LastName");
            }
        }
        private string _LastName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemUser
        {
            get
            {
                // Returns false for a User built directly with new User() until the flag is
                // assigned. CreateUser always sets it from its isSystemUser argument.
                return _IsSystemUser;
            }
            set
            {
                ReportPropertyChanging("IsSystemUser");
                // For a bool, SetValidValue returns the value as passed. There is nothing to
                // reject, so this setter cannot fail after ReportPropertyChanging.
                _IsSystemUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsSystemUser");
            }
        }
        private bool _IsSystemUser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                // IsActive is a plain bool, so it always holds true or false, unlike the
                // three-state nullable flags declared further down.
                _IsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private bool _IsActive;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                // A User that never had CreationDate assigned returns DateTime.MinValue here,
                // since that is the default of the backing field.
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                // No range or kind check is made on the DateTime. Local, UTC and unspecified
                // values are all stored as given.
                _CreationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UdateDate
        {
            get
            {
                return _UdateDate;
            }
            set
            {
                // The reported name "UdateDate" is spelled exactly like the property. Renaming one
                // without the other would break change reporting for this member.
                ReportPropertyChanging("UdateDate");
                // Same validation as CreationDate: any DateTime value is accepted.
                _UdateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UdateDate");
            }
        }
        private global::System.DateTime _UdateDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long CreationUserId
        {
            get
            {
                // Holds a plain number. Nothing in this class links CreationUserId to a User
                // entity or checks that such a user exists.
                return _CreationUserId;
            }
            set
            {
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
            }
        }
        private long _CreationUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UdaterUserId
        {
            get
            {
                return _UdaterUserId;
            }
            set
            {
                // UdaterUserId is reported under its own spelling, which differs from
                // UpdaterUserId in the other two classes. Code handling several of these entities
                // must use each class's own name.
                ReportPropertyChanging("UdaterUserId");
                _UdaterUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UdaterUserId");
            }
        }
        private long _UdaterUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastAccessDate
        {
            get
            {
                // A null result means no value was stored. CreateUser never sets this property, so
                // a freshly created user returns null.
                return _LastAccessDate;
            }
            set
            {
                ReportPropertyChanging("LastAccessDate");
                // The nullable overload of SetValidValue lets null through, so clearing the date
                // is a valid assignment.
                _LastAccessDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastAccessDate");
            }
        }
        /// <summary>
        /// Nullable backing field. Its default is null rather than DateTime.MinValue.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _LastAccessDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Email
        {
            get
            {
                // Returns the stored address as given. No format check is made in this class.
                return _Email;
            }
            set
            {
                ReportPropertyChanging("Email");
                // Null throws, so the model requires every User to carry an Email value, though an
                // empty string is accepted.
                _Email = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Email");
            }
        }
        private string _Email;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPublic
        {
            get
            {
                // Plain bool, defaulting to false until the factory or a caller sets it.
                return _IsPublic;
            }
            set
            {
                ReportPropertyChanging("IsPublic");
                _IsPublic = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsPublic");
            }
        }
        private bool _IsPublic;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> IsPasswordGenerationRequired
        {
            get
            {
                // This flag has three states: null, true and false. In C#, a test such as
                // user.IsPasswordGenerationRequired == true treats null like false, while reading
                // .Value on null throws.
                return _IsPasswordGenerationRequired;
            }
            set
            {
                ReportPropertyChanging("IsPasswordGenerationRequired");
                // Null is passed through unchanged, so a caller can return the flag to "not set".
                _IsPasswordGenerationRequired = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsPasswordGenerationRequired");
            }
        }
        private global::System.Nullable<bool> _IsPasswordGenerationRequired;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> ResetPasswordReason
        {
            get
            {
                // Any long is accepted here, including 0 and negative numbers. No list of allowed
                // codes is checked in this class.
                return _ResetPasswordReason;
            }
            set
            {
                ReportPropertyChanging("ResetPasswordReason");
                _ResetPasswordReason = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ResetPasswordReason");
            }
        }
        private global::System.Nullable<long> _ResetPasswordReason;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> FailedPasswordAttempts
        {
            get
            {
                // Holds whatever count was last assigned. The setter does not increment or cap it.
                return _FailedPasswordAttempts;
            }
            set
            {
                ReportPropertyChanging("FailedPasswordAttempts");
                // Because this is a nullable long, C# lifted arithmetic applies.
                // user.FailedPasswordAttempts++ leaves null as null, but turns 2 into 3, so a
                // caller must start from 0 to begin counting.
                _FailedPasswordAttempts = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FailedPasswordAttempts");
            }
        }
        private global::System.Nullable<long> _FailedPasswordAttempts;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> BlockedByBillingServices
        {
            get
            {
                // Null is returned for any user created by CreateUser until a value is assigned,
                // since the factory does not set this property.
                return _BlockedByBillingServices;
            }
            set
            {
                ReportPropertyChanging("BlockedByBillingServices");
                // No equality guard here. Assigning the same value again still raises both
                // notifications.
                _BlockedByBillingServices = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BlockedByBillingServices");
            }
        }
        private global::System.Nullable<bool> _BlockedByBillingServices;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> IsEmailConfirmationRequired
        {
            get
            {
                // Another three-state flag. Callers must decide for themselves whether null counts
                // as required or not.
                return _IsEmailConfirmationRequired;
            }
            set
            {
                ReportPropertyChanging("IsEmailConfirmationRequired");
                _IsEmailConfirmationRequired = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsEmailConfirmationRequired");
            }
        }
        private global::System.Nullable<bool> _IsEmailConfirmationRequired;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfirmationCode
        {
            // ConfirmationCode may be null, unlike Token on UserToken, which must be non-null.
            get
            {
                return _ConfirmationCode;
            }
            set
            {
                ReportPropertyChanging("ConfirmationCode");
                // Passing true allows null, so clearing the code is a valid assignment and does
                // not throw.
                _ConfirmationCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ConfirmationCode");
            }
        }
        private string _ConfirmationCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> SkipEmailConfirmation
        {
            get
            {
                // Stored as a nullable long rather than a bool, so any number, or null, is
                // accepted.
                return _SkipEmailConfirmation;
            }
            set
            {
                ReportPropertyChanging("SkipEmailConfirmation");
                // The setter places no limit on the value. Whatever long the caller assigns is
                // reported and stored.
                _SkipEmailConfirmation = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SkipEmailConfirmation");
            }
        }
        private global::System.Nullable<long> _SkipEmailConfirmation;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> SkipedOnCurrentSession
        {
            get
            {
                // Nullable bool, null until assigned. The property name is reported exactly as
                // spelled.
                return _SkipedOnCurrentSession;
            }
            set
            {
                ReportPropertyChanging("SkipedOnCurrentSession");
                // The name string "SkipedOnCurrentSession" must stay identical to the property
                // name for change reporting to find the member.
                _SkipedOnCurrentSession = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SkipedOnCurrentSession");
            }
        }
        private global::System.Nullable<bool> _SkipedOnCurrentSession;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SecondLastName
        {
            get
            {
                // Returns null for users that have no second surname stored.
                return _SecondLastName;
            }
            set
            {
                ReportPropertyChanging("SecondLastName");
                // True here lets SecondLastName be null, so CreateUser can omit it.
                _SecondLastName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SecondLastName");
            }
        }
        private string _SecondLastName;

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Branch_User", "Branch")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::Melrinex.Security.EDM.Branch> Branches
        {
            get
            {
                // Asks the relationship manager for the Branch end of the Branch_User association.
                // Adding or removing a Branch in the returned EntityCollection changes that
                // association for this user, and the collection holds only branches that have been
                // loaded or added.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Melrinex.Security.EDM.Branch>("Melrinex.SecurityModel.Branch_User", "Branch");
            }
            set
            {
                // A null assignment, such as one a serializer might make, is ignored, so the user
                // keeps the collection the relationship manager already holds. A non-null
                // collection is handed over through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Melrinex.Security.EDM.Branch>("Melrinex.SecurityModel.Branch_User", "Branch", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "Partner_User", "Partner")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::Melrinex.Security.EDM.Partner> Partners
        {
            get
            {
                // Same pattern as Branches, on the Partner end of Partner_User. XmlIgnore and
                // SoapIgnore keep this collection out of XML and SOAP serialization, while
                // DataMember keeps it in data-contract serialization.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.Partner_User", "Partner");
            }
            set
            {
                // Null is skipped for the same reason as in Branches.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.Partner_User", "Partner", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "User_Role", "Role")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::Melrinex.Security.EDM.Role> Roles
        {
            get
            {
                // Returns the Role end of User_Role. Roles are stored only as this association and
                // are not copied into any field of User.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.User_Role", "Role");
            }
            set
            {
                // Only a non-null collection is passed to the relationship manager; null leaves
                // the current roles unchanged.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Melrinex.Security.EDM.Role>("Melrinex.SecurityModel.User_Role", "Role", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_UserToken_User", "UserToken")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::Melrinex.Security.EDM.UserToken> UserTokens
        {
            get
            {
                // This is the same association that UserToken.User reads from the other end.
                // Adding a token here sets that token's User, and setting a token's User adds it
                // here, through the relationship manager's fix-up.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Melrinex.Security.EDM.UserToken>("Melrinex.SecurityModel.FK_UserToken_User", "UserToken");
            }
            set
            {
                // A null assignment is ignored, so existing tokens are not detached by it.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Melrinex.Security.EDM.UserToken>("Melrinex.SecurityModel.FK_UserToken_User", "UserToken", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="UsersApplication")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class UsersApplication : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new UsersApplication object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="partnerId">Initial value of the PartnerId property.</param>
        /// <param name="numberOfUsers">Initial value of the NumberOfUsers property.</param>
        /// <param name="applicationId">Initial value of the ApplicationId property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        /// <param name="creationDate">Initial value of the CreationDate property.</param>
        /// <param name="updateDate">Initial value of the UpdateDate property.</param>
        /// <param name="creationUserId">Initial value of the CreationUserId property.</param>
        /// <param name="updaterUserId">Initial value of the UpdaterUserId property.</param>
        public static UsersApplication CreateUsersApplication(long id, long partnerId, long numberOfUsers, long applicationId, bool isActive, global::System.DateTime creationDate, global::System.DateTime updateDate, long creationUserId, long updaterUserId)
        {
            // CreateUsersApplication fills the nine non-nullable scalars and leaves the
            // Application and Partner references unset. PartnerId and ApplicationId then hold the
            // given numbers, while the navigation properties return null until related entities
            // are attached or loaded.
            UsersApplication usersApplication = new UsersApplication();
            usersApplication.Id = id;
            usersApplication.PartnerId = partnerId;
            // NumberOfUsers is stored as given. Zero, negative and very large longs are all
            // accepted, because this class makes no range check.
            usersApplication.NumberOfUsers = numberOfUsers;
            usersApplication.ApplicationId = applicationId;
            usersApplication.IsActive = isActive;
            usersApplication.CreationDate = creationDate;
            // This class uses the names UpdateDate and UpdaterUserId, while User uses UdateDate
            // and UdaterUserId for its matching values.
            usersApplication.UpdateDate = updateDate;
            usersApplication.CreationUserId = creationUserId;
            usersApplication.UpdaterUserId = updaterUserId;
            // The new object is detached, like the one CreateUser returns, so no context knows
            // about it yet.
            return usersApplication;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Same key guard as User.Id: re-assigning the current value raises no
                // notification. A real change on a tracked entity that is not in the Added state
                // is rejected by ReportPropertyChanging.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    // SetValidValue returns the long unchanged.
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing field for the key, 0 by default.
        /// </summary>
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PartnerId
        {
            get
            {
                return _PartnerId;
            }
            set
            {
                ReportPropertyChanging("PartnerId");
                // PartnerId is a plain scalar. Setting it here does not assign the Partner
                // navigation property below.
                _PartnerId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PartnerId");
            }
        }
        private long _PartnerId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long NumberOfUsers
        {
            get
            {
                return _NumberOfUsers;
            }
            set
            {
                ReportPropertyChanging("NumberOfUsers");
                // Any long count is stored. Nothing here compares it with how many users actually
                // exist.
                _NumberOfUsers = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NumberOfUsers");
            }
        }
        private long _NumberOfUsers;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ApplicationId
        {
            get
            {
                return _ApplicationId;
            }
            set
            {
                ReportPropertyChanging("ApplicationId");
                // ApplicationId is updated on its own, apart from the Application reference,
                // within the code shown.
                _ApplicationId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ApplicationId");
            }
        }
        private long _ApplicationId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                // Plain bool with no validation, so the set cannot fail once
                // ReportPropertyChanging has run.
                _IsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private bool _IsActive;
    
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
                ReportPropertyChanging("CreationDate");
                // Any DateTime is stored, including DateTime.MinValue.
                _CreationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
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
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long CreationUserId
        {
            get
            {
                return _CreationUserId;
            }
            set
            {
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
            }
        }
        private long _CreationUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UpdaterUserId
        {
            get
            {
                return _UpdaterUserId;
            }
            set
            {
                ReportPropertyChanging("UpdaterUserId");
                // Reported as "UpdaterUserId", matching this class's property name.
                _UpdaterUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdaterUserId");
            }
        }
        private long _UpdaterUserId;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_UsersApplication_Application", "Application")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Melrinex.Security.EDM.Application Application
        {
            get
            {
                // Reads Value from the EntityReference for the Application end of
                // FK_UsersApplication_Application. It returns null when no related Application is
                // loaded or attached.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_UsersApplication_Application", "Application").Value;
            }
            // The setter has no null check. Assigning null clears this entity's link to its
            // Application in the relationship manager.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_UsersApplication_Application", "Application").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Melrinex.Security.EDM.Application> ApplicationReference
        {
            get
            {
                // Returns the EntityReference itself rather than the entity. This gives callers
                // Load, IsLoaded and EntityKey for the Application end, and Browsable(false) hides
                // it from designer property grids.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_UsersApplication_Application", "Application");
            }
            set
            {
                // Only a non-null reference is handed to InitializeRelatedReference. Null leaves
                // the existing reference in place.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Melrinex.Security.EDM.Application>("Melrinex.SecurityModel.FK_UsersApplication_Application", "Application", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_UsersApplication_Partner", "Partner")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Melrinex.Security.EDM.Partner Partner
        {
            get
            {
                // Same pattern as Application, on the Partner end of FK_UsersApplication_Partner.
                // It returns null until a Partner is loaded or attached.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_UsersApplication_Partner", "Partner").Value;
            }
            // Assigning a Partner goes through the reference's Value, so the relationship manager
            // records the new link and drops any previous one.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_UsersApplication_Partner", "Partner").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Melrinex.Security.EDM.Partner> PartnerReference
        {
            get
            {
                // Returns the EntityReference for the Partner end, for callers that need to load
                // it or inspect its key without touching Value.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_UsersApplication_Partner", "Partner");
            }
            set
            {
                // A null reference is ignored rather than passed on.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Melrinex.Security.EDM.Partner>("Melrinex.SecurityModel.FK_UsersApplication_Partner", "Partner", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Melrinex.SecurityModel", Name="UserToken")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class UserToken : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new UserToken object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="userId">Initial value of the UserId property.</param>
        /// <param name="dueDate">Initial value of the DueDate property.</param>
        /// <param name="token">Initial value of the Token property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        /// <param name="creationDate">Initial value of the CreationDate property.</param>
        /// <param name="updateDate">Initial value of the UpdateDate property.</param>
        /// <param name="creationUserId">Initial value of the CreationUserId property.</param>
        /// <param name="updaterUserId">Initial value of the UpdaterUserId property.</param>
        public static UserToken CreateUserToken(long id, long userId, global::System.DateTime dueDate, string token, bool isActive, global::System.DateTime creationDate, global::System.DateTime updateDate, long creationUserId, long updaterUserId)
        {
            // CreateUserToken assigns all nine non-nullable scalars but not the User navigation
            // property. A token created this way has a UserId number but no linked User entity
            // until one is set or loaded.
            UserToken userToken = new UserToken();
            userToken.Id = id;
            userToken.UserId = userId;
            // dueDate is stored as given. Nothing here compares it with creationDate or the
            // current time.
            userToken.DueDate = dueDate;
            // A null token makes the Token setter throw, and the partly filled object is
            // discarded.
            userToken.Token = token;
            userToken.IsActive = isActive;
            userToken.CreationDate = creationDate;
            userToken.UpdateDate = updateDate;
            userToken.CreationUserId = creationUserId;
            userToken.UpdaterUserId = updaterUserId;
            // Returns a detached UserToken that must be added to a context to be saved.
            return userToken;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Key guard as in the other classes: an equal value causes no notification, and a
                // changed value on a tracked entity can be rejected by the tracker.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                ReportPropertyChanging("UserId");
                // UserId is stored as a plain number. Setting it here does not assign the User
                // navigation property of the token.
                _UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }
        private long _UserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime DueDate
        {
            get
            {
                // DueDate is a required DateTime. A token built with new UserToken() that never
                // had it set returns DateTime.MinValue.
                return _DueDate;
            }
            set
            {
                ReportPropertyChanging("DueDate");
                // No check is made against CreationDate or UpdateDate, so a due date earlier than
                // creation is stored as given.
                _DueDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DueDate");
            }
        }
        private global::System.DateTime _DueDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Token
        {
            get
            {
                // Returns the token string as stored, with no transformation.
                return _Token;
            }
            set
            {
                ReportPropertyChanging("Token");
                // False makes null throw a ConstraintException, so every stored token has a
                // non-null value, though an empty string passes.
                _Token = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Token");
            }
        }
        private string _Token;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                // IsActive is a plain bool. Nothing in this class changes it when DueDate passes.
                _IsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private bool _IsActive;
    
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
                ReportPropertyChanging("CreationDate");
                // CreationDate accepts any DateTime, like every other non-null date in this file.
                _CreationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.DateTime _CreationDate;
    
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
                ReportPropertyChanging("UpdateDate");
                // Only this setter changes UpdateDate. Other property setters do not touch it.
                _UpdateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
            }
        }
        private global::System.DateTime _UpdateDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long CreationUserId
        {
            get
            {
                return _CreationUserId;
            }
            set
            {
                ReportPropertyChanging("CreationUserId");
                _CreationUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationUserId");
            }
        }
        private long _CreationUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UpdaterUserId
        {
            get
            {
                return _UpdaterUserId;
            }
            set
            {
                ReportPropertyChanging("UpdaterUserId");
                // Reported under "UpdaterUserId", the same spelling as in UsersApplication.
                _UpdaterUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdaterUserId");
            }
        }
        private long _UpdaterUserId;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Melrinex.SecurityModel", "FK_UserToken_User", "User")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Melrinex.Security.EDM.User User
        {
            get
            {
                // Reads the User end of FK_UserToken_User, the same association string used by
                // User.UserTokens. The role name "User" selects the end being navigated to, and
                // the result is null when no user is loaded or attached.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.User>("Melrinex.SecurityModel.FK_UserToken_User", "User").Value;
            }
            // Assigning a User moves the token: the relationship manager removes it from the
            // previous user's UserTokens and adds it to the new user's. Assigning null clears the
            // link.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.User>("Melrinex.SecurityModel.FK_UserToken_User", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Melrinex.Security.EDM.User> UserReference
        {
            get
            {
                // Returns the EntityReference for the User end, so callers can load the owning
                // user or read its key without going through Value.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Melrinex.Security.EDM.User>("Melrinex.SecurityModel.FK_UserToken_User", "User");
            }
            set
            {
                // Null is ignored, so only a real EntityReference replaces the one the
                // relationship manager already holds.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Melrinex.Security.EDM.User>("Melrinex.SecurityModel.FK_UserToken_User", "User", value);
                }
            }
        }

        #endregion
    }
}
