-- The database of the site: only the tables, columns and rows the code reads and writes.
-- The standard queries of a class (select, selectall, insert, update, delete) are generated from
-- CMS_Class (the table of the class; its first column is the ID); other named queries
-- ("classname.queryname") are rows of CMS_Query.

CREATE TABLE CMS_Class (
    ClassID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ClassName nvarchar(100) NOT NULL,
    ClassTableName nvarchar(100) NOT NULL,
    ClassSearchSettings nvarchar(4000) NULL,
    ClassSearchCreationDateColumn nvarchar(100) NULL
);

CREATE TABLE CMS_Query (
    QueryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    QueryName nvarchar(200) NOT NULL,
    QueryText nvarchar(4000) NOT NULL
);

CREATE TABLE CMS_Site (
    SiteID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SiteName nvarchar(100) NOT NULL
);

CREATE TABLE CMS_SettingsKey (
    KeyID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    KeyName nvarchar(100) NOT NULL,
    KeyValue nvarchar(4000) NULL,
    SiteID int NULL
);

CREATE TABLE Staging_SyncLog (
    SyncLogID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SyncLogTaskID int NOT NULL,
    SyncLogServerID int NOT NULL,
    SyncLogTime datetime NOT NULL,
    SyncLogError nvarchar(4000) NULL
);

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.class', N'CMS_Class');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.query', N'CMS_Query');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.site', N'CMS_Site');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.settingskey', N'CMS_SettingsKey');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'Staging.SyncLog', N'Staging_SyncLog');

INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSUseCustomHandlers', N'True');

-- Licence keys (033 CMS.LicenseProvider, empty: no key ships) and global role permissions (015 GlobalPermissionProvider)
CREATE TABLE CMS_LicenseKey (
    LicenseKeyID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    LicenseDomain nvarchar(255) NOT NULL,
    LicenseKey nvarchar(4000) NOT NULL
);

CREATE TABLE CMS_RolePermission (
    RoleID int NOT NULL,
    PermissionID int NOT NULL,
    PRIMARY KEY (RoleID, PermissionID)
);

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.licensekey', N'CMS_LicenseKey');

INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.permission.allowpermission', N'INSERT INTO CMS_RolePermission (RoleID, PermissionID) SELECT @RoleID, @PermissionID WHERE NOT EXISTS (SELECT 1 FROM CMS_RolePermission WHERE RoleID = @RoleID AND PermissionID = @PermissionID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.permission.denypermission', N'DELETE FROM CMS_RolePermission WHERE RoleID = @RoleID AND PermissionID = @PermissionID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.permission.isPermissionToRole', N'SELECT RoleID, PermissionID FROM CMS_RolePermission WHERE RoleID = @RoleID AND PermissionID = @PermissionID');

-- 032 CMS.Synchronization, sync-log list: staging servers and tasks (only the columns the list
-- reads) and the list query staging.synclog.selectlog (log rows with their server's and task's
-- columns).
CREATE TABLE Staging_Server (
    ServerID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ServerName nvarchar(100) NOT NULL
);

CREATE TABLE Staging_Task (
    TaskID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaskTitle nvarchar(450) NOT NULL
);

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'Staging.Server', N'Staging_Server');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'Staging.Task', N'Staging_Task');

INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'staging.synclog.selectlog', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT Staging_SyncLog.*, Staging_Server.*, Staging_Task.* FROM Staging_SyncLog LEFT JOIN Staging_Server ON Staging_SyncLog.SyncLogServerID = Staging_Server.ServerID LEFT JOIN Staging_Task ON Staging_SyncLog.SyncLogTaskID = Staging_Task.TaskID) AS SyncLogList WHERE ##WHERE## ORDER BY ##ORDERBY##');

-- Event log (003 CMS.EventLog): EventLogInfo / EventLogProvider, class CMS.EventLog.
CREATE TABLE CMS_EventLog (
    EventID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    EventType nvarchar(5) NOT NULL,
    EventTime datetime NOT NULL,
    Source nvarchar(100) NULL,
    EventCode nvarchar(100) NULL,
    UserID int NULL,
    UserName nvarchar(250) NULL,
    IPAddress nvarchar(100) NULL,
    NodeID int NULL,
    DocumentName nvarchar(100) NULL,
    EventDescription nvarchar(4000) NULL,
    EventUrl nvarchar(2000) NULL,
    SiteID int NULL,
    EventMachineName nvarchar(100) NULL,
    EventUserAgent nvarchar(4000) NULL,
    EventUrlReferrer nvarchar(2000) NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'CMS.EventLog', N'CMS_EventLog');

-- Request and infrastructure helpers of the CMSHelper part (issue 4, WP-B): sessions of the online users
-- (039 SessionManager), the e-mail queue count (023 EmailInfoProvider), scheduled tasks
-- (037 TaskInfo, class cms.scheduledtask), web farm tasks (034 WebSyncHelperClass).
CREATE TABLE CMS_Session (
    SessionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SessionIdentificator nvarchar(50) NOT NULL,
    SessionUserID int NULL,
    SessionSiteID int NULL,
    SessionLastActive datetime NOT NULL,
    SessionExpires datetime NOT NULL,
    SessionExpired bit NOT NULL,
    SessionUserIsHidden bit NOT NULL
);

CREATE TABLE CMS_Email (
    EmailID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    EmailStatus int NOT NULL,
    EmailLastSendResult nvarchar(4000) NULL,
    EmailSiteID int NULL
);

CREATE TABLE CMS_ScheduledTask (
    TaskID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaskName nvarchar(200) NOT NULL,
    TaskNextRunTime datetime NULL,
    TaskEnabled bit NOT NULL,
    TaskSiteID int NULL,
    TaskAssemblyName nvarchar(200) NULL,
    TaskClass nvarchar(200) NULL
);

CREATE TABLE CMS_WebFarmTask (
    TaskID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaskType nvarchar(50) NOT NULL,
    TaskTarget nvarchar(450) NULL,
    TaskTextData nvarchar(4000) NULL,
    TaskBinaryData varbinary(8000) NULL,
    TaskCreated datetime NOT NULL,
    TaskMachineName nvarchar(100) NULL
);

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.scheduledtask', N'CMS_ScheduledTask');

INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.email.selectcountforsites', N'SELECT EmailSiteID, COUNT(*) AS EmailCount FROM CMS_Email WHERE ##WHERE## GROUP BY EmailSiteID');
