CREATE TABLE Agent (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name text NOT NULL,
    Description text NULL,
    ApplicationId integer NOT NULL,
    Path text NULL,
    SleepingTime integer NOT NULL,
    State integer NOT NULL,
    AgentRunState integer NULL,
    KeepAlive integer NOT NULL,
    IsActive integer NOT NULL,
    IsDebugging integer NULL,
    LastRunDate datetime NULL,
    Settings text NULL,
    Commentaries text NULL,
    CreationDate datetime NOT NULL,
    UpdateDate datetime NOT NULL,
    CreationUserId integer NOT NULL,
    UpdateUserId integer NOT NULL
);

CREATE TABLE Service (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name text NOT NULL,
    IsActive integer NOT NULL
);
