/*
 * Defines an Entity Framework ObjectContext bound to the entity container named
 * "SecurityEntities", giving typed access to sixteen entity sets, from users, roles and
 * permissions to tokens, partners, blocked IPs and attack hits. Each constructor opens the context
 * a different way and turns on lazy loading. Each set property builds its ObjectSet on first read
 * and caches it in a matching private field. The AddTo methods queue new entities for insertion by
 * set name. Nothing is written to the database until the caller runs SaveChanges on the context.
 */
namespace Melrinex.Security.EDM
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    /// <summary>
    /// One instance tracks every entity it loads or adds, so changes made through any of the sets
    /// below are saved together by a single SaveChanges call on this object.
    /// </summary>
    public class SecurityEntities : ObjectContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up the connection string called
        /// SecurityEntities in the application configuration; the second argument sets the default
        /// container, so queries may use bare set names.
        /// </summary>
        public SecurityEntities() : base("name=SecurityEntities", "SecurityEntities")
        {
            // With lazy loading on, reading a navigation property on a tracked entity runs a query
            // on first access, which only works while this context is still open.
            ContextOptions.LazyLoadingEnabled = true;
        }
        /// <summary>
        /// The string must be a full entity connection string, carrying model metadata and provider
        /// details as well as the database connection.
        /// </summary>
        public SecurityEntities(string connectionString) : base(connectionString, "SecurityEntities")
        {
            // None of the constructors chains to another, so each one sets lazy loading itself; a
            // new constructor must do the same to behave like these.
            ContextOptions.LazyLoadingEnabled = true;
        }
        /// <summary>
        /// Reuses a connection the caller already built, such as one opened with custom metadata or
        /// shared with other work.
        /// </summary>
        public SecurityEntities(EntityConnection connection) : base(connection, "SecurityEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// These caches stay null until their property is first read; after that they hold the same
        /// ObjectSet for the life of the context.
        /// </summary>
        private ObjectSet<sysdiagram> _sysdiagrams;
        private ObjectSet<Application> _Applications;
        private ObjectSet<Branch> _Branches;
        private ObjectSet<AttackHit> _AttackHits;
        private ObjectSet<BlockedIp> _BlockedIps;
        private ObjectSet<Partner> _Partners;
        private ObjectSet<WsToken> _WsTokens;
        private ObjectSet<User> _Users;
        private ObjectSet<UsersApplication> _UsersApplications;
        private ObjectSet<ObjectLog> _ObjectLogs;
        private ObjectSet<PartnerOperationSetting> _PartnerOperationSettings;
        private ObjectSet<Permission> _Permissions;
        private ObjectSet<PermissionCategory> _PermissionCategories;
        private ObjectSet<Role> _Roles;
        private ObjectSet<SubPermission> _SubPermissions;
        private ObjectSet<UserToken> _UserTokens;
    
        /// <summary>
        /// Each set property follows one pattern: the first read calls CreateObjectSet with the
        /// set's name, and later reads return the cached instance. The string must match an entity
        /// set name in the model.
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

        public ObjectSet<Branch> Branches
        {
            get
            {
                if ((_Branches == null))
                {
                    _Branches = CreateObjectSet<Branch>("Branches");
                }
                return _Branches;
            }
        }

        /// <summary>
        /// Like every other set, AttackHits is queried through the same change tracker, so loaded
        /// rows become tracked objects unless the query is set to NoTracking.
        /// </summary>
        public ObjectSet<AttackHit> AttackHits
        {
            get
            {
                if ((_AttackHits == null))
                {
                    _AttackHits = CreateObjectSet<AttackHit>("AttackHits");
                }
                return _AttackHits;
            }
        }

        public ObjectSet<BlockedIp> BlockedIps
        {
            get
            {
                if ((_BlockedIps == null))
                {
                    _BlockedIps = CreateObjectSet<BlockedIp>("BlockedIps");
                }
                return _BlockedIps;
            }
        }

        public ObjectSet<Partner> Partners
        {
            get
            {
                if ((_Partners == null))
                {
                    _Partners = CreateObjectSet<Partner>("Partners");
                }
                return _Partners;
            }
        }

        public ObjectSet<WsToken> WsTokens
        {
            get
            {
                if ((_WsTokens == null))
                {
                    _WsTokens = CreateObjectSet<WsToken>("WsTokens");
                }
                return _WsTokens;
            }
        }

        /// <summary>
        /// Entities loaded here share the context with related sets such as UsersApplications and
        /// UserTokens, so navigation between them resolves to the same tracked instances.
        /// </summary>
        public ObjectSet<User> Users
        {
            get
            {
                if ((_Users == null))
                {
                    _Users = CreateObjectSet<User>("Users");
                }
                return _Users;
            }
        }

        public ObjectSet<UsersApplication> UsersApplications
        {
            get
            {
                if ((_UsersApplications == null))
                {
                    _UsersApplications = CreateObjectSet<UsersApplication>("UsersApplications");
                }
                return _UsersApplications;
            }
        }

        public ObjectSet<ObjectLog> ObjectLogs
        {
            get
            {
                if ((_ObjectLogs == null))
                {
                    _ObjectLogs = CreateObjectSet<ObjectLog>("ObjectLogs");
                }
                return _ObjectLogs;
            }
        }

        public ObjectSet<PartnerOperationSetting> PartnerOperationSettings
        {
            get
            {
                if ((_PartnerOperationSettings == null))
                {
                    _PartnerOperationSettings = CreateObjectSet<PartnerOperationSetting>("PartnerOperationSettings");
                }
                return _PartnerOperationSettings;
            }
        }

        public ObjectSet<Permission> Permissions
        {
            get
            {
                if ((_Permissions == null))
                {
                    _Permissions = CreateObjectSet<Permission>("Permissions");
                }
                return _Permissions;
            }
        }

        public ObjectSet<PermissionCategory> PermissionCategories
        {
            get
            {
                if ((_PermissionCategories == null))
                {
                    _PermissionCategories = CreateObjectSet<PermissionCategory>("PermissionCategories");
                }
                return _PermissionCategories;
            }
        }

        public ObjectSet<Role> Roles
        {
            get
            {
                if ((_Roles == null))
                {
                    _Roles = CreateObjectSet<Role>("Roles");
                }
                return _Roles;
            }
        }

        public ObjectSet<SubPermission> SubPermissions
        {
            get
            {
                if ((_SubPermissions == null))
                {
                    _SubPermissions = CreateObjectSet<SubPermission>("SubPermissions");
                }
                return _SubPermissions;
            }
        }

        public ObjectSet<UserToken> UserTokens
        {
            get
            {
                if ((_UserTokens == null))
                {
                    _UserTokens = CreateObjectSet<UserToken>("UserTokens");
                }
                return _UserTokens;
            }
        }

        /// <summary>
        /// Each AddTo method hands the entity to AddObject under its set name, marking it Added.
        /// The row is inserted only when SaveChanges runs. Calling AddObject on the matching set
        /// property has the same effect.
        /// </summary>
        public void AddTosysdiagrams(sysdiagram sysdiagram)
        {
            base.AddObject("sysdiagrams", sysdiagram);
        }

        public void AddToApplications(Application application)
        {
            base.AddObject("Applications", application);
        }

        public void AddToBranches(Branch branch)
        {
            base.AddObject("Branches", branch);
        }

        public void AddToAttackHits(AttackHit attackHit)
        {
            base.AddObject("AttackHits", attackHit);
        }

        public void AddToBlockedIps(BlockedIp blockedIp)
        {
            base.AddObject("BlockedIps", blockedIp);
        }

        public void AddToPartners(Partner partner)
        {
            base.AddObject("Partners", partner);
        }

        public void AddToWsTokens(WsToken wsToken)
        {
            base.AddObject("WsTokens", wsToken);
        }

        public void AddToUsers(User user)
        {
            // The set name string must stay in step with the Users property above; if it is
            // renamed in only one place, the two stop pointing at the same set.
            base.AddObject("Users", user);
        }

        public void AddToUsersApplications(UsersApplication usersApplication)
        {
            base.AddObject("UsersApplications", usersApplication);
        }

        public void AddToObjectLogs(ObjectLog objectLog)
        {
            base.AddObject("ObjectLogs", objectLog);
        }

        public void AddToPartnerOperationSettings(PartnerOperationSetting partnerOperationSetting)
        {
            base.AddObject("PartnerOperationSettings", partnerOperationSetting);
        }

        public void AddToPermissions(Permission permission)
        {
            base.AddObject("Permissions", permission);
        }

        public void AddToPermissionCategories(PermissionCategory permissionCategory)
        {
            base.AddObject("PermissionCategories", permissionCategory);
        }

        public void AddToRoles(Role role)
        {
            base.AddObject("Roles", role);
        }

        public void AddToSubPermissions(SubPermission subPermission)
        {
            base.AddObject("SubPermissions", subPermission);
        }

        /// <summary>
        /// Like the other AddTo methods, this only stages the token in memory; a caller that never
        /// reaches SaveChanges leaves the database unchanged.
        /// </summary>
        public void AddToUserTokens(UserToken userToken)
        {
            base.AddObject("UserTokens", userToken);
        }
    }
}
