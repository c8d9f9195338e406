-- Tables of the CommonEntities model (SQLite).
-- Shared with the SecurityEntities model (Security.sql): same column list.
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
CREATE TABLE IF NOT EXISTS [ECountry] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Country] nvarchar,
    [Key] nvarchar,
    [Nationality] nvarchar,
    [PhoneCode] integer,
    [c_Pais] nvarchar,
    [Groupings] nvarchar
);
CREATE TABLE IF NOT EXISTS [EState] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [CountryId] integer NOT NULL,
    [State] nvarchar,
    [StateCode] integer,
    [SatCode] nvarchar,
    [PayrollSatCode] nvarchar,
    [SAP] nvarchar
);
CREATE TABLE IF NOT EXISTS [EPaymentMethod] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Code] nvarchar,
    [Name] nvarchar,
    [EPaymentMode] integer NOT NULL
);
CREATE TABLE IF NOT EXISTS [EPostalCode] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [PostalCode] nvarchar,
    [Locality] nvarchar,
    [MunicipalityCode] nvarchar,
    [StateCode] nvarchar
);
CREATE TABLE IF NOT EXISTS [EBank] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE IF NOT EXISTS [JasperHelper] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT
);
-- Shared with the SecurityEntities model (Security.sql): same column list.
CREATE TABLE IF NOT EXISTS [sysdiagram] (
    [name] nvarchar NOT NULL,
    [principal_id] int NOT NULL,
    [diagram_id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [version] int NULL,
    [definition] blob NULL
);
CREATE TABLE IF NOT EXISTS [ELocality] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Code] nvarchar,
    [StateCode] nvarchar,
    [Description] nvarchar
);
CREATE TABLE IF NOT EXISTS [ENeighborhood] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Code] nvarchar,
    [Name] nvarchar,
    [PostalCode] nvarchar
);
CREATE TABLE IF NOT EXISTS [EMunicipality] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Code] nvarchar,
    [StateCode] nvarchar,
    [Description] nvarchar
);
