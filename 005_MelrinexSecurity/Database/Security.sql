-- Tables of the SecurityEntities model (SQLite).
-- Shared with the CommonEntities model (Common.sql): same column list.
CREATE TABLE IF NOT EXISTS [Application] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [Description] nvarchar NOT NULL,
    [IsActive] integer NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdateUserId] integer NOT NULL,
    [MainPartnerId] integer NULL,
    [MaxHits] integer NULL,
    [EmailHits] integer NULL
);
CREATE TABLE IF NOT EXISTS [Partner] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL
);
CREATE TABLE IF NOT EXISTS [Branch] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [PartnerId] integer NOT NULL,
    FOREIGN KEY ([PartnerId]) REFERENCES [Partner] ([Id])
);
CREATE TABLE IF NOT EXISTS [User] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UserName] nvarchar NOT NULL,
    [Password] nvarchar NOT NULL,
    [FirstName] nvarchar NOT NULL,
    [LastName] nvarchar NOT NULL,
    [IsSystemUser] bit NOT NULL,
    [IsActive] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UdaterUserId] integer NOT NULL,
    [LastAccessDate] datetime NULL,
    [Email] nvarchar NOT NULL,
    [IsPublic] bit NOT NULL,
    [IsPasswordGenerationRequired] bit NULL,
    [ResetPasswordReason] integer NULL,
    [FailedPasswordAttempts] integer NULL,
    [BlockedByBillingServices] bit NULL,
    [IsEmailConfirmationRequired] bit NULL,
    [ConfirmationCode] nvarchar NULL,
    [SkipEmailConfirmation] integer NULL,
    [SkipedOnCurrentSession] bit NULL,
    [SecondLastName] nvarchar NULL
);
CREATE TABLE IF NOT EXISTS [Role] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [Description] nvarchar NOT NULL,
    [PartnerId] integer NOT NULL,
    [IsSystemRole] bit NOT NULL,
    [IsActive] bit NOT NULL,
    [ApplicationId] integer NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL,
    [CodeName] nvarchar NOT NULL,
    [BranchId] integer NULL,
    [RoleLevel] integer NULL,
    [EnName] nvarchar NULL,
    [FrName] nvarchar NULL,
    [PtName] nvarchar NULL,
    FOREIGN KEY ([ApplicationId]) REFERENCES [Application] ([Id]),
    FOREIGN KEY ([PartnerId]) REFERENCES [Partner] ([Id])
);
CREATE TABLE IF NOT EXISTS [UsersApplication] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [PartnerId] integer NOT NULL,
    [NumberOfUsers] integer NOT NULL,
    [ApplicationId] integer NOT NULL,
    [IsActive] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL,
    FOREIGN KEY ([ApplicationId]) REFERENCES [Application] ([Id]),
    FOREIGN KEY ([PartnerId]) REFERENCES [Partner] ([Id])
);
CREATE TABLE IF NOT EXISTS [UserToken] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UserId] integer NOT NULL,
    [DueDate] datetime NOT NULL,
    [Token] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL,
    FOREIGN KEY ([UserId]) REFERENCES [User] ([Id])
);
CREATE TABLE IF NOT EXISTS [WsToken] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [PartnerId] integer NOT NULL,
    [ApplicationId] integer NOT NULL,
    [Token] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL,
    FOREIGN KEY ([PartnerId]) REFERENCES [Partner] ([Id]),
    FOREIGN KEY ([ApplicationId]) REFERENCES [Application] ([Id])
);
CREATE TABLE IF NOT EXISTS [PermissionCategory] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [CodeName] nvarchar NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL,
    [ApplicationId] integer NOT NULL,
    [DefaultCategory] bit NULL,
    [EnName] nvarchar NULL,
    [FrName] nvarchar NULL,
    [PtName] nvarchar NULL,
    FOREIGN KEY ([ApplicationId]) REFERENCES [Application] ([Id])
);
CREATE TABLE IF NOT EXISTS [Permission] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [Description] nvarchar NOT NULL,
    [CodeName] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [IsSystemPermision] bit NOT NULL,
    [ApplicationId] integer NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL,
    [EnName] nvarchar NULL,
    [FrName] nvarchar NULL,
    [PtName] nvarchar NULL
);
CREATE TABLE IF NOT EXISTS [SubPermission] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [Description] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [IsSystemPermission] bit NOT NULL,
    [IsVisible] bit NOT NULL,
    [CodeName] nvarchar NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdaterUserId] integer NOT NULL,
    [EnName] nvarchar NULL,
    [FrName] nvarchar NULL,
    [PtName] nvarchar NULL
);
CREATE TABLE IF NOT EXISTS [PartnerOperationSetting] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [PartnerId] integer NOT NULL,
    [ApplicationId] integer NOT NULL,
    [FilterMonths] integer NOT NULL,
    [InitialOperationDate] datetime NOT NULL,
    [IsActive] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdateUserId] integer NOT NULL
);
CREATE TABLE IF NOT EXISTS [AttackHit] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Ip] nvarchar NOT NULL,
    [XML] nvarchar NULL,
    [Day] integer NOT NULL,
    [Month] integer NOT NULL,
    [Year] integer NOT NULL,
    [Hits] integer NOT NULL,
    [IsActive] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL
);
CREATE TABLE IF NOT EXISTS [BlockedIp] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Ip] nvarchar NOT NULL,
    [IsActive] bit NOT NULL,
    [IsBlocked] bit NOT NULL,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL
);
CREATE TABLE IF NOT EXISTS [ObjectLog] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [PartnerId] integer NOT NULL,
    [AppId] integer NOT NULL,
    [BranchId] integer NOT NULL,
    [ObjectId] integer NOT NULL,
    [ObjectType] integer NOT NULL,
    [Month] integer NOT NULL,
    [Year] integer NOT NULL,
    [DescriptionXml] nvarchar NOT NULL,
    [LastUpdateDate] datetime NOT NULL
);
CREATE TABLE IF NOT EXISTS [sysdiagram] (
    [name] nvarchar NOT NULL,
    [principal_id] int NOT NULL,
    [diagram_id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [version] int NULL,
    [definition] blob NULL
);
CREATE TABLE IF NOT EXISTS [User_Role] (
    [UserId] integer NOT NULL,
    [RoleId] integer NOT NULL,
    PRIMARY KEY ([UserId], [RoleId]),
    FOREIGN KEY ([UserId]) REFERENCES [User] ([Id]),
    FOREIGN KEY ([RoleId]) REFERENCES [Role] ([Id])
);
CREATE TABLE IF NOT EXISTS [Partner_User] (
    [PartnerId] integer NOT NULL,
    [UserId] integer NOT NULL,
    PRIMARY KEY ([PartnerId], [UserId]),
    FOREIGN KEY ([PartnerId]) REFERENCES [Partner] ([Id]),
    FOREIGN KEY ([UserId]) REFERENCES [User] ([Id])
);
CREATE TABLE IF NOT EXISTS [Branch_User] (
    [BranchId] integer NOT NULL,
    [UserId] integer NOT NULL,
    PRIMARY KEY ([BranchId], [UserId]),
    FOREIGN KEY ([BranchId]) REFERENCES [Branch] ([Id]),
    FOREIGN KEY ([UserId]) REFERENCES [User] ([Id])
);
CREATE TABLE IF NOT EXISTS [PermissionCategory_Permission] (
    [PermissionCategoryId] integer NOT NULL,
    [PermissionId] integer NOT NULL,
    PRIMARY KEY ([PermissionCategoryId], [PermissionId]),
    FOREIGN KEY ([PermissionCategoryId]) REFERENCES [PermissionCategory] ([Id]),
    FOREIGN KEY ([PermissionId]) REFERENCES [Permission] ([Id])
);
CREATE TABLE IF NOT EXISTS [PermissionCatergory_Rol] (
    [PermissionCategoryId] integer NOT NULL,
    [RoleId] integer NOT NULL,
    PRIMARY KEY ([PermissionCategoryId], [RoleId]),
    FOREIGN KEY ([PermissionCategoryId]) REFERENCES [PermissionCategory] ([Id]),
    FOREIGN KEY ([RoleId]) REFERENCES [Role] ([Id])
);
CREATE TABLE IF NOT EXISTS [Role_Permission] (
    [RoleId] integer NOT NULL,
    [PermissionId] integer NOT NULL,
    PRIMARY KEY ([RoleId], [PermissionId]),
    FOREIGN KEY ([RoleId]) REFERENCES [Role] ([Id]),
    FOREIGN KEY ([PermissionId]) REFERENCES [Permission] ([Id])
);
CREATE TABLE IF NOT EXISTS [Permission_SubPermission] (
    [PermissionId] integer NOT NULL,
    [SubPermissionId] integer NOT NULL,
    PRIMARY KEY ([PermissionId], [SubPermissionId]),
    FOREIGN KEY ([PermissionId]) REFERENCES [Permission] ([Id]),
    FOREIGN KEY ([SubPermissionId]) REFERENCES [SubPermission] ([Id])
);
CREATE TABLE IF NOT EXISTS [Partner_Application] (
    [PartnerId] integer NOT NULL,
    [ApplicationId] integer NOT NULL,
    PRIMARY KEY ([PartnerId], [ApplicationId]),
    FOREIGN KEY ([PartnerId]) REFERENCES [Partner] ([Id]),
    FOREIGN KEY ([ApplicationId]) REFERENCES [Application] ([Id])
);
-- First rows the code expects: the system user (Id 1, also the updater the code writes on its own), the system
-- partner and application, and the system administrator role (appSettings SystemAdminRoleID = 1) that joins them.
INSERT OR IGNORE INTO [User] ([Id], [UserName], [Password], [FirstName], [LastName], [IsSystemUser], [IsActive], [CreationDate], [UdateDate], [CreationUserId], [UdaterUserId], [Email], [IsPublic])
VALUES (1, 'sysadmin', 'sysadmin', 'System', 'Administrator', 1, 1, '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 1, 'sysadmin@melrinex.com', 0);
INSERT OR IGNORE INTO [Partner] ([Id], [Name], [IsActive], [CreationDate], [CreationUserId], [UpdateDate], [UpdaterUserId])
VALUES (1, 'Melrinex', 1, '2000-01-01 00:00:00', 1, '2000-01-01 00:00:00', 1);
INSERT OR IGNORE INTO [Application] ([Id], [Name], [Description], [IsActive], [CreationDate], [UpdateDate], [CreationUserId], [UpdateUserId], [MainPartnerId], [MaxHits], [EmailHits])
VALUES (1, 'Security', 'Melrinex Security', 1, '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 1, 1, 100, 10);
INSERT OR IGNORE INTO [Role] ([Id], [Name], [Description], [PartnerId], [IsSystemRole], [IsActive], [ApplicationId], [CreationDate], [UpdateDate], [CreationUserId], [UpdaterUserId], [CodeName], [RoleLevel])
VALUES (1, 'System Administrator', 'System Administrator', 1, 1, 1, 1, '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 1, 'SYSADMIN', 1);
INSERT OR IGNORE INTO [Partner_Application] ([PartnerId], [ApplicationId]) VALUES (1, 1);
INSERT OR IGNORE INTO [Partner_User] ([PartnerId], [UserId]) VALUES (1, 1);
INSERT OR IGNORE INTO [User_Role] ([UserId], [RoleId]) VALUES (1, 1);
