-- The stand-in store's schema, in SQLite's dialect: the tables and the view that the model in
-- src/Data/DAL/SercurityModel.ssdl names. Each key is made by the store.
CREATE TABLE TSecurityRight (
    rightGUID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (randomblob(16)),
    Name nvarchar(255),
    Description nvarchar(255));

CREATE TABLE TSecurityRole (
    roleGUID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (randomblob(16)),
    Name nvarchar(255),
    Description nvarchar(255));

CREATE TABLE TSecurityUser (
    userGUID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (randomblob(16)),
    Name nvarchar(255),
    Password nvarchar(255),
    FullName nvarchar(255),
    Description nvarchar(255),
    CreateDate datetime,
    LastLogin datetime,
    AccessPatientsType tinyint NOT NULL DEFAULT 0,
    LinkID int,
    ReferGUID uniqueidentifier,
    DeleteDate datetime,
    FailCount int,
    Active bit,
    DoctorId int,
    PracnetUserGuid uniqueidentifier,
    DomainUserGuid uniqueidentifier);

CREATE TABLE TSecurityRoleRight (
    role_rightGUID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (randomblob(16)),
    roleGUID uniqueidentifier NOT NULL REFERENCES TSecurityRole (roleGUID),
    rightGUID uniqueidentifier NOT NULL REFERENCES TSecurityRight (rightGUID));

CREATE TABLE TSecurityUserRight (
    user_rightGUID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (randomblob(16)),
    userGUID uniqueidentifier NOT NULL REFERENCES TSecurityUser (userGUID),
    rightGUID uniqueidentifier NOT NULL REFERENCES TSecurityRight (rightGUID),
    Enable bit);

CREATE TABLE TSecurityUserRole (
    user_roleGUID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (randomblob(16)),
    userGUID uniqueidentifier NOT NULL REFERENCES TSecurityUser (userGUID),
    roleGUID uniqueidentifier NOT NULL REFERENCES TSecurityRole (roleGUID));

CREATE TABLE TUserLoginDuration (
    GuidID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (randomblob(16)),
    ComputerName nvarchar(255),
    WinUser nvarchar(255),
    MedUser nvarchar(255),
    StartTime datetime,
    LastNotifyTime datetime,
    MedinetVersion nvarchar(255),
    MedUserID uniqueidentifier);

CREATE VIEW VSecurityUser AS
    SELECT userGUID AS UserGUID, Name AS UserName, PracnetUserGuid FROM TSecurityUser;
