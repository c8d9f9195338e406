/*
 * Eleven Entity Framework entity classes, each tied by attribute to an entity type in the
 * CommonModel namespace and marked for both runtime and data-contract serialization. Each class
 * pairs a static Create method, which assigns exactly its non-nullable properties, with properties
 * whose setters run a changing hook, notify the change tracker, store the value through
 * StructuralObject.SetValidValue, notify again and run a changed hook. Only the key setters return
 * early when the new value equals the current one. Application, EBank, JasperHelper and sysdiagram
 * carry nothing but their key, and the assembly opens its internals to Melrinex.Tests.
 */
using System.Data.Objects.DataClasses;

[assembly: EdmSchemaAttribute()]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Melrinex.Tests")]

namespace Melrinex.Common.EDM
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="Application")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Application : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new Application object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static Application CreateApplication(global::System.Int64 id)
        {
            // CreateApplication assigns Id through its setter, so the guard there applies.
            // CreateApplication(7) compares 7 with the default 0, sees a difference and runs the
            // hooks and both tracker calls. CreateApplication(0) equals the default, so the setter
            // does nothing and the object keeps 0. Either way the object is new and attached to no
            // context, and it must be added to one before SaveChanges can store it.
            return new Application
            {
            Id = id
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
            get
            {
                // Reading returns the field as stored, and a read never marks the entity as
                // changed.
                return _Id;
            }
            set
            {
                // Only key setters compare before acting. Assigning the value already held returns
                // at once, with no hooks, no tracker calls and no PropertyChanged event. Setting
                // Id from 4 to 4 does nothing, while setting it from 4 to 5 runs the five steps
                // below.
                if (_Id != value)
                {
                    // The changing hook sees the incoming value while _Id still holds the old one.
                    // It runs before the tracker is told, so a hook that throws stops the
                    // assignment with the field and the tracked state both unchanged.
                    OnIdChanging(value);
                    // ReportPropertyChanging and ReportPropertyChanged must bracket the write in
                    // this order: the tracker is told before the field changes and again after it.
                    ReportPropertyChanging("Id");
                    // For an Int64, SetValidValue returns its argument unchanged. There is no null
                    // to reject, so any long is accepted as the key.
                    _Id = StructuralObject.SetValidValue(value);
                    // Besides recording the change, this raises PropertyChanged with "Id". That
                    // string must match the property name exactly.
                    ReportPropertyChanged("Id");
                    // The changed hook runs last, after the field and the tracker both hold the
                    // new value. If it throws, the change has already been made and nothing here
                    // undoes it.
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Starts at 0, which is the value the guard compares the first assignment against.
        /// </summary>
        private global::System.Int64 _Id;
        /// <summary>
        /// Partial methods are implicitly private and return void. If one is never given a body,
        /// its calls in the setter are removed together with the evaluation of their arguments.
        /// </summary>
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="ECountry")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ECountry : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new ECountry object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static ECountry CreateECountry(global::System.Int64 id)
        {
            // Only Id is required by the mapping. CreateECountry(1) therefore yields a country
            // whose six other properties, Country, Key, Nationality, PhoneCode, c_Pais and
            // Groupings, stay null until assigned.
            return new ECountry
            {
            Id = id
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
            get
            {
                return _Id;
            }
            set
            {
                // Because Id carries DataMember, deserializing an ECountry assigns it through this
                // setter, so the guard and hooks run then as well. A serialized Id of 0 leaves the
                // field untouched and calls no hook.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Country
        {
            get
            {
                return _Country;
            }
            // Non-key setters have no equality check. Assigning "X" when Country already holds "X"
            // still runs both hooks, both tracker notifications and the PropertyChanged event.
            set
            {
                OnCountryChanging(value);
                ReportPropertyChanging("Country");
                // The second argument is the mapping's nullability. With true, null passes
                // through; with false, SetValidValue throws a ConstraintException on null. Every
                // string property in this file passes true, in line with IsNullable=true on its
                // attribute.
                _Country = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Country");
                // The changed hook runs after the new string is stored in _Country, so it reads
                // the updated value.
                OnCountryChanged();
            }
        }
        private global::System.String _Country;
        partial void OnCountryChanging(global::System.String value);
        partial void OnCountryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Key
        {
            get
            {
                return _Key;
            }
            set
            {
                OnKeyChanging(value);
                ReportPropertyChanging("Key");
                // Despite its name, Key is an ordinary nullable string column. The entity key of
                // ECountry is Id, the only property marked EntityKeyProperty=true, so changing Key
                // never changes the entity's identity.
                _Key = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Key");
                OnKeyChanged();
            }
        }
        private global::System.String _Key;
        partial void OnKeyChanging(global::System.String value);
        partial void OnKeyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Nationality
        {
            get
            {
                return _Nationality;
            }
            set
            {
                OnNationalityChanging(value);
                ReportPropertyChanging("Nationality");
                // Nationality takes the same unguarded path; null is accepted and still reaches
                // the tracker as a change.
                _Nationality = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Nationality");
                OnNationalityChanged();
            }
        }
        private global::System.String _Nationality;
        partial void OnNationalityChanging(global::System.String value);
        partial void OnNationalityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> PhoneCode
        {
            get
            {
                return _PhoneCode;
            }
            set
            {
                OnPhoneCodeChanging(value);
                ReportPropertyChanging("PhoneCode");
                // PhoneCode is a Nullable<Int64>, and its SetValidValue overload has no
                // nullability flag because null is always valid for it. Both 52 and null are
                // stored as given.
                _PhoneCode = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PhoneCode");
                // This hook fires once per assignment, so moving PhoneCode from 52 to null calls
                // it one time, after the tracker has the null.
                OnPhoneCodeChanged();
            }
        }
        /// <summary>
        /// A new ECountry has no PhoneCode value, so HasValue is false until the first assignment.
        /// </summary>
        private global::System.Nullable<global::System.Int64> _PhoneCode;
        partial void OnPhoneCodeChanging(global::System.Nullable<global::System.Int64> value);
        partial void OnPhoneCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String c_Pais
        {
            get
            {
                return _c_Pais;
            }
            set
            {
                Onc_PaisChanging(value);
                ReportPropertyChanging("c_Pais");
                // The name c_Pais appears in the property, in the two strings given to the report
                // calls and in both hook names. The two strings must equal the property name, and
                // the property name must match the model's entity property, so a rename must
                // change all of them together.
                _c_Pais = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("c_Pais");
                Onc_PaisChanged();
            }
        }
        private global::System.String _c_Pais;
        partial void Onc_PaisChanging(global::System.String value);
        partial void Onc_PaisChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Groupings
        {
            get
            {
                return _Groupings;
            }
            set
            {
                OnGroupingsChanging(value);
                ReportPropertyChanging("Groupings");
                // Groupings is held as a single nullable string; this setter does not parse, split
                // or check its contents.
                _Groupings = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Groupings");
                OnGroupingsChanged();
            }
        }
        private global::System.String _Groupings;
        partial void OnGroupingsChanging(global::System.String value);
        partial void OnGroupingsChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="EState")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EState : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new EState object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="countryId">Initial value of the CountryId property.</param>
        public static EState CreateEState(global::System.Int64 id, global::System.Int64 countryId)
        {
            // The initializer sets Id and then CountryId, the two non-nullable properties. With
            // CreateEState(3, 52), Id moves from 0 to 3 through the guarded key setter, and
            // CountryId then runs its hooks and tracker calls unconditionally. With
            // CreateEState(0, 0), the Id setter does nothing, but CountryId still sends its
            // notifications even though it stays 0.
            return new EState
            {
            Id = id,
            CountryId = countryId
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
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CountryId
        {
            get
            {
                return _CountryId;
            }
            set
            {
                // CountryId is a plain Int64 column, not an association. Setting it neither loads
                // nor checks an ECountry, and any long, 0 included, is accepted.
                OnCountryIdChanging(value);
                ReportPropertyChanging("CountryId");
                _CountryId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CountryId");
                // This hook fires even when CountryId is reassigned the number it already holds.
                OnCountryIdChanged();
            }
        }
        /// <summary>
        /// Holds 0 until the factory or a caller sets it.
        /// </summary>
        private global::System.Int64 _CountryId;
        partial void OnCountryIdChanging(global::System.Int64 value);
        partial void OnCountryIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String State
        {
            get
            {
                return _State;
            }
            set
            {
                // State is the nullable string. StateCode below is a separate nullable Int64, and
                // each is set on its own without touching the other.
                OnStateChanging(value);
                ReportPropertyChanging("State");
                _State = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("State");
                OnStateChanged();
            }
        }
        private global::System.String _State;
        partial void OnStateChanging(global::System.String value);
        partial void OnStateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> StateCode
        {
            get
            {
                return _StateCode;
            }
            set
            {
                // Assigning null to StateCode clears it; the nullable overload of SetValidValue
                // accepts null without an exception.
                OnStateCodeChanging(value);
                ReportPropertyChanging("StateCode");
                _StateCode = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StateCode");
                OnStateCodeChanged();
            }
        }
        /// <summary>
        /// Null until assigned, which is different from a code of 0.
        /// </summary>
        private global::System.Nullable<global::System.Int64> _StateCode;
        partial void OnStateCodeChanging(global::System.Nullable<global::System.Int64> value);
        partial void OnStateCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String SatCode
        {
            get
            {
                return _SatCode;
            }
            set
            {
                // SatCode, PayrollSatCode and SAP are three independent nullable strings with
                // identical setters, and each assignment is reported under its own property name
                // only.
                OnSatCodeChanging(value);
                ReportPropertyChanging("SatCode");
                _SatCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SatCode");
                OnSatCodeChanged();
            }
        }
        private global::System.String _SatCode;
        partial void OnSatCodeChanging(global::System.String value);
        partial void OnSatCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PayrollSatCode
        {
            get
            {
                return _PayrollSatCode;
            }
            set
            {
                // The literal "PayrollSatCode" is passed to both report calls and has to stay
                // identical to the property name.
                OnPayrollSatCodeChanging(value);
                ReportPropertyChanging("PayrollSatCode");
                _PayrollSatCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PayrollSatCode");
                OnPayrollSatCodeChanged();
            }
        }
        private global::System.String _PayrollSatCode;
        partial void OnPayrollSatCodeChanging(global::System.String value);
        partial void OnPayrollSatCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String SAP
        {
            get
            {
                return _SAP;
            }
            set
            {
                // SAP stores null without error and notifies the tracker on every assignment.
                OnSAPChanging(value);
                ReportPropertyChanging("SAP");
                _SAP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SAP");
                OnSAPChanged();
            }
        }
        private global::System.String _SAP;
        partial void OnSAPChanging(global::System.String value);
        partial void OnSAPChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="EPaymentMethod")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EPaymentMethod : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new EPaymentMethod object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="ePaymentMode">Initial value of the EPaymentMode property.</param>
        public static EPaymentMethod CreateEPaymentMethod(global::System.Int64 id, global::System.Int64 ePaymentMode)
        {
            // Id and EPaymentMode are both required, so both are parameters.
            // CreateEPaymentMethod(1, 2) sets Id to 1 through the guarded setter and EPaymentMode
            // to 2, while Code and Name remain null.
            return new EPaymentMethod
            {
            Id = id,
            EPaymentMode = ePaymentMode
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
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    // A value equal to the current Id never reaches this hook, because the guard
                    // returns first.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _Code;
            }
            set
            {
                // Code and Name are nullable strings that can be set or cleared independently of
                // each other.
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                _Code = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private global::System.String _Code;
        partial void OnCodeChanging(global::System.String value);
        partial void OnCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 EPaymentMode
        {
            get
            {
                return _EPaymentMode;
            }
            set
            {
                // EPaymentMode holds a raw Int64 with no range or allowed set checked here, so 0,
                // negative numbers and any other long are stored as given. It is non-nullable, so
                // it cannot be cleared.
                OnEPaymentModeChanging(value);
                ReportPropertyChanging("EPaymentMode");
                _EPaymentMode = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EPaymentMode");
                OnEPaymentModeChanged();
            }
        }
        /// <summary>
        /// 0 on a new object; CreateEPaymentMethod always replaces it with the mode it is given.
        /// </summary>
        private global::System.Int64 _EPaymentMode;
        partial void OnEPaymentModeChanging(global::System.Int64 value);
        partial void OnEPaymentModeChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="EPostalCode")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EPostalCode : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new EPostalCode object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static EPostalCode CreateEPostalCode(global::System.Int64 id)
        {
            // Only Id is set. PostalCode, Locality, MunicipalityCode and StateCode all begin null,
            // which the mapping allows.
            return new EPostalCode
            {
            Id = id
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
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                // PostalCode is stored as a string, so its characters, leading zeros included, are
                // kept exactly as assigned.
                OnPostalCodeChanging(value);
                ReportPropertyChanging("PostalCode");
                _PostalCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PostalCode");
                OnPostalCodeChanged();
            }
        }
        private global::System.String _PostalCode;
        partial void OnPostalCodeChanging(global::System.String value);
        partial void OnPostalCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Locality
        {
            get
            {
                return _Locality;
            }
            set
            {
                // Locality is a nullable string value, not a reference to an ELocality entity;
                // assigning it loads nothing.
                OnLocalityChanging(value);
                ReportPropertyChanging("Locality");
                _Locality = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Locality");
                OnLocalityChanged();
            }
        }
        private global::System.String _Locality;
        partial void OnLocalityChanging(global::System.String value);
        partial void OnLocalityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MunicipalityCode
        {
            get
            {
                return _MunicipalityCode;
            }
            set
            {
                // MunicipalityCode is likewise only a string and is set without any lookup.
                OnMunicipalityCodeChanging(value);
                ReportPropertyChanging("MunicipalityCode");
                _MunicipalityCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MunicipalityCode");
                OnMunicipalityCodeChanged();
            }
        }
        private global::System.String _MunicipalityCode;
        partial void OnMunicipalityCodeChanging(global::System.String value);
        partial void OnMunicipalityCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String StateCode
        {
            get
            {
                return _StateCode;
            }
            set
            {
                // This StateCode is a string, while EState.StateCode is a Nullable<Int64>, so a
                // value moved between the two needs converting.
                OnStateCodeChanging(value);
                ReportPropertyChanging("StateCode");
                _StateCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StateCode");
                OnStateCodeChanged();
            }
        }
        private global::System.String _StateCode;
        partial void OnStateCodeChanging(global::System.String value);
        partial void OnStateCodeChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="EBank")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EBank : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new EBank object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static EBank CreateEBank(global::System.Int64 id)
        {
            // EBank maps nothing but its key, so CreateEBank(id) produces an object with every
            // property set.
            return new EBank
            {
            Id = id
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
            get
            {
                // Returns the stored key, which is 0 until it is first set.
                return _Id;
            }
            set
            {
                // The guard means CreateEBank(0) never calls OnIdChanging, because 0 already
                // equals the field's default.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// The only state this entity holds.
        /// </summary>
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="JasperHelper")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class JasperHelper : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new JasperHelper object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static JasperHelper CreateJasperHelper(global::System.Int64 id)
        {
            // Like EBank, this class has only its key, so the factory sets every property the
            // class has.
            return new JasperHelper
            {
            Id = id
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
            get
            {
                return _Id;
            }
            set
            {
                // An equal value leaves the setter at once; only a different Id reaches the hooks
                // and the tracker.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="sysdiagram")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class sysdiagram : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new sysdiagram object.
        /// </summary>
        /// <param name="diagram_id">Initial value of the diagram_id property.</param>
        public static sysdiagram Createsysdiagram(global::System.Int32 diagram_id)
        {
            // In the initializer, the left diagram_id is the property and the right one is the
            // parameter, so Createsysdiagram(5) stores 5. This key is an Int32, not an Int64 as in
            // the other entities.
            return new sysdiagram
            {
            diagram_id = diagram_id
            };
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 diagram_id
        {
            get
            {
                return _diagram_id;
            }
            set
            {
                // The guard compares Int32 values, so a long from another entity's key needs an
                // explicit cast before it can be assigned here.
                if (_diagram_id != value)
                {
                    Ondiagram_idChanging(value);
                    ReportPropertyChanging("diagram_id");
                    // Reports under "diagram_id", which matches the property name character for
                    // character, lower case and underscore included.
                    _diagram_id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("diagram_id");
                    Ondiagram_idChanged();
                }
            }
        }
        /// <summary>
        /// Int32 backing field, 0 by default.
        /// </summary>
        private global::System.Int32 _diagram_id;
        partial void Ondiagram_idChanging(global::System.Int32 value);
        partial void Ondiagram_idChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="ELocality")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ELocality : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new ELocality object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static ELocality CreateELocality(global::System.Int64 id)
        {
            // Only Id is required, so Code, StateCode and Description begin null.
            return new ELocality
            {
            Id = id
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
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _Code;
            }
            set
            {
                // Code runs the full notification sequence on every assignment, whether or not the
                // value is new.
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                _Code = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private global::System.String _Code;
        partial void OnCodeChanging(global::System.String value);
        partial void OnCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String StateCode
        {
            get
            {
                return _StateCode;
            }
            set
            {
                // StateCode here is a string, as in EPostalCode and EMunicipality, not the
                // Nullable<Int64> used by EState.
                OnStateCodeChanging(value);
                ReportPropertyChanging("StateCode");
                _StateCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StateCode");
                OnStateCodeChanged();
            }
        }
        private global::System.String _StateCode;
        partial void OnStateCodeChanging(global::System.String value);
        partial void OnStateCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // Description accepts null and any string; this setter checks no length.
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="ENeighborhood")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ENeighborhood : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new ENeighborhood object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static ENeighborhood CreateENeighborhood(global::System.Int64 id)
        {
            // Sets Id alone, and Code, Name and PostalCode stay null until assigned.
            return new ENeighborhood
            {
            Id = id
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
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _Code;
            }
            set
            {
                // OnCodeChanging receives the proposed code while _Code still holds the previous
                // one, so a hook can compare the two.
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                _Code = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private global::System.String _Code;
        partial void OnCodeChanging(global::System.String value);
        partial void OnCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Name is nullable here, so assigning null is stored without error.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                OnPostalCodeChanging(value);
                ReportPropertyChanging("PostalCode");
                // PostalCode is a copy of a code as a string, not a link to an EPostalCode entity.
                _PostalCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PostalCode");
                OnPostalCodeChanged();
            }
        }
        private global::System.String _PostalCode;
        partial void OnPostalCodeChanging(global::System.String value);
        partial void OnPostalCodeChanged();
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="CommonModel", Name="EMunicipality")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EMunicipality : global::System.Data.Objects.DataClasses.EntityObject
    {

        #region Factory Method
    
        /// <summary>
        /// Create a new EMunicipality object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static EMunicipality CreateEMunicipality(global::System.Int64 id)
        {
            // Only Id is set, and Code, StateCode and Description start null.
            return new EMunicipality
            {
            Id = id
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
            get
            {
                return _Id;
            }
            set
            {
                // Moving Id from 10 to 10 returns at once, while moving it from 10 to 11 runs the
                // hooks and both tracker calls.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _Code;
            }
            set
            {
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                // Null is accepted for Code, matching IsNullable=true on its attribute.
                _Code = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private global::System.String _Code;
        partial void OnCodeChanging(global::System.String value);
        partial void OnCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String StateCode
        {
            get
            {
                return _StateCode;
            }
            set
            {
                OnStateCodeChanging(value);
                ReportPropertyChanging("StateCode");
                // StateCode is stored as a string and is set independently of any state entity.
                _StateCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StateCode");
                OnStateCodeChanged();
            }
        }
        private global::System.String _StateCode;
        partial void OnStateCodeChanging(global::System.String value);
        partial void OnStateCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // Like the other non-key strings, Description notifies the tracker even when the
                // assigned value equals the current one.
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
        #endregion

    }
    
    #endregion
}
