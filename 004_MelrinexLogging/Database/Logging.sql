-- Tables of the LoggingEntities model (SQLite).
CREATE TABLE IF NOT EXISTS [Log] (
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
