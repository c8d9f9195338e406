CREATE TABLE IF NOT EXISTS Application (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name text NOT NULL,
    Description text NOT NULL,
    IsActive integer NOT NULL,
    CreationDate datetime NOT NULL,
    UpdateDate datetime NOT NULL,
    CreationUserId integer NOT NULL,
    UpdateUserId integer NOT NULL,
    MainPartnerId integer NULL,
    MaxHits integer NULL,
    EmailHits integer NULL
);

CREATE TABLE ECountry (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Country text NULL,
    Key text NULL,
    Nationality text NULL,
    PhoneCode integer NULL,
    c_Pais text NULL,
    Groupings text NULL
);

CREATE TABLE EState (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    CountryId integer NOT NULL,
    State text NULL,
    StateCode integer NULL,
    SatCode text NULL,
    PayrollSatCode text NULL,
    SAP text NULL
);

CREATE TABLE EPaymentMethod (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Code text NULL,
    Name text NULL,
    EPaymentMode integer NOT NULL
);

CREATE TABLE EPostalCode (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PostalCode text NULL,
    Locality text NULL,
    MunicipalityCode text NULL,
    StateCode text NULL
);

CREATE TABLE EBank (
    Id INTEGER PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE JasperHelper (
    Id INTEGER PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE IF NOT EXISTS sysdiagram (
    name text NOT NULL,
    principal_id integer NOT NULL,
    diagram_id INTEGER PRIMARY KEY AUTOINCREMENT,
    version integer NULL,
    definition blob NULL
);

CREATE TABLE ELocality (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Code text NULL,
    StateCode text NULL,
    Description text NULL
);

CREATE TABLE ENeighborhood (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Code text NULL,
    Name text NULL,
    PostalCode text NULL
);

CREATE TABLE EMunicipality (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Code text NULL,
    StateCode text NULL,
    Description text NULL
);
