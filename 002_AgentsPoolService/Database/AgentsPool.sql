-- Tables of the AgentsPoolServiceEntities model (SQLite).
CREATE TABLE IF NOT EXISTS [Agent] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [Description] nvarchar,
    [ApplicationId] integer NOT NULL,
    [Path] nvarchar,
    [SleepingTime] integer NOT NULL,
    [State] integer NOT NULL,
    [AgentRunState] integer,
    [KeepAlive] bit NOT NULL,
    [IsActive] bit NOT NULL,
    [IsDebugging] bit,
    [LastRunDate] datetime,
    [Settings] nvarchar,
    [Commentaries] nvarchar,
    [CreationDate] datetime NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [CreationUserId] integer NOT NULL,
    [UpdateUserId] integer NOT NULL
);
CREATE TABLE IF NOT EXISTS [Service] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar NOT NULL,
    [IsActive] bit NOT NULL
);
