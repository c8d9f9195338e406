namespace Melrinex.Common.EDM
{
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class CommonEntities : ObjectContext
    {
        #region Constructors
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public CommonEntities() : 
                base("name=CommonEntities", "CommonEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public CommonEntities(string connectionString) : 
                base(connectionString, "CommonEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public CommonEntities(EntityConnection connection) : base(connection, "CommonEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
        #endregion
        #region ObjectSet Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Application> Applications
        {
            get
            {
                if ((_Applications == null))
                {
                    _Applications = CreateObjectSet<Application>("Applications");
                }
                return _Applications;
            }
        }
        private ObjectSet<Application> _Applications;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ECountry> ECountries
        {
            get
            {
                if ((_ECountries == null))
                {
                    _ECountries = CreateObjectSet<ECountry>("ECountries");
                }
                return _ECountries;
            }
        }
        private ObjectSet<ECountry> _ECountries;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<EState> EStates
        {
            get
            {
                if ((_EStates == null))
                {
                    _EStates = CreateObjectSet<EState>("EStates");
                }
                return _EStates;
            }
        }
        private ObjectSet<EState> _EStates;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<EPaymentMethod> EPaymentMethods
        {
            get
            {
                if ((_EPaymentMethods == null))
                {
                    _EPaymentMethods = CreateObjectSet<EPaymentMethod>("EPaymentMethods");
                }
                return _EPaymentMethods;
            }
        }
        private ObjectSet<EPaymentMethod> _EPaymentMethods;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<EPostalCode> EPostalCodes
        {
            get
            {
                if ((_EPostalCodes == null))
                {
                    _EPostalCodes = CreateObjectSet<EPostalCode>("EPostalCodes");
                }
                return _EPostalCodes;
            }
        }
        private ObjectSet<EPostalCode> _EPostalCodes;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<EBank> EBanks
        {
            get
            {
                if ((_EBanks == null))
                {
                    _EBanks = CreateObjectSet<EBank>("EBanks");
                }
                return _EBanks;
            }
        }
        private ObjectSet<EBank> _EBanks;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<JasperHelper> JasperHelpers
        {
            get
            {
                if ((_JasperHelpers == null))
                {
                    _JasperHelpers = CreateObjectSet<JasperHelper>("JasperHelpers");
                }
                return _JasperHelpers;
            }
        }
        private ObjectSet<JasperHelper> _JasperHelpers;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<sysdiagram> sysdiagrams
        {
            get
            {
                if ((_sysdiagrams == null))
                {
                    _sysdiagrams = CreateObjectSet<sysdiagram>("sysdiagrams");
                }
                return _sysdiagrams;
            }
        }
        private ObjectSet<sysdiagram> _sysdiagrams;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ELocality> ELocalities
        {
            get
            {
                if ((_ELocalities == null))
                {
                    _ELocalities = CreateObjectSet<ELocality>("ELocalities");
                }
                return _ELocalities;
            }
        }
        private ObjectSet<ELocality> _ELocalities;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ENeighborhood> ENeighborhoods
        {
            get
            {
                if ((_ENeighborhoods == null))
                {
                    _ENeighborhoods = CreateObjectSet<ENeighborhood>("ENeighborhoods");
                }
                return _ENeighborhoods;
            }
        }
        private ObjectSet<ENeighborhood> _ENeighborhoods;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<EMunicipality> EMunicipalities
        {
            get
            {
                if ((_EMunicipalities == null))
                {
                    _EMunicipalities = CreateObjectSet<EMunicipality>("EMunicipalities");
                }
                return _EMunicipalities;
            }
        }
        private ObjectSet<EMunicipality> _EMunicipalities;
        #endregion
        #region AddTo Methods
        /// <summary>
        /// Deprecated Method for adding a new object to the Applications EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToApplications(Application application)
        {
            base.AddObject("Applications", application);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the ECountries EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToECountries(ECountry eCountry)
        {
            base.AddObject("ECountries", eCountry);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the EStates EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEStates(EState eState)
        {
            base.AddObject("EStates", eState);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the EPaymentMethods EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEPaymentMethods(EPaymentMethod ePaymentMethod)
        {
            base.AddObject("EPaymentMethods", ePaymentMethod);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the EPostalCodes EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEPostalCodes(EPostalCode ePostalCode)
        {
            base.AddObject("EPostalCodes", ePostalCode);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the EBanks EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEBanks(EBank eBank)
        {
            base.AddObject("EBanks", eBank);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the JasperHelpers EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToJasperHelpers(JasperHelper jasperHelper)
        {
            base.AddObject("JasperHelpers", jasperHelper);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the sysdiagrams EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTosysdiagrams(sysdiagram sysdiagram)
        {
            base.AddObject("sysdiagrams", sysdiagram);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the ELocalities EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToELocalities(ELocality eLocality)
        {
            base.AddObject("ELocalities", eLocality);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the ENeighborhoods EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToENeighborhoods(ENeighborhood eNeighborhood)
        {
            base.AddObject("ENeighborhoods", eNeighborhood);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the EMunicipalities EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEMunicipalities(EMunicipality eMunicipality)
        {
            base.AddObject("EMunicipalities", eMunicipality);
        }
        #endregion
    }
}
