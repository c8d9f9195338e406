using System.Data.EntityClient;
using System.Data.Objects;

namespace Melrinex.Logging.EDM
{

    /// <summary>
    /// Object context for the "LoggingEntities" container. Each constructor passes that name as the
    /// default container, so entity set names such as "Log" resolve without a prefix.
    /// </summary>
    public class LoggingEntities : ObjectContext
    {
        #region Constructors
    
        /// <summary>
        /// Initializes a new LoggingEntities object using the connection string found in the 'LoggingEntities' section of the application configuration file.
        /// </summary>
        public LoggingEntities() : base("name=LoggingEntities", "LoggingEntities")
        {
            // Set the same way in all three constructors, so related data loads on demand
            // whichever constructor is used.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new LoggingEntities object.
        /// </summary>
        public LoggingEntities(string connectionString) : base(connectionString, "LoggingEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new LoggingEntities object.
        /// </summary>
        public LoggingEntities(EntityConnection connection) : base(connection, "LoggingEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        #endregion
    
        #region ObjectSet Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Log> Log
        {
            get
            {
                // The set is created on first access and then reused for the lifetime of this
                // context.
                if ((_Log == null))
                {
                    _Log = base.CreateObjectSet<Log>("Log");
                }
                return _Log;
            }
        }
        private ObjectSet<Log> _Log;

        #endregion

        #region AddTo Methods
    
        /// <summary>
        /// Method for adding a new object to the Log EntitySet.
        /// </summary>
        public void AddToLog(Log log)
        {
            // "Log" must match the entity set name in the model. The object becomes pending and is
            // inserted on the next SaveChanges.
            base.AddObject("Log", log);
        }

        #endregion
    }

}
