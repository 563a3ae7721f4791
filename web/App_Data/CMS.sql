-- The database of the site: only the tables, columns and rows the code reads and writes.
-- The standard queries of a class (select, selectall, insert, update, delete) are generated from
-- CMS_Class (the table of the class; its first column is the ID); other named queries
-- ("classname.queryname") are rows of CMS_Query.

CREATE TABLE CMS_Class (
    ClassID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ClassName nvarchar(100) NOT NULL COLLATE NOCASE,
    ClassTableName nvarchar(100) NOT NULL,
    ClassSearchSettings nvarchar(4000) NULL,
    ClassSearchCreationDateColumn nvarchar(100) NULL,
    ClassFormDefinition nvarchar(4000) NULL
);

CREATE TABLE CMS_Query (
    QueryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    QueryName nvarchar(200) NOT NULL COLLATE NOCASE,
    QueryText nvarchar(4000) NOT NULL
);

CREATE TABLE CMS_Site (
    SiteID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SiteName nvarchar(100) NOT NULL,
    SiteDomainName nvarchar(400) NULL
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
    ServerName nvarchar(100) NOT NULL,
    ServerSiteID int NULL,
    ServerEnabled bit NULL
);

-- A task to synchronize to one target server (TaskServerID): the document or object, its type
-- (029/076 TaskTypeEnum), its exported XML and the user who made the change.
CREATE TABLE Staging_Task (
    TaskID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaskTitle nvarchar(450) NOT NULL,
    TaskServerID int NULL,
    TaskType nvarchar(50) NULL,
    TaskData ntext NULL,
    TaskSiteID int NULL,
    TaskDocumentID int NULL,
    TaskNodeAliasPath nvarchar(450) NULL,
    TaskObjectType nvarchar(100) NULL,
    TaskObjectID int NULL,
    TaskTime datetime NULL,
    TaskUserID int NULL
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
    EmailFrom nvarchar(254) NULL,
    EmailTo nvarchar(4000) NULL,
    EmailCc nvarchar(4000) NULL,
    EmailBcc nvarchar(4000) NULL,
    EmailSubject nvarchar(450) NULL,
    EmailBody nvarchar(4000) NULL,
    EmailPlainTextBody nvarchar(4000) NULL,
    EmailFormat int NULL,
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
    TaskClass nvarchar(200) NULL,
    TaskDisplayName nvarchar(200) NULL,
    TaskData nvarchar(4000) NULL,
    TaskInterval nvarchar(1000) NULL,
    TaskLastResult nvarchar(4000) NULL,
    TaskDeleteAfterLastRun bit NULL
);

CREATE TABLE CMS_WebFarmTask (
    TaskID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaskType nvarchar(50) NOT NULL,
    TaskTarget nvarchar(450) NULL,
    TaskTextData nvarchar(4000) NULL,
    TaskBinaryData varbinary(8000) NULL,
    TaskCreated datetime NOT NULL,
    TaskMachineName nvarchar(100) NULL,
    TaskGUID uniqueidentifier NULL,
    TaskEnabled bit NOT NULL DEFAULT 1,
    TaskIsAnonymous bit NOT NULL DEFAULT 0,
    TaskErrorMessage nvarchar(4000) NULL
);

-- Web farm (041): the servers, and a row per task and server that has still to run it
CREATE TABLE CMS_WebFarmServer (
    ServerID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ServerDisplayName nvarchar(440) NOT NULL,
    ServerName nvarchar(100) NOT NULL,
    ServerURL nvarchar(2000) NOT NULL,
    ServerEnabled bit NOT NULL,
    ServerLastUpdated datetime NULL
);

CREATE TABLE CMS_WebFarmServerTask (
    ServerID int NOT NULL,
    TaskID int NOT NULL,
    ErrorMessage nvarchar(4000) NULL,
    PRIMARY KEY (ServerID, TaskID)
);

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.webfarmserver', N'CMS_WebFarmServer');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.webfarmtask', N'CMS_WebFarmTask');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.webfarmservertask', N'CMS_WebFarmServerTask');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.WebFarmServer.DeleteTask', N'DELETE FROM CMS_WebFarmServerTask WHERE ServerID = @ServerId AND TaskID = @TaskId; DELETE FROM CMS_WebFarmTask WHERE TaskID = @TaskId AND NOT EXISTS (SELECT 1 FROM CMS_WebFarmServerTask WHERE TaskID = @TaskId)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.WebFarmServer.SetErrorInTask', N'UPDATE CMS_WebFarmServerTask SET ErrorMessage = @Message WHERE ServerID = @ServerID AND TaskID = @TaskID');

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.scheduledtask', N'CMS_ScheduledTask');

-- Scheduled tasks (037 SchedulingExecutor): the file-system output cache cleaner of the site (hourly) and the
-- online users' session update (every minute); files older than CMSFileSystemOutputCacheMinutes are removed.
INSERT INTO CMS_ScheduledTask (TaskName, TaskDisplayName, TaskNextRunTime, TaskEnabled, TaskSiteID, TaskAssemblyName, TaskClass, TaskInterval)
    VALUES (N'DeleteFileSystemCache', N'Delete old file-system cache files', '2024-01-01 00:00:00', 1, 1, N'CMS.Scheduler', N'CMS.Scheduler.FileSystemCacheCleaner', N'hour;2024-01-01T00:00:00;1');
INSERT INTO CMS_ScheduledTask (TaskName, TaskDisplayName, TaskNextRunTime, TaskEnabled, TaskSiteID, TaskAssemblyName, TaskClass, TaskInterval)
    VALUES (N'UpdateDatabaseSession', N'Update the database sessions', '2024-01-01 00:00:00', 1, NULL, N'CMS.CMSHelper', N'CMS.CMSHelper.UpdateDatabaseSession', N'minute;2024-01-01T00:00:00;1');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSFileSystemOutputCacheMinutes', N'60');
-- Browsers keep the files GetFile.aspx serves (016 GetFilePage) for CMSClientCacheMinutes.
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSAllowClientCache', N'True');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSClientCacheMinutes', N'60');

INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.email.selectcountforsites', N'SELECT EmailSiteID, COUNT(*) AS EmailCount FROM CMS_Email WHERE ##WHERE## GROUP BY EmailSiteID');

-- Security and identity data (015 CMS.SiteProvider): sites with their domain and domain aliases,
-- users and their settings, sites and cultures, roles (site roles and global ones, SiteID NULL)
-- with time-limited memberships, resources (modules) with their sites, permissions of resources
-- and classes, UI elements, and the named queries of the permission checks.
CREATE TABLE CMS_SiteDomainAlias (
    SiteDomainAliasID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SiteID int NOT NULL,
    SiteDomainAliasName nvarchar(400) NOT NULL,
    SiteDefaultVisitorCulture nvarchar(50) NULL
);

CREATE TABLE CMS_User (
    UserID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserName nvarchar(100) NOT NULL,
    FirstName nvarchar(100) NULL,
    LastName nvarchar(100) NULL,
    Email nvarchar(200) NULL,
    UserPassword nvarchar(100) NULL,
    UserIsEditor bit NULL,
    UserIsGlobalAdministrator bit NULL,
    PreferredCultureCode nvarchar(10) NULL,
    PreferredUICultureCode nvarchar(10) NULL,
    UserPasswordLastChanged datetime NULL
);

CREATE TABLE CMS_UserSettings (
    UserSettingsID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserSettingsUserID int NOT NULL,
    UserGender int NULL,
    UserDateOfBirth datetime NULL,
    UserTimeZone nvarchar(100) NULL,
    UserBounces int NULL
);

CREATE TABLE CMS_UserSite (
    UserSiteID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    SiteID int NOT NULL
);

CREATE TABLE CMS_UserCulture (
    UserCultureID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    SiteID int NOT NULL,
    CultureCode nvarchar(10) NOT NULL
);

CREATE TABLE CMS_Role (
    RoleID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    RoleName nvarchar(100) NOT NULL,
    SiteID int NULL,
    RoleGroupID int NULL,
    RoleIsGroupAdministrator bit NULL
);

CREATE TABLE CMS_UserRole (
    UserRoleID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    RoleID int NOT NULL,
    ValidTo datetime NULL
);

CREATE TABLE CMS_Resource (
    ResourceID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ResourceName nvarchar(100) NOT NULL
);

CREATE TABLE CMS_ResourceSite (
    ResourceSiteID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ResourceID int NOT NULL,
    SiteID int NOT NULL
);

CREATE TABLE CMS_Permission (
    PermissionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    PermissionName nvarchar(100) NOT NULL,
    ResourceID int NULL,
    ClassID int NULL
);

CREATE TABLE CMS_UIElement (
    ElementID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ElementName nvarchar(200) NOT NULL,
    ElementResourceID int NOT NULL
);

CREATE TABLE CMS_RoleUIElement (
    RoleUIElementID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    RoleID int NOT NULL,
    ElementID int NOT NULL
);

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.sitedomainalias', N'CMS_SiteDomainAlias');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.user', N'CMS_User');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.usersettings', N'CMS_UserSettings');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.usersite', N'CMS_UserSite');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.userculture', N'CMS_UserCulture');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.role', N'CMS_Role');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.userrole', N'CMS_UserRole');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.resource', N'CMS_Resource');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.resourcesite', N'CMS_ResourceSite');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.permission', N'CMS_Permission');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.uielement', N'CMS_UIElement');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.roleuielement', N'CMS_RoleUIElement');


-- The site Default answers on 127.0.0.1 and its alias localhost. The user public is the anonymous
-- visitor, administrator the global administrator; editor is in the site role Editors, which
-- holds the permission Modify of CMS.Content and its UI element Content; reader is in no role.
-- The password (UserPassword, kept as given) signs the user in at ~/CMSPages/logon.aspx: administrator with
-- admin, editor with editor; public and reader have none, so they cannot sign in.
INSERT INTO CMS_Site (SiteName, SiteDomainName) VALUES (N'Default', N'127.0.0.1');
INSERT INTO CMS_SiteDomainAlias (SiteID, SiteDomainAliasName) VALUES (1, N'localhost');

INSERT INTO CMS_User (UserName, UserIsEditor, UserIsGlobalAdministrator) VALUES (N'public', 0, 0);
INSERT INTO CMS_User (UserName, UserPassword, UserIsEditor, UserIsGlobalAdministrator) VALUES (N'administrator', N'admin', 1, 1);
INSERT INTO CMS_User (UserName, UserPassword, UserIsEditor, UserIsGlobalAdministrator) VALUES (N'editor', N'editor', 1, 0);
INSERT INTO CMS_User (UserName, UserIsEditor, UserIsGlobalAdministrator) VALUES (N'reader', 0, 0);
INSERT INTO CMS_UserSite (UserID, SiteID) VALUES (2, 1);
INSERT INTO CMS_UserSite (UserID, SiteID) VALUES (3, 1);
INSERT INTO CMS_UserSite (UserID, SiteID) VALUES (4, 1);

INSERT INTO CMS_Resource (ResourceName) VALUES (N'CMS.Content');
INSERT INTO CMS_Resource (ResourceName) VALUES (N'CMS.Groups');
INSERT INTO CMS_ResourceSite (ResourceID, SiteID) VALUES (1, 1);
INSERT INTO CMS_Permission (PermissionName, ResourceID) VALUES (N'Read', 1);
INSERT INTO CMS_Permission (PermissionName, ResourceID) VALUES (N'Modify', 1);
INSERT INTO CMS_Permission (PermissionName, ResourceID) VALUES (N'Manage', 2);
INSERT INTO CMS_UIElement (ElementName, ElementResourceID) VALUES (N'Content', 1);

INSERT INTO CMS_Role (RoleName, SiteID) VALUES (N'Editors', 1);
INSERT INTO CMS_UserRole (UserID, RoleID) VALUES (3, 1);
INSERT INTO CMS_RolePermission (RoleID, PermissionID) VALUES (1, 2);
INSERT INTO CMS_RoleUIElement (RoleID, ElementID) VALUES (1, 1);

-- Roles of a user with their site (NULL for global roles) and the end of the membership.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.user.getroles', N'SELECT R.RoleID, R.RoleName, S.SiteName, UR.ValidTo FROM CMS_UserRole UR JOIN CMS_Role R ON R.RoleID = UR.RoleID LEFT JOIN CMS_Site S ON S.SiteID = R.SiteID WHERE UR.UserID = @UserID');
-- Number of the roles of the user valid at @Now, on the site or global, granting the permission.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.user.isauthorizedperresource', N'SELECT COUNT(*) FROM CMS_UserRole UR JOIN CMS_Role R ON R.RoleID = UR.RoleID JOIN CMS_RolePermission RP ON RP.RoleID = R.RoleID JOIN CMS_Permission P ON P.PermissionID = RP.PermissionID JOIN CMS_Resource RS ON RS.ResourceID = P.ResourceID WHERE UR.UserID = @UserID AND (R.SiteID = @SiteID OR R.SiteID IS NULL) AND (UR.ValidTo IS NULL OR UR.ValidTo > @Now) AND LOWER(RS.ResourceName) = LOWER(@ResourceName) AND LOWER(P.PermissionName) = LOWER(@PermissionName)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.user.isauthorizedperclass', N'SELECT COUNT(*) FROM CMS_UserRole UR JOIN CMS_Role R ON R.RoleID = UR.RoleID JOIN CMS_RolePermission RP ON RP.RoleID = R.RoleID JOIN CMS_Permission P ON P.PermissionID = RP.PermissionID JOIN CMS_Class C ON C.ClassID = P.ClassID WHERE UR.UserID = @UserID AND (R.SiteID = @SiteID OR R.SiteID IS NULL) AND (UR.ValidTo IS NULL OR UR.ValidTo > @Now) AND LOWER(C.ClassName) = LOWER(@ClassName) AND LOWER(P.PermissionName) = LOWER(@PermissionName)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.user.isauthorizedperuielement', N'SELECT COUNT(*) FROM CMS_UserRole UR JOIN CMS_Role R ON R.RoleID = UR.RoleID JOIN CMS_RoleUIElement RE ON RE.RoleID = R.RoleID JOIN CMS_UIElement E ON E.ElementID = RE.ElementID JOIN CMS_Resource RS ON RS.ResourceID = E.ElementResourceID WHERE UR.UserID = @UserID AND (R.SiteID = @SiteID OR R.SiteID IS NULL) AND (UR.ValidTo IS NULL OR UR.ValidTo > @Now) AND LOWER(RS.ResourceName) = LOWER(@ResourceName) AND LOWER(E.ElementName) = LOWER(@ElementName)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.user.isinsite', N'SELECT COUNT(*) FROM CMS_UserSite US JOIN CMS_Site S ON S.SiteID = US.SiteID WHERE US.UserID = @UserID AND LOWER(S.SiteName) = LOWER(@SiteName)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.user.getcultures', N'SELECT UC.CultureCode FROM CMS_UserCulture UC JOIN CMS_Site S ON S.SiteID = UC.SiteID WHERE UC.UserID = @UserID AND LOWER(S.SiteName) = LOWER(@SiteName)');
-- The site whose domain or one of whose aliases is @Domain (lower case).
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.site.selectbydomain', N'SELECT * FROM CMS_Site WHERE LOWER(SiteDomainName) = @Domain OR SiteID IN (SELECT SiteID FROM CMS_SiteDomainAlias WHERE LOWER(SiteDomainAliasName) = @Domain)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.resource.isonsite', N'SELECT COUNT(*) FROM CMS_ResourceSite RS JOIN CMS_Resource R ON R.ResourceID = RS.ResourceID JOIN CMS_Site S ON S.SiteID = RS.SiteID WHERE LOWER(R.ResourceName) = LOWER(@ResourceName) AND LOWER(S.SiteName) = LOWER(@SiteName)');

-- E-mail, newsletters and message boards (issue 11: 023, 011, 010). Mails go to the SMTP server of
-- CMSSMTPServer (the receiver ./build.sh starts); with CMSEmailQueueEnabled on they wait in CMS_Email.
ALTER TABLE CMS_User ADD FullName nvarchar(450) NULL;
CREATE TABLE CMS_EmailTemplate (
    EmailTemplateID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    EmailTemplateName nvarchar(200) NOT NULL,
    EmailTemplateDisplayName nvarchar(200) NULL,
    EmailTemplateSiteID int NULL,
    EmailTemplateFrom nvarchar(254) NULL,
    EmailTemplateCc nvarchar(4000) NULL,
    EmailTemplateBcc nvarchar(4000) NULL,
    EmailTemplateSubject nvarchar(250) NULL,
    EmailTemplateText nvarchar(4000) NULL,
    EmailTemplatePlainText nvarchar(4000) NULL,
    EmailTemplateGUID uniqueidentifier NULL,
    EmailTemplateLastModified datetime NULL
);
CREATE TABLE CMS_MetaFile (
    MetaFileID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    MetaFileObjectID int NOT NULL,
    MetaFileObjectType nvarchar(100) NOT NULL,
    MetaFileGroupName nvarchar(100) NULL,
    MetaFileName nvarchar(250) NOT NULL,
    MetaFileMimeType nvarchar(100) NULL,
    MetaFileGUID uniqueidentifier NOT NULL,
    MetaFileBinary varbinary(8000) NULL
);
CREATE TABLE Newsletter_Newsletter (
    NewsletterID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    NewsletterName nvarchar(250) NOT NULL,
    NewsletterDisplayName nvarchar(250) NOT NULL,
    NewsletterSiteID int NOT NULL,
    NewsletterGUID uniqueidentifier NOT NULL,
    NewsletterSenderName nvarchar(200) NULL,
    NewsletterSenderEmail nvarchar(200) NULL,
    NewsletterTemplateID int NULL,
    NewsletterSubscriptionTemplateID int NULL,
    NewsletterUnsubscriptionTemplateID int NULL,
    NewsletterOptInTemplateID int NULL,
    NewsletterEnableOptIn bit NULL,
    NewsletterSendOptInConfirmation bit NULL,
    NewsletterOptInApprovalURL nvarchar(450) NULL,
    NewsletterUnsubscribeUrl nvarchar(1000) NULL,
    NewsletterBaseUrl nvarchar(500) NULL,
    NewsletterDynamicScheduledTaskID int NULL,
    NewsletterLastModified datetime NULL
);
CREATE TABLE Newsletter_Subscriber (
    SubscriberID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SubscriberEmail nvarchar(400) NULL,
    SubscriberFirstName nvarchar(200) NULL,
    SubscriberLastName nvarchar(200) NULL,
    SubscriberFullName nvarchar(440) NULL,
    SubscriberSiteID int NOT NULL,
    SubscriberGUID uniqueidentifier NOT NULL,
    SubscriberCustomData nvarchar(4000) NULL,
    SubscriberType nvarchar(100) NULL,
    SubscriberRelatedID int NULL,
    SubscriberBounces int NULL,
    SubscriberLastModified datetime NULL
);
CREATE TABLE Newsletter_NewsletterIssue (
    IssueID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    IssueSubject nvarchar(450) NOT NULL,
    IssueText nvarchar(4000) NULL,
    IssueNewsletterID int NOT NULL,
    IssueTemplateID int NULL,
    IssueSiteID int NOT NULL,
    IssueGUID uniqueidentifier NOT NULL,
    IssueMailoutTime datetime NULL,
    IssueSentEmails int NULL,
    IssueOpenedEmails int NULL,
    IssueUnsubscribed int NULL,
    IssueBounces int NULL,
    IssueLastModified datetime NULL
);
CREATE TABLE Newsletter_EmailTemplate (
    TemplateID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TemplateName nvarchar(250) NOT NULL,
    TemplateDisplayName nvarchar(250) NULL,
    TemplateType nchar(1) NULL,
    TemplateSiteID int NOT NULL,
    TemplateGUID uniqueidentifier NOT NULL,
    TemplateSubject nvarchar(450) NULL,
    TemplateHeader nvarchar(4000) NULL,
    TemplateBody nvarchar(4000) NULL,
    TemplateFooter nvarchar(4000) NULL,
    TemplateStylesheetText nvarchar(4000) NULL,
    TemplateLastModified datetime NULL
);
CREATE TABLE Newsletter_SubscriberNewsletter (
    SubscriberID int NOT NULL,
    NewsletterID int NOT NULL,
    SubscribedWhen datetime NOT NULL,
    SubscriptionApproved bit NULL,
    SubscriptionApprovedWhen datetime NULL,
    SubscriptionApprovalHash nvarchar(100) NULL
);
CREATE TABLE Board_Subscription (
    SubscriptionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SubscriptionBoardID int NOT NULL,
    SubscriptionUserID int NULL,
    SubscriptionEmail nvarchar(250) NOT NULL,
    SubscriptionGUID uniqueidentifier NOT NULL,
    SubscriptionLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.email', N'CMS_Email');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.emailtemplate', N'CMS_EmailTemplate');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'newsletter.newsletter', N'Newsletter_Newsletter');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'newsletter.subscriber', N'Newsletter_Subscriber');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'newsletter.issue', N'Newsletter_NewsletterIssue');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'newsletter.emailtemplate', N'Newsletter_EmailTemplate');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'newsletter.subscribernewsletter', N'Newsletter_SubscriberNewsletter');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'board.subscription', N'Board_Subscription');
-- Adds @Emails sent mails to the issue and stores the start of its mailout.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.issue.addsentemails', N'UPDATE Newsletter_NewsletterIssue SET IssueSentEmails = COALESCE(IssueSentEmails, 0) + @Emails, IssueMailoutTime = @MailoutTime WHERE IssueID = @IssueID');
-- Counts an unsubscription from the issue.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.issue.unsubscribe', N'UPDATE Newsletter_NewsletterIssue SET IssueUnsubscribed = COALESCE(IssueUnsubscribed, 0) + 1 WHERE IssueID = @IssueID');
-- The issues with their statistics (no link tracking: LinkCount is 0).
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.issue.selectAllIssues', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT IssueID, IssueNewsletterID, IssueSubject, IssueMailoutTime, IssueSentEmails, IssueOpenedEmails, IssueUnsubscribed, 0 AS LinkCount, IssueBounces FROM Newsletter_NewsletterIssue) AS I WHERE ##WHERE## ORDER BY ##ORDERBY##');
-- Subscribers with the e-mail of the user they stand for.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.subscriber.selectview', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT S.*, U.Email, U.UserName FROM Newsletter_Subscriber S LEFT JOIN CMS_User U ON S.SubscriberType = ''cms.user'' AND U.UserID = S.SubscriberRelatedID) AS V WHERE ##WHERE## ORDER BY ##ORDERBY##');
-- Users of the role with an e-mail, above @LastUserID, without the blocked ones (bounces at the limit) while monitoring is on.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.subscriber.getroleusers', N'SELECT U.UserID, U.Email FROM CMS_User U JOIN CMS_UserRole UR ON UR.UserID = U.UserID LEFT JOIN CMS_UserSettings US ON US.UserSettingsUserID = U.UserID WHERE UR.RoleID = @RoleID AND U.UserID > @LastUserID AND U.Email IS NOT NULL AND U.Email <> '''' AND NOT (@MonitoringEnabled = 1 AND @BounceLimit > 0 AND COALESCE(US.UserBounces, 0) >= @BounceLimit) ORDER BY U.UserID');
-- E-mail subscribers of the newsletters of the where condition (e-mail, names), for the export.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.subscriber.SelectForSubExport', N'SELECT DISTINCT S.SubscriberEmail, S.SubscriberFirstName, S.SubscriberLastName FROM Newsletter_Subscriber S JOIN Newsletter_SubscriberNewsletter SN ON SN.SubscriberID = S.SubscriberID WHERE S.SubscriberType IS NULL AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.subscriber.SelectAllForSubExport', N'SELECT SubscriberEmail, SubscriberFirstName, SubscriberLastName FROM Newsletter_Subscriber WHERE SubscriberSiteID = @SiteID AND SubscriberType IS NULL AND (##WHERE##)');
-- Board subscriptions with the name of the subscribed user.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'board.subscription.selectallwithusername', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT BS.*, U.UserName, U.FullName FROM Board_Subscription BS LEFT JOIN CMS_User U ON U.UserID = BS.SubscriptionUserID) AS L WHERE ##WHERE## ORDER BY ##ORDERBY##');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSSMTPServer', N'127.0.0.1:2525');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSEmailQueueEnabled', N'False');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSNoreplyEmailAddress', N'no-reply@localhost');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSOptInInterval', N'0');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSMonitorBouncedEmails', N'False');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSBouncedEmailsLimit', N'0');
-- The password mail (AuthenticationHelper.SendPassword, command SendUserPassword of CMS.CMSHelper).
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText)
    VALUES (N'Membership.Password', N'User password', N'Your password', N'<p>Your user name is {%UserName%} and your password is {%Password%}.</p>', N'Your user name is {%UserName%} and your password is {%Password%}.');
-- Content tree (065 CMS.DocumentEngine): nodes (CMS_Tree) with their culture versions
-- (CMS_Document), whose DocumentForeignKeyValue is the row of the document type's own table
-- (CMS_Class.ClassTableName, empty for types without fields); attachments, relationships of
-- nodes; the document types file, blog and blog post; the root "/" of the site Default, whose
-- default culture is en-US.
CREATE TABLE CMS_Tree (
    NodeID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    NodeAliasPath nvarchar(450) NOT NULL,
    NodeName nvarchar(100) NOT NULL,
    NodeAlias nvarchar(50) NOT NULL,
    NodeClassID int NOT NULL,
    NodeParentID int NULL,
    NodeLevel int NOT NULL,
    NodeSiteID int NOT NULL,
    NodeGUID uniqueidentifier NULL
);

CREATE TABLE CMS_Document (
    DocumentID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    DocumentName nvarchar(100) NOT NULL,
    DocumentCulture nvarchar(10) NOT NULL,
    DocumentNodeID int NOT NULL,
    DocumentForeignKeyValue int NULL,
    DocumentPublishFrom datetime NULL,
    DocumentPublishTo datetime NULL,
    DocumentModifiedWhen datetime NULL,
    DocumentWorkflowStepID int NULL,
    DocumentWorkflowActionStatus nvarchar(450) NULL
);

CREATE TABLE CMS_Attachment (
    AttachmentID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    AttachmentName nvarchar(255) NOT NULL,
    AttachmentExtension nvarchar(50) NULL,
    AttachmentSize int NOT NULL,
    AttachmentMimeType nvarchar(100) NULL,
    AttachmentBinary image NULL,
    AttachmentDocumentID int NULL,
    AttachmentSiteID int NOT NULL,
    AttachmentGUID uniqueidentifier NOT NULL,
    AttachmentLastModified datetime NULL
);

CREATE TABLE CMS_Relationship (
    RelationshipID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    LeftNodeID int NOT NULL,
    RightNodeID int NOT NULL,
    RelationshipName nvarchar(200) NOT NULL
);

CREATE TABLE CONTENT_File (
    FileID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    FileName nvarchar(500) NOT NULL,
    FileDescription nvarchar(4000) NULL,
    FileAttachment uniqueidentifier NULL
);

CREATE TABLE CONTENT_Blog (
    BlogID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    BlogName nvarchar(200) NOT NULL,
    BlogDescription nvarchar(4000) NULL
);

CREATE TABLE CONTENT_BlogPost (
    BlogPostID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    BlogPostTitle nvarchar(200) NOT NULL,
    BlogPostSummary nvarchar(4000) NULL,
    BlogPostPingedUrls nvarchar(4000) NULL
);

CREATE VIEW View_CMS_Tree_Joined AS
SELECT CMS_Tree.*, CMS_Document.*, CMS_Class.ClassName, CMS_Class.ClassTableName FROM CMS_Tree
JOIN CMS_Document ON CMS_Document.DocumentNodeID = CMS_Tree.NodeID
JOIN CMS_Class ON CMS_Class.ClassID = CMS_Tree.NodeClassID;

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.tree', N'CMS_Tree');

-- Workflows (029 CMS.WorkflowEngine): the steps of a workflow follow by StepOrder; an action step
-- (StepType 1, standard 0) runs the class of its action; a document's step and the status of its
-- running actions are DocumentWorkflowStepID and DocumentWorkflowActionStatus.
CREATE TABLE CMS_WorkflowStep (
    StepID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StepName nvarchar(440) NOT NULL,
    StepDisplayName nvarchar(450) NOT NULL,
    StepWorkflowID int NOT NULL,
    StepOrder int NOT NULL,
    StepType int NOT NULL,
    StepActionID int NULL
);

CREATE TABLE CMS_WorkflowAction (
    ActionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ActionName nvarchar(200) NOT NULL,
    ActionAssemblyName nvarchar(200) NOT NULL,
    ActionClass nvarchar(200) NOT NULL
);

INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.workflowstep', N'CMS_WorkflowStep');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.workflowaction', N'CMS_WorkflowAction');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.document', N'CMS_Document');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.attachment', N'CMS_Attachment');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.relationship', N'CMS_Relationship');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.root', N'');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.folder', N'');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.file', N'CONTENT_File');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.blog', N'CONTENT_Blog');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.blogpost', N'CONTENT_BlogPost');

-- Classes of the documents matching the condition (TreeProvider.SelectNodes).
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.document.selectclasses', N'SELECT DISTINCT ClassName, ClassTableName FROM View_CMS_Tree_Joined WHERE ##WHERE##');

INSERT INTO CMS_Tree (NodeAliasPath, NodeName, NodeAlias, NodeClassID, NodeParentID, NodeLevel, NodeSiteID) SELECT N'/', N'Default', N'', ClassID, NULL, 0, 1 FROM CMS_Class WHERE ClassName = N'cms.root';
INSERT INTO CMS_Document (DocumentName, DocumentCulture, DocumentNodeID) VALUES (N'Default', N'en-US', 1);
INSERT INTO CMS_SettingsKey (KeyName, KeyValue, SiteID) VALUES (N'CMSDefaultCultureCode', N'en-US', 1);
INSERT INTO CMS_SettingsKey (KeyName, KeyValue, SiteID) VALUES (N'CMSCombineWithDefaultCulture', N'False', 1);

-- Context resolver and CMS macro methods (issue 5, 001): transformations of the classes
-- (013 TransformationInfo, read by the ApplyTransformation/Transform macro methods).
CREATE TABLE CMS_Transformation (
    TransformationID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TransformationName nvarchar(100) NOT NULL,
    TransformationClassID int NOT NULL,
    TransformationCode nvarchar(4000) NULL,
    TransformationType nvarchar(50) NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.transformation', N'CMS_Transformation');

-- Online marketing and web analytics (issue 8, 017 and 042): contacts (site ones, and global ones with no
-- site into which site contacts are merged), contact groups with their dynamic conditions and members,
-- contact and account statuses, contact roles, activities, AB tests with their variants, conversions,
-- and statistics (site, code, object, culture) with their day hits.
CREATE TABLE OM_Contact (
    ContactID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ContactFirstName nvarchar(100) NULL,
    ContactLastName nvarchar(100) NULL,
    ContactEmail nvarchar(254) NULL,
    ContactBounces int NULL,
    ContactSiteID int NULL,
    ContactCreated datetime NULL,
    ContactIsAnonymous bit NULL,
    ContactLastLogon datetime NULL,
    ContactLastModified datetime NULL,
    ContactGlobalContactID int NULL,
    ContactMergedWithContactID int NULL,
    ContactMergedWhen datetime NULL,
    ContactSalesForceLeadID nvarchar(18) NULL,
    ContactEmailOptOut bit NULL,
    ContactLastActivity datetime NULL,
    ContactCompanyEmployees int NULL
);
CREATE TABLE OM_ContactGroup (
    ContactGroupID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ContactGroupName nvarchar(200) NOT NULL,
    ContactGroupSiteID int NULL,
    ContactGroupDynamicCondition nvarchar(4000) NULL
);
CREATE TABLE OM_ContactGroupMember (
    ContactGroupMemberID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ContactGroupMemberContactGroupID int NOT NULL,
    ContactGroupMemberRelatedID int NOT NULL
);
CREATE TABLE OM_ContactStatus (
    ContactStatusID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ContactStatusName nvarchar(200) NOT NULL,
    ContactStatusDisplayName nvarchar(200) NOT NULL,
    ContactStatusSiteID int NULL
);
CREATE TABLE OM_AccountStatus (
    AccountStatusID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    AccountStatusName nvarchar(200) NOT NULL,
    AccountStatusDisplayName nvarchar(200) NOT NULL,
    AccountStatusSiteID int NULL
);
CREATE TABLE OM_ContactRole (
    ContactRoleID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ContactRoleName nvarchar(200) NOT NULL,
    ContactRoleDisplayName nvarchar(200) NOT NULL,
    ContactRoleSiteID int NULL
);
CREATE TABLE OM_Activity (
    ActivityID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ActivityCreated datetime NULL,
    ActivityType nvarchar(250) NOT NULL,
    ActivityActiveContactID int NOT NULL,
    ActivityOriginalContactID int NOT NULL,
    ActivitySiteID int NOT NULL,
    ActivityTitle nvarchar(250) NULL,
    ActivityItemID int NULL,
    ActivityURL nvarchar(1000) NULL,
    ActivityNodeID int NULL,
    ActivityItemDetailID int NULL,
    ActivityValue nvarchar(250) NULL,
    ActivityIPAddress nvarchar(100) NULL,
    ActivityCampaign nvarchar(200) NULL,
    ActivityURLReferrer nvarchar(1000) NULL,
    ActivityCulture nvarchar(10) NULL
);
CREATE TABLE OM_ABTest (
    ABTestID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ABTestName nvarchar(50) NOT NULL,
    ABTestSiteID int NOT NULL,
    ABTestOpenFrom datetime NULL,
    ABTestOpenTo datetime NULL
);
CREATE TABLE OM_ABVariant (
    ABVariantID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ABVariantTestID int NOT NULL,
    ABVariantName nvarchar(50) NOT NULL,
    ABVariantPath nvarchar(450) NULL
);
CREATE TABLE Analytics_Conversion (
    ConversionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ConversionName nvarchar(200) NOT NULL,
    ConversionDisplayName nvarchar(200) NOT NULL,
    ConversionSiteID int NOT NULL
);
CREATE TABLE Analytics_Statistics (
    StatisticsID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StatisticsSiteID int NOT NULL,
    StatisticsCode nvarchar(400) NOT NULL,
    StatisticsObjectName nvarchar(450) NOT NULL,
    StatisticsObjectCulture nvarchar(10) NOT NULL
);
CREATE TABLE Analytics_DayHits (
    HitsID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    HitsStatisticsID int NOT NULL,
    HitsStartTime datetime NOT NULL,
    HitsEndTime datetime NOT NULL,
    HitsCount int NOT NULL,
    HitsValue float NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.contact', N'OM_Contact');
-- The contact form (024 ContactFormInfoProvider): the fields a SalesForce lead mapping can write
UPDATE CMS_Class SET ClassFormDefinition = N'<form><field column="ContactFirstName" columntype="text" /><field column="ContactLastName" columntype="text" /><field column="ContactEmailOptOut" columntype="boolean" /><field column="ContactLastActivity" columntype="datetime" /><field column="ContactCompanyEmployees" columntype="integer" minvalue="0" /><field column="ContactLastLogon" columntype="datetime" /></form>' WHERE ClassName = N'om.contact';
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.contactgroup', N'OM_ContactGroup');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.contactgroupmember', N'OM_ContactGroupMember');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.contactstatus', N'OM_ContactStatus');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.accountstatus', N'OM_AccountStatus');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.contactrole', N'OM_ContactRole');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.activity', N'OM_Activity');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.abtest', N'OM_ABTest');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'om.abvariant', N'OM_ABVariant');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'analytics.conversion', N'Analytics_Conversion');
-- The activities @FromID..@ToID of contacts merged into another contact go to that contact.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'om.activity.updatemerged', N'UPDATE OM_Activity SET ActivityActiveContactID = (SELECT ContactMergedWithContactID FROM OM_Contact WHERE ContactID = ActivityOriginalContactID) WHERE ActivityID >= @FromID AND ActivityID <= @ToID AND ActivityOriginalContactID IN (SELECT ContactID FROM OM_Contact WHERE ContactMergedWithContactID IS NOT NULL)');
-- Adds @Hits and @Value to the day hits starting @Start of the statistics (site, code, object, culture), creating both when missing.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'analytics.statistics.savelog', N'INSERT INTO Analytics_Statistics (StatisticsSiteID, StatisticsCode, StatisticsObjectName, StatisticsObjectCulture) SELECT @SiteID, @Code, @ObjectName, @Culture WHERE NOT EXISTS (SELECT 1 FROM Analytics_Statistics WHERE StatisticsSiteID = @SiteID AND StatisticsCode = @Code AND StatisticsObjectName = @ObjectName AND StatisticsObjectCulture = @Culture); UPDATE Analytics_DayHits SET HitsCount = HitsCount + @Hits, HitsValue = HitsValue + @Value WHERE HitsStartTime = @Start AND HitsStatisticsID IN (SELECT StatisticsID FROM Analytics_Statistics WHERE StatisticsSiteID = @SiteID AND StatisticsCode = @Code AND StatisticsObjectName = @ObjectName AND StatisticsObjectCulture = @Culture); INSERT INTO Analytics_DayHits (HitsStatisticsID, HitsStartTime, HitsEndTime, HitsCount, HitsValue) SELECT StatisticsID, @Start, @End, @Hits, @Value FROM Analytics_Statistics WHERE StatisticsSiteID = @SiteID AND StatisticsCode = @Code AND StatisticsObjectName = @ObjectName AND StatisticsObjectCulture = @Culture AND NOT EXISTS (SELECT 1 FROM Analytics_DayHits WHERE HitsStatisticsID = StatisticsID AND HitsStartTime = @Start)');
-- Removes the day hits overlapping @From..@To of the site's statistics matching the where condition, then those statistics left without hits.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'analytics.statistics.removeanalyticsdata', N'DELETE FROM Analytics_DayHits WHERE HitsEndTime > @From AND HitsStartTime <= @To AND HitsStatisticsID IN (SELECT StatisticsID FROM Analytics_Statistics WHERE StatisticsSiteID = @SiteID AND (##WHERE##)); DELETE FROM Analytics_Statistics WHERE StatisticsSiteID = @SiteID AND (##WHERE##) AND NOT EXISTS (SELECT 1 FROM Analytics_DayHits WHERE HitsStatisticsID = StatisticsID)');
-- Activity log processor (017), every minute while the CMS.OnlineMarketing module is loaded; the rules of the
-- contacts to delete (042 WhereAssembler, per site), all off.
INSERT INTO CMS_ScheduledTask (TaskName, TaskDisplayName, TaskNextRunTime, TaskEnabled, TaskSiteID, TaskAssemblyName, TaskClass, TaskInterval)
    VALUES (N'ProcessActivityLog', N'Process the activity log files', '2024-01-01 00:00:00', 1, NULL, N'CMS.WebAnalytics', N'CMS.WebAnalytics.ActivityLogProcessor', N'minute;2024-01-01T00:00:00;1');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactCreatedBefore', N'0');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactIsAnonymous', N'0');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactLastLogon', N'0');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactLastModified', N'0');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactMergedGlobal', N'False');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactMergedSite', N'False');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactMergedWhen', N'0');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSLastActivityOlderThan', N'0');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSContactCustomQuery', N'');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSEnableIPLogging', N'False');
-- Newsletters (issue 11): contact group members with an e-mail above @LastMemberID, without the blocked ones while
-- bounce monitoring is on; a contact's bounced mails.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'om.contactgroupmember.selectmemberids', N'SELECT ##TOPN## C.ContactID FROM OM_Contact C WHERE C.ContactID IN (SELECT ContactGroupMemberRelatedID FROM OM_ContactGroupMember WHERE ContactGroupMemberContactGroupID = @ContactGroupID) AND C.ContactID > @LastMemberID AND C.ContactEmail IS NOT NULL AND C.ContactEmail <> '''' AND NOT (@MonitoringEnabled = 1 AND @BounceLimit > 0 AND COALESCE(C.ContactBounces, 0) >= @BounceLimit) ORDER BY C.ContactID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'om.contact.setbounces', N'UPDATE OM_Contact SET ContactBounces = @Bounces WHERE ContactID = @ID');

-- Portal engine (issue 12, 013 and 040): inline controls and the sites they are assigned to, web parts in nested
-- categories, cultures of the sites (CMS_Culture, CMS_SiteCulture), form controls (006, 007).
CREATE TABLE CMS_InlineControl (
    ControlID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ControlName nvarchar(200) NOT NULL,
    ControlDisplayName nvarchar(200) NOT NULL,
    ControlFileName nvarchar(400) NULL,
    ControlDescription nvarchar(4000) NULL,
    ControlGUID uniqueidentifier NULL,
    ControlLastModified datetime NULL,
    ControlResourceID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'CMS.InlineControl', N'CMS_InlineControl');
CREATE TABLE CMS_InlineControlSite (
    ControlID int NOT NULL,
    SiteID int NOT NULL
);
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.InlineControl.SelectControlsForSite', N'SELECT ##TOPN## ##COLUMNS## FROM CMS_InlineControl AS Control WHERE ControlID IN (SELECT ControlID FROM CMS_InlineControlSite WHERE SiteID = @SiteID) AND ##WHERE## ORDER BY ##ORDERBY##');
CREATE TABLE CMS_WebPartCategory (
    CategoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CategoryName nvarchar(100) NULL,
    CategoryDisplayName nvarchar(100) NOT NULL,
    CategoryParentID int NULL,
    CategoryGUID uniqueidentifier NULL,
    CategoryLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.webpartcategory', N'CMS_WebPartCategory');
CREATE TABLE CMS_WebPart (
    WebPartID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    WebPartName nvarchar(100) NOT NULL,
    WebPartDisplayName nvarchar(100) NOT NULL,
    WebPartCategoryID int NULL,
    WebPartProperties nvarchar(4000) NULL,
    WebPartGUID uniqueidentifier NULL,
    WebPartLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.webpart', N'CMS_WebPart');
CREATE TABLE CMS_Culture (
    CultureID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CultureName nvarchar(200) NOT NULL,
    CultureCode nvarchar(50) NOT NULL,
    CultureShortName nvarchar(200) NOT NULL,
    CultureAlias nvarchar(100) NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.culture', N'CMS_Culture');
CREATE TABLE CMS_SiteCulture (
    SiteID int NOT NULL,
    CultureID int NOT NULL
);
INSERT INTO CMS_Culture (CultureName, CultureCode, CultureShortName) VALUES (N'English - United States', N'en-US', N'English');
INSERT INTO CMS_SiteCulture (SiteID, CultureID) VALUES (1, 1);
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.culture.selectsitecultures', N'SELECT C.* FROM CMS_Culture C INNER JOIN CMS_SiteCulture SC ON SC.CultureID = C.CultureID INNER JOIN CMS_Site S ON S.SiteID = SC.SiteID WHERE S.SiteName = @SiteName ORDER BY C.CultureName');
CREATE TABLE CMS_FormUserControl (
    UserControlID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserControlCodeName nvarchar(200) NOT NULL,
    UserControlDisplayName nvarchar(200) NOT NULL,
    UserControlFileName nvarchar(400) NULL,
    UserControlParameters nvarchar(4000) NULL,
    UserControlParentID int NULL,
    UserControlGUID uniqueidentifier NULL,
    UserControlLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.formusercontrol', N'CMS_FormUserControl');
CREATE TABLE CMS_AlternativeForm (
    FormID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    FormName nvarchar(100) NOT NULL,
    FormDisplayName nvarchar(100) NOT NULL,
    FormClassID int NULL,
    FormDefinition nvarchar(4000) NULL,
    FormGUID uniqueidentifier NULL,
    FormLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.alternativeform', N'CMS_AlternativeForm');
-- Menus (049 CMSMenu, CMSTreeMenu): the menu settings of the documents, their URL paths, GUIDs and editable content (013 PageInfo),
-- a linked node's original.
ALTER TABLE CMS_Tree ADD COLUMN NodeLinkedNodeID int NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentGUID uniqueidentifier NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentUrlPath nvarchar(450) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentContent nvarchar(4000) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuCaption nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemHideInNavigation bit NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemInactive bit NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuRedirectUrl nvarchar(450) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuRedirectToFirstChild bit NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuJavascript nvarchar(450) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuClass nvarchar(100) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuClassOver nvarchar(100) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuClassHighlighted nvarchar(100) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuStyle nvarchar(100) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuStyleOver nvarchar(100) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuStyleHighlighted nvarchar(100) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemImage nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemImageOver nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemImageHighlighted nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemLeftImage nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemLeftImageOver nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemLeftImageHighlighted nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemRightImage nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemRightImageOver nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentMenuItemRightImageHighlighted nvarchar(200) NULL;
ALTER TABLE CMS_WebPart ADD COLUMN WebPartFileName nvarchar(200) NULL;
ALTER TABLE CMS_Document ADD COLUMN DocumentCheckedOutByUserID int NULL;

-- E-commerce catalogue, customers and store configuration (issue 15: 030 CMS.CMSEcommerce, CMS.Ecommerce;
-- 084 CMS.Globalization). Class and query names are matched whatever their case (ecommerce.SKU, ecommerce.sku).
CREATE TABLE COM_SKU (
    SKUID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SKUNumber nvarchar(400) NULL,
    SKUName nvarchar(400) NULL,
    SKUDescription nvarchar(400) NULL,
    SKUPrice float NULL,
    SKUEnabled bit NULL,
    SKUDepartmentID int NULL,
    SKUManufacturerID int NULL,
    SKUInternalStatusID int NULL,
    SKUPublicStatusID int NULL,
    SKUSupplierID int NULL,
    SKUAvailableInDays int NULL,
    SKUGUID uniqueidentifier NULL,
    SKUImagePath nvarchar(400) NULL,
    SKUWeight float NULL,
    SKUWidth float NULL,
    SKUDepth float NULL,
    SKUHeight float NULL,
    SKUAvailableItems int NULL,
    SKUSellOnlyAvailable bit NULL,
    SKUCustomData nvarchar(4000) NULL,
    SKUOptionCategoryID int NULL,
    SKUOrder int NULL,
    SKULastModified datetime NULL,
    SKUCreated datetime NULL,
    SKUSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.sku', N'COM_SKU');
CREATE TABLE COM_Department (
    DepartmentID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    DepartmentName nvarchar(400) NULL,
    DepartmentDisplayName nvarchar(400) NULL,
    DepartmentGUID uniqueidentifier NULL,
    DepartmentLastModified datetime NULL,
    DepartmentSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.department', N'COM_Department');
CREATE TABLE COM_Manufacturer (
    ManufacturerID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ManufacturerName nvarchar(400) NULL,
    ManufacturerDisplayName nvarchar(400) NULL,
    ManufacturerEnabled bit NULL,
    ManufacturerGUID uniqueidentifier NULL,
    ManufacturerLastModified datetime NULL,
    ManufacturerSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.manufacturer', N'COM_Manufacturer');
CREATE TABLE COM_Supplier (
    SupplierID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SupplierName nvarchar(400) NULL,
    SupplierDisplayName nvarchar(400) NULL,
    SupplierEnabled bit NULL,
    SupplierGUID uniqueidentifier NULL,
    SupplierLastModified datetime NULL,
    SupplierSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.supplier', N'COM_Supplier');
CREATE TABLE COM_InternalStatus (
    InternalStatusID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    InternalStatusName nvarchar(400) NULL,
    InternalStatusDisplayName nvarchar(400) NULL,
    InternalStatusEnabled bit NULL,
    InternalStatusGUID uniqueidentifier NULL,
    InternalStatusLastModified datetime NULL,
    InternalStatusSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.internalstatus', N'COM_InternalStatus');
CREATE TABLE COM_PublicStatus (
    PublicStatusID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    PublicStatusName nvarchar(400) NULL,
    PublicStatusDisplayName nvarchar(400) NULL,
    PublicStatusEnabled bit NULL,
    PublicStatusGUID uniqueidentifier NULL,
    PublicStatusLastModified datetime NULL,
    PublicStatusSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.publicstatus', N'COM_PublicStatus');
CREATE TABLE COM_OptionCategory (
    CategoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CategoryName nvarchar(400) NULL,
    CategoryDisplayName nvarchar(400) NULL,
    CategoryEnabled bit NULL,
    CategorySelectionType nvarchar(400) NULL,
    CategoryDefaultOptions nvarchar(400) NULL,
    CategoryDescription nvarchar(400) NULL,
    CategoryGUID uniqueidentifier NULL,
    CategoryLastModified datetime NULL,
    CategorySiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.optioncategory', N'COM_OptionCategory');
CREATE TABLE COM_Currency (
    CurrencyID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CurrencyName nvarchar(400) NULL,
    CurrencyDisplayName nvarchar(400) NULL,
    CurrencyCode nvarchar(400) NULL,
    CurrencyRoundTo int NULL,
    CurrencyEnabled bit NULL,
    CurrencyFormatString nvarchar(400) NULL,
    CurrencyIsMain bit NULL,
    CurrencyGUID uniqueidentifier NULL,
    CurrencyLastModified datetime NULL,
    CurrencySiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.currency', N'COM_Currency');
CREATE TABLE COM_ExchangeTable (
    ExchangeTableID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ExchangeTableDisplayName nvarchar(400) NULL,
    ExchangeTableValidFrom datetime NULL,
    ExchangeTableValidTo datetime NULL,
    ExchangeTableGUID uniqueidentifier NULL,
    ExchangeTableLastModified datetime NULL,
    ExchangeTableSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.exchangetable', N'COM_ExchangeTable');
CREATE TABLE COM_CurrencyExchangeRate (
    ExchagneRateID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ExchangeTableID int NULL,
    ExchangeRateToCurrencyID int NULL,
    ExchangeRateValue float NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.exchangerate', N'COM_CurrencyExchangeRate');
CREATE TABLE COM_TaxClass (
    TaxClassID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaxClassName nvarchar(400) NULL,
    TaxClassDisplayName nvarchar(400) NULL,
    TaxClassZeroIfIDSupplied bit NULL,
    TaxClassGUID uniqueidentifier NULL,
    TaxClassLastModified datetime NULL,
    TaxClassSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.taxclass', N'COM_TaxClass');
CREATE TABLE COM_TaxClassCountry (
    TaxClassCountryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaxClassID int NULL,
    CountryID int NULL,
    TaxValue float NULL,
    IsFlatValue bit NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.taxclasscountry', N'COM_TaxClassCountry');
CREATE TABLE COM_TaxClassState (
    TaxClassStateID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaxClassID int NULL,
    StateID int NULL,
    TaxValue float NULL,
    IsFlatValue bit NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.taxclassstate', N'COM_TaxClassState');
CREATE TABLE COM_ShippingOption (
    ShippingOptionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ShippingOptionName nvarchar(400) NULL,
    ShippingOptionDisplayName nvarchar(400) NULL,
    ShippingOptionCharge float NULL,
    ShippingOptionEnabled bit NULL,
    ShippingOptionGUID uniqueidentifier NULL,
    ShippingOptionLastModified datetime NULL,
    ShippingOptionSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.shippingoption', N'COM_ShippingOption');
CREATE TABLE COM_Customer (
    CustomerID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CustomerFirstName nvarchar(400) NULL,
    CustomerLastName nvarchar(400) NULL,
    CustomerEmail nvarchar(400) NULL,
    CustomerPhone nvarchar(400) NULL,
    CustomerFax nvarchar(400) NULL,
    CustomerCompany nvarchar(400) NULL,
    CustomerUserID int NULL,
    CustomerPreferredCurrencyID int NULL,
    CustomerPreferredShippingOptionID int NULL,
    CustomerCountryID int NULL,
    CustomerEnabled bit NULL,
    CustomerPrefferedPaymentOptionID int NULL,
    CustomerStateID int NULL,
    CustomerGUID uniqueidentifier NULL,
    CustomerTaxRegistrationID nvarchar(400) NULL,
    CustomerOrganizationID nvarchar(400) NULL,
    CustomerLastModified datetime NULL,
    CustomerSiteID int NULL,
    CustomerCreated datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.customer', N'COM_Customer');
-- Credit events of customers (issue 17: 030 CreditEventInfo): the credit is the sum of EventCreditChange.
CREATE TABLE COM_CustomerCreditHistory (
    EventID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    EventName nvarchar(200) NULL,
    EventCreditChange float NULL,
    EventDate datetime NULL,
    EventDescription nvarchar(4000) NULL,
    EventCustomerID int NULL,
    EventCreditGUID uniqueidentifier NULL,
    EventCreditLastModified datetime NULL,
    EventSiteID int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.customercredithistory', N'COM_CustomerCreditHistory');
CREATE TABLE COM_Address (
    AddressID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    AddressName nvarchar(400) NULL,
    AddressLine1 nvarchar(400) NULL,
    AddressLine2 nvarchar(400) NULL,
    AddressCity nvarchar(400) NULL,
    AddressZip nvarchar(400) NULL,
    AddressPhone nvarchar(400) NULL,
    AddressCustomerID int NULL,
    AddressCountryID int NULL,
    AddressStateID int NULL,
    AddressIsBilling bit NULL,
    AddressEnabled bit NULL,
    AddressPersonalName nvarchar(400) NULL,
    AddressIsShipping bit NULL,
    AddressIsCompany bit NULL,
    AddressGUID uniqueidentifier NULL,
    AddressLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.address', N'COM_Address');
CREATE TABLE COM_VolumeDiscount (
    VolumeDiscountID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    VolumeDiscountSKUID int NULL,
    VolumeDiscountMinCount int NULL,
    VolumeDiscountValue float NULL,
    VolumeDiscountIsFlatValue bit NULL,
    VolumeDiscountGUID uniqueidentifier NULL,
    VolumeDiscountLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.volumediscount', N'COM_VolumeDiscount');
CREATE TABLE CMS_Country (
    CountryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CountryDisplayName nvarchar(400) NULL,
    CountryName nvarchar(400) NULL,
    CountryTwoLetterCode nvarchar(400) NULL,
    CountryThreeLetterCode nvarchar(400) NULL,
    CountryGUID uniqueidentifier NULL,
    CountryLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.country', N'CMS_Country');
CREATE TABLE CMS_State (
    StateID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StateDisplayName nvarchar(400) NULL,
    StateName nvarchar(400) NULL,
    StateCode nvarchar(400) NULL,
    CountryID int NULL,
    StateGUID uniqueidentifier NULL,
    StateLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.state', N'CMS_State');
CREATE TABLE COM_ShoppingCart (
    ShoppingCartID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ShoppingCartGUID uniqueidentifier NULL,
    ShoppingCartUserID int NULL,
    ShoppingCartSiteID int NULL,
    ShoppingCartLastUpdate datetime NULL,
    ShoppingCartCurrencyID int NULL,
    ShoppingCartPaymentOptionID int NULL,
    ShoppingCartShippingOptionID int NULL,
    ShoppingCartDiscountCouponID int NULL,
    ShoppingCartBillingAddressID int NULL,
    ShoppingCartShippingAddressID int NULL,
    ShoppingCartCustomerID int NULL,
    ShoppingCartNote nvarchar(400) NULL,
    ShoppingCartCompanyAddressID int NULL,
    ShoppingCartCustomData nvarchar(4000) NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.shoppingcart', N'COM_ShoppingCart');
CREATE TABLE COM_ShoppingCartSKU (
    CartItemID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ShoppingCartID int NULL,
    SKUID int NULL,
    CartItemUnits int NULL,
    CartItemCustomData nvarchar(4000) NULL,
    CartItemGUID uniqueidentifier NULL,
    CartItemParentGUID uniqueidentifier NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.shoppingcartitem', N'COM_ShoppingCartSKU');
CREATE TABLE COM_SKUTaxClasses (
    SKUTaxClassID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SKUID int NOT NULL,
    TaxClassID int NOT NULL
);
CREATE TABLE COM_SKUOptionCategory (
    SKUOptionCategoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SKUID int NOT NULL,
    CategoryID int NOT NULL
);
CREATE TABLE COM_SKUDiscountCoupon (
    SKUDiscountCouponID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SKUID int NOT NULL,
    DiscountCouponID int NOT NULL
);
CREATE TABLE COM_UserDepartment (
    UserDepartmentID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    DepartmentID int NOT NULL
);
CREATE TABLE COM_DepartmentTaxClass (
    DepartmentTaxClassID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    DepartmentID int NOT NULL,
    TaxClassID int NOT NULL
);
CREATE TABLE COM_ShippingOptionTaxClass (
    ShippingOptionTaxClassID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ShippingOptionID int NOT NULL,
    TaxClassID int NOT NULL
);
CREATE TABLE COM_DiscountLevelDepartment (
    DiscountLevelDepartmentID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    DiscountLevelID int NOT NULL,
    DepartmentID int NOT NULL
);
CREATE TABLE COM_Wishlist (
    WishlistID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    SKUID int NOT NULL,
    SiteID int NULL
);
CREATE TABLE COM_DiscountCoupon (
    DiscountCouponID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    DiscountCouponDisplayName nvarchar(200) NULL,
    DiscountCouponIsExcluded bit NULL,
    DiscountCouponValidFrom datetime NULL,
    DiscountCouponValidTo datetime NULL,
    DiscountCouponValue float NULL,
    DiscountCouponIsFlatValue bit NULL,
    DiscountCouponCode nvarchar(200) NULL,
    DiscountCouponGUID uniqueidentifier NULL,
    DiscountCouponLastModified datetime NULL,
    DiscountCouponSiteID int NULL
);
CREATE TABLE COM_DiscountLevel (
    DiscountLevelID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    DiscountLevelDisplayName nvarchar(200) NULL,
    DiscountLevelName nvarchar(200) NULL,
    DiscountLevelValue float NULL,
    DiscountLevelEnabled bit NULL,
    DiscountLevelValidFrom datetime NULL,
    DiscountLevelValidTo datetime NULL,
    DiscountLevelGUID uniqueidentifier NULL,
    DiscountLevelLastModified datetime NULL,
    DiscountLevelSiteID int NULL
);
CREATE TABLE CMS_SearchTask (
    SearchTaskID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SearchTaskType nvarchar(100) NOT NULL,
    SearchTaskObjectType nvarchar(100) NULL,
    SearchTaskField nvarchar(200) NULL,
    SearchTaskValue nvarchar(600) NULL,
    SearchTaskCreated datetime NOT NULL
);
ALTER TABLE CMS_Class ADD ClassSKUMappings nvarchar(400) NULL;
ALTER TABLE CMS_Site ADD SiteStoreShippingFreeLimit float NULL;
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.skutaxclass', N'COM_SKUTaxClasses');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.departmenttaxclass', N'COM_DepartmentTaxClass');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.shippingoptiontaxclass', N'COM_ShippingOptionTaxClass');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.discountleveldepartment', N'COM_DiscountLevelDepartment');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.discountcoupon', N'COM_DiscountCoupon');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.discountlevel', N'COM_DiscountLevel');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.address.selectByName', N'SELECT * FROM COM_Address WHERE AddressName = @AddressName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.address.checkdependencies', N'SELECT TOP 1 ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartBillingAddressID = @ID OR ShoppingCartShippingAddressID = @ID OR ShoppingCartCompanyAddressID = @ID UNION SELECT TOP 1 OrderID FROM COM_Order WHERE OrderBillingAddressID = @ID OR OrderShippingAddressID = @ID OR OrderCompanyAddressID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.SelectByTaxClassName', N'SELECT * FROM COM_TaxClass WHERE TaxClassName = @TaxClassName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.removedependences', N'DELETE FROM COM_SKUTaxClasses WHERE TaxClassID = @TaxClassID; DELETE FROM COM_TaxClassCountry WHERE TaxClassID = @TaxClassID; DELETE FROM COM_TaxClassState WHERE TaxClassID = @TaxClassID; DELETE FROM COM_DepartmentTaxClass WHERE TaxClassID = @TaxClassID; DELETE FROM COM_ShippingOptionTaxClass WHERE TaxClassID = @TaxClassID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.SelectTaxClassProductRelation', N'SELECT * FROM COM_SKUTaxClasses WHERE SKUID = @SKUID AND TaxClassID = @TaxClassID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.CheckDependencies', N'SELECT TOP 1 SKUID FROM COM_SKUTaxClasses WHERE TaxClassID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selecttaxclasses', N'SELECT COM_SKUTaxClasses.SKUID, COM_TaxClass.TaxClassID, COM_TaxClass.TaxClassDisplayName, COM_TaxClass.TaxClassZeroIfIDSupplied, COM_TaxClassCountry.TaxValue, COM_TaxClassCountry.IsFlatValue, NULL AS StateID FROM COM_SKUTaxClasses JOIN COM_TaxClass ON COM_TaxClass.TaxClassID = COM_SKUTaxClasses.TaxClassID JOIN COM_TaxClassCountry ON COM_TaxClassCountry.TaxClassID = COM_TaxClass.TaxClassID AND COM_TaxClassCountry.CountryID = @CountryID WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectstatetaxclasses', N'SELECT COM_SKUTaxClasses.SKUID, COM_TaxClassState.StateID, COM_TaxClass.TaxClassID, COM_TaxClass.TaxClassDisplayName, COM_TaxClass.TaxClassZeroIfIDSupplied, COM_TaxClassState.TaxValue, COM_TaxClassState.IsFlatValue FROM COM_SKUTaxClasses JOIN COM_TaxClass ON COM_TaxClass.TaxClassID = COM_SKUTaxClasses.TaxClassID JOIN COM_TaxClassState ON COM_TaxClassState.TaxClassID = COM_TaxClass.TaxClassID JOIN CMS_State ON CMS_State.StateID = COM_TaxClassState.StateID AND CMS_State.CountryID = @CountryID WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.selectSKUTaxClasses', N'SELECT COM_TaxClass.* FROM COM_TaxClass JOIN COM_SKUTaxClasses ON COM_SKUTaxClasses.TaxClassID = COM_TaxClass.TaxClassID WHERE COM_SKUTaxClasses.SKUID = @SKUID ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.selectDepartmentTaxClass', N'SELECT COM_TaxClass.* FROM COM_TaxClass JOIN COM_DepartmentTaxClass ON COM_DepartmentTaxClass.TaxClassID = COM_TaxClass.TaxClassID WHERE COM_DepartmentTaxClass.DepartmentID = @DepartmentID ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.selecttaxes', N'SELECT T.TaxClassID, T.TaxClassDisplayName, T.TaxClassZeroIfIDSupplied, COALESCE(S.TaxValue, C.TaxValue) AS TaxValue, COALESCE(S.IsFlatValue, C.IsFlatValue) AS IsFlatValue FROM COM_SKUTaxClasses ST JOIN COM_TaxClass T ON T.TaxClassID = ST.TaxClassID LEFT JOIN COM_TaxClassState S ON S.TaxClassID = T.TaxClassID AND S.StateID = @StateID LEFT JOIN COM_TaxClassCountry C ON C.TaxClassID = T.TaxClassID AND C.CountryID = @CountryID WHERE ST.SKUID = @SKUID AND (S.TaxClassID IS NOT NULL OR C.TaxClassID IS NOT NULL)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.selectTaxClassCountries', N'SELECT CMS_Country.CountryID, CMS_Country.CountryDisplayName, C.TaxValue, C.IsFlatValue FROM CMS_Country LEFT JOIN COM_TaxClassCountry C ON C.CountryID = CMS_Country.CountryID AND C.TaxClassID = @TaxClassID ORDER BY CMS_Country.CountryDisplayName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclasscountry.select', N'SELECT * FROM COM_TaxClassCountry WHERE CountryID = @CountryID AND TaxClassID = @TaxClassID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclasscountry.delete', N'DELETE FROM COM_TaxClassCountry WHERE CountryID = @CountryID AND TaxClassID = @TaxClassID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.country.selectcountrieswithstates', N'SELECT * FROM CMS_Country WHERE CountryID IN (SELECT CountryID FROM CMS_State) ORDER BY CountryDisplayName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclassstate.selectTaxClassStates', N'SELECT CMS_State.StateID, CMS_State.StateDisplayName, S.TaxValue, S.IsFlatValue FROM CMS_State LEFT JOIN COM_TaxClassState S ON S.StateID = CMS_State.StateID AND S.TaxClassID = @TaxClassID WHERE CMS_State.CountryID = @CountryID ORDER BY CMS_State.StateDisplayName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclassstate.delete', N'DELETE FROM COM_TaxClassState WHERE StateID = @StateID AND TaxClassID = @TaxClassID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclassstate.select', N'SELECT * FROM COM_TaxClassState WHERE StateID = @StateID AND TaxClassID = @TaxClassID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.customer.DeleteDependencies', N'DELETE FROM COM_Address WHERE AddressCustomerID = @Id; DELETE FROM COM_ShoppingCartSKU WHERE ShoppingCartID IN (SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartCustomerID = @Id); DELETE FROM COM_ShoppingCart WHERE ShoppingCartCustomerID = @Id');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.customer.CheckDependencies', N'SELECT TOP 1 AddressID FROM COM_Address WHERE AddressCustomerID = @Id UNION SELECT TOP 1 OrderID FROM COM_Order WHERE OrderCustomerID = @Id');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'Ecommerce.Customer.selectlist', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT COM_Customer.*, CMS_Country.CountryDisplayName, CMS_State.StateDisplayName, CMS_User.UserName FROM COM_Customer LEFT JOIN CMS_Country ON CMS_Country.CountryID = COM_Customer.CustomerCountryID LEFT JOIN CMS_State ON CMS_State.StateID = COM_Customer.CustomerStateID LEFT JOIN CMS_User ON CMS_User.UserID = COM_Customer.CustomerUserID) AS CustomerList WHERE ##WHERE## ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountlevel.selectbycodename', N'SELECT * FROM COM_DiscountLevel WHERE DiscountLevelName = @discountLevelCodeName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountlevel.RemoveDependences', N'DELETE FROM COM_DiscountLevelDepartment WHERE DiscountLevelID = @DiscountLevelID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountlevel.selectdepartments', N'SELECT COM_Department.* FROM COM_Department JOIN COM_DiscountLevelDepartment ON COM_DiscountLevelDepartment.DepartmentID = COM_Department.DepartmentID WHERE COM_DiscountLevelDepartment.DiscountLevelID = @DiscountLevelID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountlevel.checkdependencies', N'SELECT TOP 1 DepartmentID FROM COM_DiscountLevelDepartment WHERE DiscountLevelID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.department.SelectByDepartmentName', N'SELECT * FROM COM_Department WHERE DepartmentName = @DepartmentName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.department.RemoveDependencies', N'DELETE FROM COM_UserDepartment WHERE DepartmentID = @Id; DELETE FROM COM_DepartmentTaxClass WHERE DepartmentID = @Id; DELETE FROM COM_DiscountLevelDepartment WHERE DepartmentID = @Id');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.department.selectuserdepartment', N'SELECT * FROM COM_UserDepartment WHERE DepartmentID = @DepartmentID AND UserID = @UserID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.department.selectuserdepartments', N'SELECT COM_Department.* FROM COM_Department JOIN COM_UserDepartment ON COM_UserDepartment.DepartmentID = COM_Department.DepartmentID WHERE COM_UserDepartment.UserID = @Id ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.department.CheckDependencies', N'SELECT TOP 1 SKUID FROM COM_SKU WHERE SKUDepartmentID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'Ecommerce.ShippingOption.SelectByShippingOptionName', N'SELECT * FROM COM_ShippingOption WHERE ShippingOptionName = @ShippingOptionName AND COALESCE(ShippingOptionSiteID, 0) = COALESCE(@SiteID, 0)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shippingoption.removedependencies', N'DELETE FROM COM_ShippingOptionTaxClass WHERE ShippingOptionID = @ShippingOptionId');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.ShippingOption.CheckDependencies', N'SELECT TOP 1 ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartShippingOptionID = @ID UNION SELECT TOP 1 CustomerID FROM COM_Customer WHERE CustomerPreferredShippingOptionID = @ID UNION SELECT TOP 1 OrderID FROM COM_Order WHERE OrderShippingOptionID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.internalstatus.SelectByInternalStatusName', N'SELECT * FROM COM_InternalStatus WHERE InternalStatusName = @InternalStatusName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.internalstatus.CheckDependencies', N'SELECT TOP 1 SKUID FROM COM_SKU WHERE SKUInternalStatusID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.manufacturer.SelectByManufacturerName', N'SELECT * FROM COM_Manufacturer WHERE ManufacturerName = @ManufacturerName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.manufacturer.checkDependencies', N'SELECT TOP 1 SKUID FROM COM_SKU WHERE SKUManufacturerID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.SKU.SelectBySKUGuid', N'SELECT * FROM COM_SKU WHERE SKUGUID = @SKUGuid');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.SKU.removedependences', N'DELETE FROM COM_SKUTaxClasses WHERE SKUID = @ID; DELETE FROM COM_SKUOptionCategory WHERE SKUID = @ID; DELETE FROM COM_SKUDiscountCoupon WHERE SKUID = @ID; DELETE FROM COM_VolumeDiscount WHERE VolumeDiscountSKUID = @ID; DELETE FROM COM_Wishlist WHERE SKUID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.SKU.CheckDependencies', N'SELECT TOP 1 CartItemID FROM COM_ShoppingCartSKU WHERE SKUID = @ID UNION SELECT TOP 1 OrderItemID FROM COM_OrderItem WHERE OrderItemSKUID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.SKU.selectlist', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT COM_SKU.*, COM_Department.DepartmentDisplayName, COM_Manufacturer.ManufacturerDisplayName, COM_Supplier.SupplierDisplayName, COM_InternalStatus.InternalStatusDisplayName, COM_PublicStatus.PublicStatusDisplayName FROM COM_SKU LEFT JOIN COM_Department ON COM_Department.DepartmentID = COM_SKU.SKUDepartmentID LEFT JOIN COM_Manufacturer ON COM_Manufacturer.ManufacturerID = COM_SKU.SKUManufacturerID LEFT JOIN COM_Supplier ON COM_Supplier.SupplierID = COM_SKU.SKUSupplierID LEFT JOIN COM_InternalStatus ON COM_InternalStatus.InternalStatusID = COM_SKU.SKUInternalStatusID LEFT JOIN COM_PublicStatus ON COM_PublicStatus.PublicStatusID = COM_SKU.SKUPublicStatusID) AS SKUList WHERE ##WHERE## ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.addskutowishlist', N'INSERT INTO COM_Wishlist (UserID, SKUID, SiteID) VALUES (@UserID, @SKUID, @SiteID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.removeskufromwishlist', N'DELETE FROM COM_Wishlist WHERE UserID = @UserID AND SKUID = @SKUID AND COALESCE(SiteID, 0) = COALESCE(@SiteID, 0)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.IsInUserWishlist', N'SELECT * FROM COM_Wishlist WHERE UserID = @UserID AND SKUID = @SKUID AND COALESCE(SiteID, 0) = COALESCE(@SiteID, 0)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.selectwishlistforuser', N'SELECT COM_SKU.* FROM COM_SKU JOIN COM_Wishlist ON COM_Wishlist.SKUID = COM_SKU.SKUID WHERE COM_Wishlist.UserID = @UserID AND COALESCE(COM_Wishlist.SiteID, 0) = COALESCE(@SiteID, 0)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.selectbyoptioncategoryid', N'SELECT ##TOPN## ##COLUMNS## FROM COM_SKU WHERE SKUOptionCategoryID = @OptionCategoryID AND (##WHERE##) ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.InitProductOptionOrders', N'UPDATE COM_SKU SET SKUOrder = R.RowNumber FROM (SELECT SKUID AS RankedID, ROW_NUMBER() OVER (ORDER BY COALESCE(SKUOrder, 0), SKUID) AS RowNumber FROM COM_SKU WHERE SKUOptionCategoryID = @OptionCategoryID) AS R WHERE R.RankedID = COM_SKU.SKUID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.MoveProductOptionUp', N'UPDATE COM_SKU SET SKUOrder = -SKUOrder WHERE SKUOptionCategoryID = @OptionCategoryID AND SKUOrder = (SELECT SKUOrder - 1 FROM COM_SKU WHERE SKUID = @SkuID); UPDATE COM_SKU SET SKUOrder = SKUOrder - 1 WHERE SKUID = @SkuID AND EXISTS (SELECT 1 FROM COM_SKU WHERE SKUOptionCategoryID = @OptionCategoryID AND SKUOrder < 0); UPDATE COM_SKU SET SKUOrder = 1 - SKUOrder WHERE SKUOptionCategoryID = @OptionCategoryID AND SKUOrder < 0');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.MoveProductOptionDown', N'UPDATE COM_SKU SET SKUOrder = -SKUOrder WHERE SKUOptionCategoryID = @OptionCategoryID AND SKUOrder = (SELECT SKUOrder + 1 FROM COM_SKU WHERE SKUID = @SkuID); UPDATE COM_SKU SET SKUOrder = SKUOrder + 1 WHERE SKUID = @SkuID AND EXISTS (SELECT 1 FROM COM_SKU WHERE SKUOptionCategoryID = @OptionCategoryID AND SKUOrder < 0); UPDATE COM_SKU SET SKUOrder = -SKUOrder - 1 WHERE SKUOptionCategoryID = @OptionCategoryID AND SKUOrder < 0');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.optioncategory.selectforsku', N'SELECT COM_OptionCategory.* FROM COM_OptionCategory JOIN COM_SKUOptionCategory ON COM_SKUOptionCategory.CategoryID = COM_OptionCategory.CategoryID WHERE COM_SKUOptionCategory.SKUID = @SKUID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.optioncategory.selectskuoptionscount', N'SELECT COUNT(*) FROM COM_SKU WHERE SKUOptionCategoryID IN (SELECT CategoryID FROM COM_SKUOptionCategory WHERE SKUID = @SKUID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.optioncategory.removedependencies', N'DELETE FROM COM_SKUOptionCategory WHERE CategoryID = @CategoryID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.optioncategory.CheckDependencies', N'SELECT TOP 1 SKUID FROM COM_SKU WHERE SKUOptionCategoryID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.optioncategory.sortalphabetically', N'UPDATE COM_SKU SET SKUOrder = R.RowNumber FROM (SELECT SKUID AS RankedID, ROW_NUMBER() OVER (ORDER BY SKUName, SKUID) AS RowNumber FROM COM_SKU WHERE SKUOptionCategoryID = @CategoryID) AS R WHERE R.RankedID = COM_SKU.SKUID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.optioncategory.selectbyname', N'SELECT * FROM COM_OptionCategory WHERE CategoryName = @CategoryName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.volumediscount.selectforsku', N'SELECT * FROM COM_VolumeDiscount WHERE VolumeDiscountSKUID = @SKUId ORDER BY VolumeDiscountMinCount');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.volumediscount.SelectForSKUUnits', N'SELECT TOP 1 * FROM COM_VolumeDiscount WHERE VolumeDiscountSKUID = @VolumeDiscountSKUID AND VolumeDiscountMinCount <= @Units ORDER BY VolumeDiscountMinCount DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.supplier.selectBySupplierName', N'SELECT * FROM COM_Supplier WHERE SupplierName = @SupplierName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.supplier.CheckDependencies', N'SELECT TOP 1 SKUID FROM COM_SKU WHERE SKUSupplierID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.SelectByDiscountCouponCode', N'SELECT * FROM COM_DiscountCoupon WHERE DiscountCouponCode = @DiscountCouponCode');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.removedependences', N'DELETE FROM COM_SKUDiscountCoupon WHERE DiscountCouponID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.CheckDependencies', N'SELECT TOP 1 ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartDiscountCouponID = @ID UNION SELECT TOP 1 OrderID FROM COM_Order WHERE OrderDiscountCouponID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.GetAllProducts', N'SELECT COM_SKU.* FROM COM_SKU JOIN COM_SKUDiscountCoupon ON COM_SKUDiscountCoupon.SKUID = COM_SKU.SKUID WHERE COM_SKUDiscountCoupon.DiscountCouponID = @ID AND (##WHERE##) ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.SelectCouponProductRelation', N'SELECT * FROM COM_SKUDiscountCoupon WHERE SKUID = @SKUID AND DiscountCouponID = @CouponID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.getcouponcount', N'SELECT COUNT(*) AS CouponCount FROM COM_DiscountCoupon');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.exchangetable.selectByName', N'SELECT * FROM COM_ExchangeTable WHERE ExchangeTableDisplayName = @TableName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.exchangetable.DeleteDependencies', N'DELETE FROM COM_CurrencyExchangeRate WHERE ExchangeTableID = @Id');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.exchangetable.selectRates', N'SELECT * FROM COM_CurrencyExchangeRate WHERE ExchangeTableID = @Id');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.exchangetable.DeleteRates', N'DELETE FROM COM_CurrencyExchangeRate WHERE ExchangeRateToCurrencyID = @CurrId AND ExchangeTableID = @TableId');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.exchangetable.SelectLastValid', N'SELECT TOP 1 * FROM COM_ExchangeTable WHERE ExchangeTableValidFrom <= @CurrentDate AND (ExchangeTableValidTo IS NULL OR ExchangeTableValidTo >= @CurrentDate) ORDER BY ExchangeTableValidFrom DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.exchangetable.SelectLastInvalid', N'SELECT TOP 1 * FROM COM_ExchangeTable ORDER BY ExchangeTableValidTo DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.SelectByCurrencyName', N'SELECT * FROM COM_Currency WHERE CurrencyName = @CurrencyName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.RemoveDependencies', N'DELETE FROM COM_CurrencyExchangeRate WHERE ExchangeRateToCurrencyID = @Id');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.selectallWithExchangeRate', N'SELECT COM_Currency.*, R.ExchagneRateID, R.ExchangeRateValue FROM COM_Currency LEFT JOIN COM_CurrencyExchangeRate R ON R.ExchangeRateToCurrencyID = COM_Currency.CurrencyID AND R.ExchangeTableID = @tableId WHERE COALESCE(COM_Currency.CurrencyIsMain, 0) = 0');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.CheckDependencies', N'SELECT TOP 1 ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartCurrencyID = @ID UNION SELECT TOP 1 CustomerID FROM COM_Customer WHERE CustomerPreferredCurrencyID = @ID UNION SELECT TOP 1 OrderID FROM COM_Order WHERE OrderCurrencyID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.SelectMainCurrency', N'SELECT * FROM COM_Currency WHERE CurrencyIsMain = 1');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.selectlastvalidrate', N'SELECT TOP 1 R.ExchangeRateValue FROM COM_CurrencyExchangeRate R JOIN COM_ExchangeTable T ON T.ExchangeTableID = R.ExchangeTableID WHERE R.ExchangeRateToCurrencyID = @CurrencyID AND T.ExchangeTableValidFrom <= @CurrentDate ORDER BY T.ExchangeTableValidFrom DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.selectlastinvalidrate', N'SELECT TOP 1 R.ExchangeRateValue FROM COM_CurrencyExchangeRate R JOIN COM_ExchangeTable T ON T.ExchangeTableID = R.ExchangeTableID WHERE R.ExchangeRateToCurrencyID = @CurrencyID ORDER BY T.ExchangeTableValidTo DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.selectactualvalidrate', N'SELECT TOP 1 R.ExchangeRateValue FROM COM_CurrencyExchangeRate R JOIN COM_ExchangeTable T ON T.ExchangeTableID = R.ExchangeTableID WHERE R.ExchangeRateToCurrencyID = @ID AND T.ExchangeTableValidFrom <= @Date AND (T.ExchangeTableValidTo IS NULL OR T.ExchangeTableValidTo >= @Date) ORDER BY T.ExchangeTableValidFrom DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.removemaincurrency', N'UPDATE COM_Currency SET CurrencyIsMain = 0');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.recalculatevalues', N'UPDATE COM_CurrencyExchangeRate SET ExchangeRateValue = ExchangeRateValue * @rate WHERE @updateCurrencyExchangeRate = 1; UPDATE COM_SKU SET SKUPrice = ROUND(SKUPrice * @rate, @round) WHERE @updateSKU = 1; UPDATE COM_TaxClassCountry SET TaxValue = ROUND(TaxValue * @rate, @round) WHERE IsFlatValue = 1 AND @updateTaxClass = 1; UPDATE COM_TaxClassState SET TaxValue = ROUND(TaxValue * @rate, @round) WHERE IsFlatValue = 1 AND @updateTaxClass = 1; UPDATE COM_DiscountCoupon SET DiscountCouponValue = ROUND(DiscountCouponValue * @rate, @round) WHERE DiscountCouponIsFlatValue = 1 AND @updateDiscountCoupon = 1; UPDATE COM_VolumeDiscount SET VolumeDiscountValue = ROUND(VolumeDiscountValue * @rate, @round) WHERE VolumeDiscountIsFlatValue = 1 AND @updateVolumeDiscount = 1; UPDATE COM_CustomerCreditHistory SET EventCreditChange = ROUND(EventCreditChange * @rate, @round) WHERE @updateCustomerCreditHistory = 1; UPDATE COM_ShippingOption SET ShippingOptionCharge = ROUND(ShippingOptionCharge * @rate, @round) WHERE @updateShippingOption = 1; UPDATE CMS_Site SET SiteStoreShippingFreeLimit = ROUND(SiteStoreShippingFreeLimit * @rate, @round) WHERE @updateFreeShipping = 1');

-- Stored procedure of the web farm (041 WebSyncHelper.CreateTask): the task, and a row for each enabled
-- server but the current one, or for the target server only
CREATE PROCEDURE Proc_CMS_WebfarmTask_Insert
    @TaskType nvarchar(50), @TaskTextData nvarchar(max), @TaskCreated datetime, @TaskTarget nvarchar(450), @TaskMachineName nvarchar(100),
    @TaskBinary varbinary(max), @TaskIsAnonymous bit, @TargetServerId int, @CurrentServerId int
AS
BEGIN
    DECLARE @TaskID int;
    INSERT INTO CMS_WebFarmTask (TaskType, TaskTextData, TaskCreated, TaskTarget, TaskMachineName, TaskBinaryData, TaskEnabled, TaskIsAnonymous) VALUES (@TaskType, @TaskTextData, @TaskCreated, @TaskTarget, @TaskMachineName, @TaskBinary, 1, @TaskIsAnonymous);
    SET @TaskID = SCOPE_IDENTITY();
    INSERT INTO CMS_WebFarmServerTask (ServerID, TaskID) SELECT ServerID, @TaskID FROM CMS_WebFarmServer WHERE @TaskIsAnonymous = 0 AND ((@TargetServerId = 0 AND ServerEnabled = 1 AND ServerID <> @CurrentServerId) OR ServerID = @TargetServerId);
END

-- Administration UI (issue 13: 016). The categories pages need CMS.Categories on the site, its
-- permission Read and the UI elements Administration.Configuration and Categories of
-- CMS.Administration: editor holds them through the site role CategoryEditors, reader does not.
-- My Desk (CMS.MyDesk) is on the site too.
INSERT INTO CMS_Resource (ResourceName) VALUES (N'CMS.Categories');
INSERT INTO CMS_Resource (ResourceName) VALUES (N'CMS.Administration');
INSERT INTO CMS_Resource (ResourceName) VALUES (N'CMS.MyDesk');
INSERT INTO CMS_ResourceSite (ResourceID, SiteID) SELECT ResourceID, 1 FROM CMS_Resource WHERE ResourceName IN (N'CMS.Categories', N'CMS.MyDesk');
INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT N'Read', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.Categories';
INSERT INTO CMS_UIElement (ElementName, ElementResourceID) SELECT N'Administration.Configuration', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.Administration';
INSERT INTO CMS_UIElement (ElementName, ElementResourceID) SELECT N'Categories', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.Administration';
INSERT INTO CMS_Role (RoleName, SiteID) VALUES (N'CategoryEditors', 1);
INSERT INTO CMS_UserRole (UserID, RoleID) SELECT 3, RoleID FROM CMS_Role WHERE RoleName = N'CategoryEditors';
INSERT INTO CMS_RolePermission (RoleID, PermissionID) SELECT R.RoleID, P.PermissionID FROM CMS_Role R, CMS_Permission P JOIN CMS_Resource RS ON RS.ResourceID = P.ResourceID WHERE R.RoleName = N'CategoryEditors' AND RS.ResourceName = N'CMS.Categories';
INSERT INTO CMS_RoleUIElement (RoleID, ElementID) SELECT R.RoleID, E.ElementID FROM CMS_Role R, CMS_UIElement E JOIN CMS_Resource RS ON RS.ResourceID = E.ElementResourceID WHERE R.RoleName = N'CategoryEditors' AND RS.ResourceName = N'CMS.Administration';

-- Device profiles (013 DeviceContext): the size of the screen images are resized to, by the cookie
-- CMSDeviceProfile naming the profile. None ships.
CREATE TABLE CMS_DeviceProfile (
    ProfileID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ProfileName nvarchar(100) NOT NULL,
    ProfilePreviewWidth int NULL,
    ProfilePreviewHeight int NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.deviceprofile', N'CMS_DeviceProfile');

-- Saved reports (issue 13: 021): the HTML of a report saved by a user; the list joins their users.
CREATE TABLE Reporting_SavedReport (
    SavedReportID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SavedReportReportID int NOT NULL,
    SavedReportGUID uniqueidentifier NOT NULL,
    SavedReportTitle nvarchar(200) NULL,
    SavedReportDate datetime NOT NULL,
    SavedReportHTML ntext NOT NULL,
    SavedReportParameters ntext NULL,
    SavedReportCreatedByUserID int NULL,
    SavedReportLastModified datetime NOT NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'reporting.savedreport', N'Reporting_SavedReport');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'Reporting.SavedReport.selectalljoinuser', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT SR.*, U.UserName, U.FullName FROM Reporting_SavedReport SR LEFT JOIN CMS_User U ON U.UserID = SR.SavedReportCreatedByUserID) AS L WHERE ##WHERE## ORDER BY ##ORDERBY##');

-- Resource strings (issue 13: 067, 036): keys, their texts per UI culture.
CREATE TABLE CMS_UICulture (
    UICultureID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    UICultureName nvarchar(200) NOT NULL,
    UICultureCode nvarchar(50) NOT NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.uiculture', N'CMS_UICulture');
INSERT INTO CMS_UICulture (UICultureName, UICultureCode) VALUES (N'English', N'en-US');
CREATE TABLE CMS_ResourceString (
    StringID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StringKey nvarchar(200) NOT NULL,
    StringIsCustom bit NOT NULL
);
CREATE TABLE CMS_ResourceTranslation (
    TranslationID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TranslationStringID int NOT NULL,
    TranslationText ntext NULL,
    TranslationUICultureID int NOT NULL
);

-- E-commerce carts, checkout and orders (issue 16: 030 ShoppingCartInfoProvider, OrderInfoProvider, order statuses,
-- payment options). A cart's discount level is its customer's (CustomerDiscountLevelID); the invoice is the setting
-- CMSStoreInvoiceTemplate resolved with the cart's data; order e-mails go from CMSStoreSendEmailsFrom to the customer
-- or to CMSStoreSendEmailsTo.
ALTER TABLE COM_Customer ADD CustomerDiscountLevelID int NULL;
CREATE TABLE COM_Order (
    OrderID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    OrderBillingAddressID int NULL,
    OrderShippingAddressID int NULL,
    OrderShippingOptionID int NULL,
    OrderTotalShipping float NULL,
    OrderTotalPrice float NULL,
    OrderTotalTax float NULL,
    OrderDate datetime NULL,
    OrderStatusID int NULL,
    OrderCurrencyID int NULL,
    OrderCustomerID int NULL,
    OrderCreatedByUserID int NULL,
    OrderNote nvarchar(4000) NULL,
    OrderSiteID int NULL,
    OrderPaymentOptionID int NULL,
    OrderInvoice nvarchar(4000) NULL,
    OrderInvoiceNumber nvarchar(200) NULL,
    OrderDiscountCouponID int NULL,
    OrderCompanyAddressID int NULL,
    OrderCustomData nvarchar(4000) NULL,
    OrderGUID uniqueidentifier NULL,
    OrderLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.order', N'COM_Order');
CREATE TABLE COM_OrderItem (
    OrderItemID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    OrderItemOrderID int NULL,
    OrderItemSKUID int NULL,
    OrderItemSKUName nvarchar(450) NULL,
    OrderItemUnitPrice float NULL,
    OrderItemUnitCount int NULL,
    OrderItemCustomData nvarchar(4000) NULL,
    OrderItemGUID uniqueidentifier NULL,
    OrderItemParentGUID uniqueidentifier NULL,
    OrderItemLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.orderitem', N'COM_OrderItem');
CREATE TABLE COM_OrderStatus (
    StatusID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StatusName nvarchar(200) NULL,
    StatusDisplayName nvarchar(200) NULL,
    StatusOrder int NULL,
    StatusEnabled bit NULL,
    StatusColor nvarchar(7) NULL,
    StatusSendNotification bit NULL,
    StatusGUID uniqueidentifier NULL,
    StatusLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.orderstatus', N'COM_OrderStatus');
CREATE TABLE COM_OrderStatusUser (
    OrderStatusUserID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    OrderID int NULL,
    FromStatusID int NULL,
    ToStatusID int NULL,
    ChangedByUserID int NULL,
    Date datetime NULL,
    Note nvarchar(4000) NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.orderstatususer', N'COM_OrderStatusUser');
CREATE TABLE COM_PaymentOption (
    PaymentOptionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    PaymentOptionName nvarchar(200) NULL,
    PaymentOptionDisplayName nvarchar(200) NULL,
    PaymentOptionEnabled bit NULL,
    PaymentOptionSiteID int NULL,
    PaymentOptionPaymentGateUrl nvarchar(500) NULL,
    PaymentOptionGUID uniqueidentifier NULL,
    PaymentOptionLastModified datetime NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'ecommerce.paymentoption', N'COM_PaymentOption');
CREATE TABLE COM_PaymentShipping (
    PaymentOptionID int NOT NULL,
    ShippingOptionID int NOT NULL
);
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSStoreInvoiceTemplate', N'<h1>Invoice {%InvoiceNumber%}</h1><p>{%OrderDate%}</p>{%BillingAddress%}<p>{%PaymentOption%}</p>{%ProductList%}{%TaxRecapitulation%}<p>Shipping: {%TotalShipping%}</p><p>Total: {%TotalPrice%}</p>');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSStoreSendEmailsFrom', N'store@localhost');
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSStoreSendEmailsTo', N'');
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText)
    VALUES (N'Ecommerce.OrderNotificationToCustomer', N'E-commerce - Order notification to customer', N'Your order {%InvoiceNumber%}', N'<p>Thank you for your order.</p>{%ProductList%}<p>Total: {%TotalPrice%}</p>', N'Thank you for your order {%InvoiceNumber%}. Total: {%TotalPrice%}');
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText)
    VALUES (N'Ecommerce.OrderNotificationToAdministrator', N'E-commerce - Order notification to administrator', N'New order {%InvoiceNumber%}', N'{%ProductList%}<p>Total: {%TotalPrice%}</p>', N'New order {%InvoiceNumber%}. Total: {%TotalPrice%}');
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText) VALUES
    (N'Ecommerce.OrderPaymentNotificationToCustomer', N'E-commerce - Order payment notification to customer', N'Payment of your order {%InvoiceNumber%}', N'<p>Your order has been paid.</p>{%ProductList%}<p>Total: {%TotalPrice%}</p>', N'Your order {%InvoiceNumber%} has been paid. Total: {%TotalPrice%}'),
    (N'Ecommerce.OrderPaymentNotificationToAdministrator', N'E-commerce - Order payment notification to administrator', N'Order {%InvoiceNumber%} paid', N'{%ProductList%}<p>Total: {%TotalPrice%}</p>', N'Order {%InvoiceNumber%} paid. Total: {%TotalPrice%}'),
    (N'Ecommerce.OrderStatusNotificationToCustomer', N'E-commerce - Order status notification to customer', N'Status of your order {%InvoiceNumber%}', N'<p>The status of your order has changed.</p>{%ProductList%}<p>Total: {%TotalPrice%}</p>', N'The status of your order {%InvoiceNumber%} has changed. Total: {%TotalPrice%}'),
    (N'Ecommerce.OrderStatusNotificationToAdministrator', N'E-commerce - Order status notification to administrator', N'Order {%InvoiceNumber%} status changed', N'{%ProductList%}<p>Total: {%TotalPrice%}</p>', N'Order {%InvoiceNumber%} status changed. Total: {%TotalPrice%}');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectbyGUID', N'SELECT * FROM COM_ShoppingCart WHERE ShoppingCartGUID = @ShoppingCartGUID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectbyUserIDAndSiteName', N'SELECT COM_ShoppingCart.* FROM COM_ShoppingCart JOIN CMS_Site ON CMS_Site.SiteID = COM_ShoppingCart.ShoppingCartSiteID WHERE ShoppingCartUserID = @ShoppingCartUserID AND SiteName = @SiteName ORDER BY ShoppingCartLastUpdate DESC, ShoppingCartID DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectexpired', N'SELECT * FROM COM_ShoppingCart WHERE ShoppingCartLastUpdate < @ShoppingCartLastUpdate');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectItems', N'SELECT COM_SKU.*, CartItemID, ShoppingCartID, CartItemUnits, CartItemCustomData, CartItemGUID, CartItemParentGUID FROM COM_ShoppingCartSKU JOIN COM_SKU ON COM_SKU.SKUID = COM_ShoppingCartSKU.SKUID WHERE ShoppingCartID = @ShoppingCartID ORDER BY CartItemID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectItemsByOrderID', N'SELECT COM_SKU.*, COM_OrderItem.* FROM COM_OrderItem JOIN COM_SKU ON COM_SKU.SKUID = COM_OrderItem.OrderItemSKUID WHERE OrderItemOrderID = @OrderID ORDER BY OrderItemID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcartitem.selectbyGUID', N'SELECT * FROM COM_ShoppingCartSKU WHERE CartItemGUID = @CartItemGuid');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.order.selectlist', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT COM_Order.*, COM_Customer.CustomerFirstName, COM_Customer.CustomerLastName, COM_Customer.CustomerCompany, COM_OrderStatus.StatusDisplayName, COM_OrderStatus.StatusColor, COM_Currency.CurrencyCode, COM_Currency.CurrencyFormatString FROM COM_Order LEFT JOIN COM_Customer ON COM_Customer.CustomerID = COM_Order.OrderCustomerID LEFT JOIN COM_OrderStatus ON COM_OrderStatus.StatusID = COM_Order.OrderStatusID LEFT JOIN COM_Currency ON COM_Currency.CurrencyID = COM_Order.OrderCurrencyID) AS OrderList WHERE ##WHERE## ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderitem.selectallbyorderid', N'SELECT * FROM COM_OrderItem WHERE OrderItemOrderID = @OrderId');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.selectFirstEnabledStatus', N'SELECT TOP 1 * FROM COM_OrderStatus WHERE StatusEnabled = 1 ORDER BY StatusOrder');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.selectnextenabledstatus', N'SELECT TOP 1 * FROM COM_OrderStatus WHERE StatusEnabled = 1 AND StatusOrder > (SELECT StatusOrder FROM COM_OrderStatus WHERE StatusID = @StatusID) ORDER BY StatusOrder');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.selectpreviousenabledstatus', N'SELECT TOP 1 * FROM COM_OrderStatus WHERE StatusEnabled = 1 AND StatusOrder < (SELECT StatusOrder FROM COM_OrderStatus WHERE StatusID = @StatusID) ORDER BY StatusOrder DESC');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.getlastorder', N'SELECT COALESCE(MAX(StatusOrder), 0) FROM COM_OrderStatus');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.InitStatusOrders', N'UPDATE COM_OrderStatus SET StatusOrder = (SELECT COUNT(*) FROM COM_OrderStatus S WHERE COALESCE(S.StatusOrder, 0) < COALESCE(COM_OrderStatus.StatusOrder, 0) OR (COALESCE(S.StatusOrder, 0) = COALESCE(COM_OrderStatus.StatusOrder, 0) AND S.StatusID <= COM_OrderStatus.StatusID))');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.MoveStatusUp', N'UPDATE COM_OrderStatus SET StatusOrder = StatusOrder + 1 WHERE StatusOrder = (SELECT StatusOrder - 1 FROM COM_OrderStatus WHERE StatusID = @StatusID); UPDATE COM_OrderStatus SET StatusOrder = StatusOrder - 1 WHERE StatusID = @StatusID AND EXISTS (SELECT 1 FROM COM_OrderStatus S WHERE S.StatusOrder = COM_OrderStatus.StatusOrder AND S.StatusID <> COM_OrderStatus.StatusID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.MoveStatusDown', N'UPDATE COM_OrderStatus SET StatusOrder = StatusOrder - 1 WHERE StatusOrder = (SELECT StatusOrder + 1 FROM COM_OrderStatus WHERE StatusID = @StatusID); UPDATE COM_OrderStatus SET StatusOrder = StatusOrder + 1 WHERE StatusID = @StatusID AND EXISTS (SELECT 1 FROM COM_OrderStatus S WHERE S.StatusOrder = COM_OrderStatus.StatusOrder AND S.StatusID <> COM_OrderStatus.StatusID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.CheckDependencies', N'SELECT TOP 1 OrderID FROM COM_Order WHERE OrderStatusID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.OrderStatusUser.selectlist', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT COM_OrderStatusUser.*, F.StatusDisplayName AS FromStatusDisplayName, T.StatusDisplayName AS ToStatusDisplayName, CMS_User.UserID, CMS_User.UserName, CMS_User.FullName FROM COM_OrderStatusUser LEFT JOIN COM_OrderStatus F ON F.StatusID = COM_OrderStatusUser.FromStatusID LEFT JOIN COM_OrderStatus T ON T.StatusID = COM_OrderStatusUser.ToStatusID LEFT JOIN CMS_User ON CMS_User.UserID = COM_OrderStatusUser.ChangedByUserID) AS StatusList WHERE OrderID = @OrderID AND (##WHERE##) ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.paymentoption.SelectByPaymentOptionName', N'SELECT * FROM COM_PaymentOption WHERE PaymentOptionName = @PaymentOptionName AND PaymentOptionSiteID = @SiteID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.paymentoption.removedependencies', N'DELETE FROM COM_PaymentShipping WHERE PaymentOptionID = @PaymentOptionId');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.paymentoption.CheckDependencies', N'SELECT TOP 1 OrderID FROM COM_Order WHERE OrderPaymentOptionID = @ID UNION SELECT TOP 1 ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartPaymentOptionID = @ID UNION SELECT TOP 1 CustomerID FROM COM_Customer WHERE CustomerPrefferedPaymentOptionID = @ID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.paymentoption.SelectPaymentForShipping', N'SELECT COM_PaymentOption.* FROM COM_PaymentOption JOIN COM_PaymentShipping ON COM_PaymentShipping.PaymentOptionID = COM_PaymentOption.PaymentOptionID WHERE ShippingOptionID = @ShippingOptionID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.paymentoption.selectshippingpayments', N'SELECT * FROM COM_PaymentOption WHERE PaymentOptionID IN (SELECT PaymentOptionID FROM COM_PaymentShipping WHERE ShippingOptionID = @ShippingID) AND (##WHERE##) ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.selectrelatedproductsbybuy', N'SELECT * FROM COM_SKU WHERE SKUID <> @SKUID AND SKUID IN (SELECT I.OrderItemSKUID FROM COM_OrderItem I JOIN COM_Order O ON O.OrderID = I.OrderItemOrderID WHERE O.OrderSiteID = @SiteID AND I.OrderItemOrderID IN (SELECT OrderItemOrderID FROM COM_OrderItem WHERE OrderItemSKUID = @SKUID))');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.SelectTopNProductsBySales', N'SELECT ##TOPN## COM_SKU.SKUID, COM_SKU.SKUName, SUM(I.OrderItemUnitCount) AS SKUSold FROM COM_OrderItem I JOIN COM_Order O ON O.OrderID = I.OrderItemOrderID JOIN COM_SKU ON COM_SKU.SKUID = I.OrderItemSKUID WHERE O.OrderSiteID = @SiteID AND (##WHERE##) GROUP BY COM_SKU.SKUID, COM_SKU.SKUName ORDER BY SUM(I.OrderItemUnitCount) DESC');

-- Project management (issue 14, 014 CMS.ProjectManagement): projects (ProjectAccess: one digit per permission, read the
-- thousands; 0 all users, 1 authenticated, 2 authorized roles, 3 group members, 4 nobody), tasks (ad-hoc ones have no
-- project), project and task statuses, task priorities, the roles allowed per project. A project's progress is the
-- average progress of its tasks. Group data (Community_*) is read by the given security SQL; no community module fills it.
CREATE TABLE PM_Project (
    ProjectID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ProjectName nvarchar(200) NOT NULL,
    ProjectDisplayName nvarchar(200) NOT NULL,
    ProjectDescription nvarchar(4000) NULL,
    ProjectStartDate datetime NULL,
    ProjectDeadline datetime NULL,
    ProjectOwner int NULL,
    ProjectCreatedByID int NULL,
    ProjectStatusID int NULL,
    ProjectSiteID int NOT NULL,
    ProjectGroupID int NULL,
    ProjectNodeID int NULL,
    ProjectAccess int NULL,
    ProjectAllowOrdering bit NULL,
    ProjectGUID uniqueidentifier NOT NULL,
    ProjectLastModified datetime NOT NULL
);
CREATE TABLE PM_ProjectTask (
    ProjectTaskID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ProjectTaskProjectID int NULL,
    ProjectTaskDisplayName nvarchar(200) NOT NULL,
    ProjectTaskDescription nvarchar(4000) NULL,
    ProjectTaskAssignedToUserID int NULL,
    ProjectTaskOwnerID int NULL,
    ProjectTaskCreatedByID int NULL,
    ProjectTaskStatusID int NOT NULL,
    ProjectTaskPriorityID int NULL,
    ProjectTaskDeadline datetime NULL,
    ProjectTaskHours float NULL,
    ProjectTaskProgress int NULL,
    ProjectTaskProjectOrder int NULL,
    ProjectTaskUserOrder int NULL,
    ProjectTaskIsPrivate bit NULL,
    ProjectTaskNotificationSent bit NULL,
    ProjectTaskGUID uniqueidentifier NOT NULL,
    ProjectTaskLastModified datetime NOT NULL
);
CREATE TABLE PM_ProjectStatus (
    StatusID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StatusName nvarchar(200) NOT NULL,
    StatusDisplayName nvarchar(200) NOT NULL,
    StatusOrder int NULL,
    StatusColor nvarchar(7) NULL,
    StatusIcon nvarchar(450) NULL,
    StatusIsNotStarted bit NULL,
    StatusIsFinished bit NULL,
    StatusEnabled bit NULL,
    StatusGUID uniqueidentifier NOT NULL,
    StatusLastModified datetime NOT NULL
);
CREATE TABLE PM_ProjectTaskStatus (
    TaskStatusID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaskStatusName nvarchar(200) NOT NULL,
    TaskStatusDisplayName nvarchar(200) NOT NULL,
    TaskStatusOrder int NULL,
    TaskStatusColor nvarchar(7) NULL,
    TaskStatusIcon nvarchar(450) NULL,
    TaskStatusIsNotStarted bit NULL,
    TaskStatusIsFinished bit NULL,
    TaskStatusEnabled bit NULL,
    TaskStatusGUID uniqueidentifier NOT NULL,
    TaskStatusLastModified datetime NOT NULL
);
CREATE TABLE PM_ProjectTaskPriority (
    TaskPriorityID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    TaskPriorityName nvarchar(200) NOT NULL,
    TaskPriorityDisplayName nvarchar(200) NOT NULL,
    TaskPriorityOrder int NULL,
    TaskPriorityDefault bit NULL,
    TaskPriorityEnabled bit NULL,
    TaskPriorityGUID uniqueidentifier NOT NULL,
    TaskPriorityLastModified datetime NOT NULL
);
CREATE TABLE PM_ProjectRolePermission (
    ProjectRolePermissionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ProjectID int NOT NULL,
    RoleID int NOT NULL,
    PermissionID int NOT NULL
);
CREATE TABLE Community_Group (
    GroupID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    GroupName nvarchar(100) NOT NULL,
    GroupSiteID int NOT NULL
);
CREATE TABLE Community_GroupMember (
    MemberID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    MemberGroupID int NOT NULL,
    MemberUserID int NOT NULL,
    MemberStatus int NOT NULL
);
CREATE VIEW View_CMS_UserRoleMembershipRole AS
    SELECT UR.UserID, UR.RoleID, UR.ValidTo, R.SiteID, R.RoleName FROM CMS_UserRole UR JOIN CMS_Role R ON R.RoleID = UR.RoleID;
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'PM.Project', N'PM_Project');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'PM.ProjectTask', N'PM_ProjectTask');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'PM.ProjectStatus', N'PM_ProjectStatus');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'PM.ProjectTaskStatus', N'PM_ProjectTaskStatus');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'PM.ProjectTaskPriority', N'PM_ProjectTaskPriority');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'PM.ProjectRolePermission', N'PM_ProjectRolePermission');
-- Projects with their owner, creator, status, page and progress; tasks with their people, status, priority and project.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'pm.project.selectalljoined', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT PM_Project.*, O.FullName AS ProjectOwnerFullName, O.UserName AS ProjectOwnerUserName, C.FullName AS ProjectCreatedFullName, C.UserName AS ProjectCreatedUserName, S.StatusDisplayName AS ProjectStatus, S.StatusColor AS ProjectStatusColor, S.StatusIcon AS ProjectStatusIcon, S.StatusIsFinished, T.NodeAliasPath, COALESCE((SELECT CAST(AVG(ProjectTaskProgress) AS int) FROM PM_ProjectTask WHERE ProjectTaskProjectID = PM_Project.ProjectID), 0) AS ProjectProgress FROM PM_Project LEFT JOIN CMS_User O ON O.UserID = ProjectOwner LEFT JOIN CMS_User C ON C.UserID = ProjectCreatedByID LEFT JOIN PM_ProjectStatus S ON S.StatusID = ProjectStatusID LEFT JOIN CMS_Tree T ON T.NodeID = ProjectNodeID) AS ProjectList WHERE ##WHERE## ORDER BY ##ORDERBY##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'pm.projecttask.selectalljoined', N'SELECT ##TOPN## ##COLUMNS## FROM (SELECT PM_ProjectTask.*, A.FullName AS AssigneeFullName, A.UserName AS AssigneeUserName, O.FullName AS OwnerFullName, O.UserName AS OwnerUserName, P.TaskPriorityDisplayName, P.TaskPriorityOrder, S.TaskStatusDisplayName, S.TaskStatusColor, S.TaskStatusIcon, S.TaskStatusIsFinished, PM_Project.ProjectID, PM_Project.ProjectDisplayName, PM_Project.ProjectSiteID, PM_Project.ProjectOwner, PM_Project.ProjectGroupID, PM_Project.ProjectAccess FROM PM_ProjectTask LEFT JOIN CMS_User A ON A.UserID = ProjectTaskAssignedToUserID LEFT JOIN CMS_User O ON O.UserID = ProjectTaskOwnerID LEFT JOIN PM_ProjectTaskPriority P ON P.TaskPriorityID = ProjectTaskPriorityID LEFT JOIN PM_ProjectTaskStatus S ON S.TaskStatusID = ProjectTaskStatusID LEFT JOIN PM_Project ON PM_Project.ProjectID = ProjectTaskProjectID) AS TaskList WHERE ##WHERE## ORDER BY ##ORDERBY##');
-- Renumbers the project's tasks 1, 2, ... in their current order.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'pm.project.resetprojectorder', N'UPDATE PM_ProjectTask SET ProjectTaskProjectOrder = (SELECT COUNT(*) FROM PM_ProjectTask T WHERE T.ProjectTaskProjectID = @ProjectID AND (COALESCE(T.ProjectTaskProjectOrder, 0) < COALESCE(PM_ProjectTask.ProjectTaskProjectOrder, 0) OR (COALESCE(T.ProjectTaskProjectOrder, 0) = COALESCE(PM_ProjectTask.ProjectTaskProjectOrder, 0) AND T.ProjectTaskID <= PM_ProjectTask.ProjectTaskID))) WHERE ProjectTaskProjectID = @ProjectID');
-- Permission names the user's roles (valid at @ValidTo, on the site or global) and the generic roles hold on the project.
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'pm.project.isauthorizedperproject', N'SELECT DISTINCT P.PermissionName FROM PM_ProjectRolePermission PRP JOIN CMS_Permission P ON P.PermissionID = PRP.PermissionID WHERE PRP.ProjectID = @ProjectID AND PRP.RoleID IN (SELECT RoleID FROM View_CMS_UserRoleMembershipRole WHERE UserID = @UserID AND (ValidTo IS NULL OR ValidTo > @ValidTo) AND (SiteID IS NULL OR SiteID = @SiteID) UNION SELECT RoleID FROM CMS_Role WHERE RoleName IN (##GENERICROLES##) AND (SiteID IS NULL OR SiteID = @SiteID))');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'pm.projectrolepermission.delete', N'DELETE FROM PM_ProjectRolePermission WHERE ProjectID = @ProjectID AND RoleID = @RoleID AND PermissionID = @PermissionID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'pm.projecttaskpriority.cleardefaults', N'UPDATE PM_ProjectTaskPriority SET TaskPriorityDefault = 0');
INSERT INTO CMS_Resource (ResourceName) VALUES (N'CMS.ProjectManagement');
INSERT INTO CMS_ResourceSite (ResourceID, SiteID) SELECT ResourceID, 1 FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement';
INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT N'Read', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement';
INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT N'Manage', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement';
INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT N'AccessToProject', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement';
INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT N'Create', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement';
INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT N'Modify', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement';
INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT N'Delete', ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement';
INSERT INTO CMS_SettingsKey (KeyName, KeyValue) VALUES (N'CMSSendProjectManagementEmailsFrom', N'projects@localhost');
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText)
    VALUES (N'ProjectManagement.NewTask', N'Project management - New task', N'New task: {%ProjectTask.ProjectTaskDisplayName%}', N'<p>{%CurrentUser.UserName%} created the task {%ProjectTask.ProjectTaskDisplayName%}.</p><p>{%ProjectTask.ProjectTaskDescription%}</p><p>{%TaskURL%}</p>', N'{%CurrentUser.UserName%} created the task {%ProjectTask.ProjectTaskDisplayName%}. {%ProjectTaskDescriptionPlain%} {%TaskURL%}');
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText)
    VALUES (N'ProjectManagement.ChangedTask', N'Project management - Changed task', N'Changed task: {%ProjectTask.ProjectTaskDisplayName%}', N'<p>{%CurrentUser.UserName%} changed the task {%ProjectTask.ProjectTaskDisplayName%} ({%ProjectTaskStatus.TaskStatusDisplayName%}).</p><p>{%TaskURL%}</p>', N'{%CurrentUser.UserName%} changed the task {%ProjectTask.ProjectTaskDisplayName%} ({%ProjectTaskStatus.TaskStatusDisplayName%}). {%TaskURL%}');
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText)
    VALUES (N'ProjectManagement.OverdueTask', N'Project management - Overdue task', N'Overdue task: {%ProjectTask.ProjectTaskDisplayName%}', N'<p>The task {%ProjectTask.ProjectTaskDisplayName%} was due {%ProjectTask.ProjectTaskDeadline%}.</p><p>{%TaskURL%}</p>', N'The task {%ProjectTask.ProjectTaskDisplayName%} was due {%ProjectTask.ProjectTaskDeadline%}. {%TaskURL%}');
INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateDisplayName, EmailTemplateSubject, EmailTemplateText, EmailTemplatePlainText)
    VALUES (N'ProjectManagement.TaskReminder', N'Project management - Task reminder', N'Reminder: {%ProjectTask.ProjectTaskDisplayName%}', N'<p>{%ReminderMessage%}</p><p>{%TaskURL%}</p>', N'{%ReminderMessagePlain%} {%TaskURL%}');
-- Mails the assignees of the overdue tasks once (ProjectTaskNotificationSent), every hour.
INSERT INTO CMS_ScheduledTask (TaskName, TaskDisplayName, TaskNextRunTime, TaskEnabled, TaskSiteID, TaskAssemblyName, TaskClass, TaskInterval)
    VALUES (N'Reminder', N'Project management - Overdue task reminder', '2024-01-01 00:00:00', 1, NULL, N'CMS.ProjectManagement', N'CMS.ProjectManagement.Reminder', N'hour;2024-01-01T00:00:00;1');
-- Import and export (issue 21, 027): site columns, settings categories, class-site bindings,
-- portal objects, workflows, forums, forms, relationship names and the history tables the export
-- and import read; the export queries of ExportSchema (@SiteID, ##WHERE##; the objects that can be
-- exported alone take @SiteID 0 for all); the bindings the import adds.
ALTER TABLE CMS_Site ADD SiteDisplayName nvarchar(200) NULL;
ALTER TABLE CMS_Site ADD SiteDescription nvarchar(4000) NULL;
ALTER TABLE CMS_Site ADD SiteStatus nvarchar(20) NULL;
ALTER TABLE CMS_Site ADD SiteDefaultStylesheetID int NULL;
ALTER TABLE CMS_Site ADD SiteDefaultEditorStylesheet int NULL;
ALTER TABLE CMS_Site ADD SiteDefaultCountryID int NULL;
UPDATE CMS_Site SET SiteDisplayName = SiteName, SiteStatus = N'RUNNING';
UPDATE CMS_Tree SET NodeParentID = 0 WHERE NodeLevel = 0;
ALTER TABLE CMS_SettingsKey ADD KeyCategoryID int NULL;
ALTER TABLE CMS_Query ADD ClassID int NULL;
ALTER TABLE CMS_Class ADD ClassShowAsSystemTable bit NULL;
CREATE TABLE CMS_SettingsCategory (
    CategoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CategoryDisplayName nvarchar(200) NOT NULL,
    CategoryName nvarchar(200) NULL
);
INSERT INTO CMS_SettingsCategory (CategoryDisplayName, CategoryName) VALUES (N'General', N'CMS.General');
UPDATE CMS_SettingsKey SET KeyCategoryID = 1;
CREATE TABLE CMS_ClassSite (
    ClassID int NOT NULL,
    SiteID int NOT NULL
);
CREATE TABLE CMS_AllowedChildClasses (
    ParentClassID int NOT NULL,
    ChildClassID int NOT NULL
);
CREATE TABLE CMS_PageTemplate (
    PageTemplateID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    PageTemplateCodeName nvarchar(100) NOT NULL,
    PageTemplateDisplayName nvarchar(200) NULL,
    PageTemplateIsPortal bit NULL,
    PageTemplateIsReusable bit NULL,
    PageTemplateFile nvarchar(400) NULL,
    PageTemplateCategoryID int NULL,
    PageTemplateLayoutID int NULL,
    PageTemplateWebParts nvarchar(4000) NULL,
    PageTemplateLayoutCheckedOutByUserID int NULL,
    PageTemplateLayoutCheckedOutFileName nvarchar(450) NULL,
    PageTemplateLayoutCheckedOutMachineName nvarchar(50) NULL
);
CREATE TABLE CMS_PageTemplateSite (
    PageTemplateID int NOT NULL,
    SiteID int NOT NULL
);
CREATE TABLE CMS_PageTemplateCategory (
    CategoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    CategoryName nvarchar(200) NULL,
    CategoryDisplayName nvarchar(200) NOT NULL,
    CategoryParentID int NULL
);
CREATE TABLE CMS_Layout (
    LayoutID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    LayoutCodeName nvarchar(100) NOT NULL,
    LayoutDisplayName nvarchar(200) NULL,
    LayoutCode nvarchar(4000) NULL,
    LayoutCheckedOutByUserID int NULL,
    LayoutCheckedOutFilename nvarchar(450) NULL,
    LayoutCheckedOutMachineName nvarchar(50) NULL
);
CREATE TABLE CMS_ACL (
    ACLID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ACLInheritedACLs nvarchar(4000) NULL,
    ACLSiteID int NULL
);
CREATE TABLE CMS_ACLItem (
    ACLItemID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ACLID int NOT NULL,
    UserID int NULL,
    RoleID int NULL,
    Allowed int NOT NULL,
    Denied int NOT NULL
);
CREATE TABLE CMS_Workflow (
    WorkflowID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    WorkflowName nvarchar(450) NOT NULL,
    WorkflowDisplayName nvarchar(450) NULL
);
CREATE TABLE CMS_WorkflowScope (
    ScopeID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ScopeStartingPath nvarchar(450) NOT NULL,
    ScopeWorkflowID int NOT NULL,
    ScopeClassID int NULL,
    ScopeSiteID int NOT NULL
);
CREATE TABLE CMS_WorkflowStepRoles (
    WorkflowStepRoleID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StepID int NOT NULL,
    RoleID int NOT NULL
);
CREATE TABLE CMS_VersionHistory (
    VersionHistoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    NodeSiteID int NOT NULL,
    DocumentID int NULL,
    NodeXML nvarchar(4000) NULL
);
CREATE TABLE CMS_WorkflowHistory (
    WorkflowHistoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    VersionHistoryID int NOT NULL,
    StepID int NULL
);
CREATE TABLE CMS_AttachmentHistory (
    AttachmentHistoryID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    AttachmentName nvarchar(255) NOT NULL,
    AttachmentExtension nvarchar(50) NULL,
    AttachmentBinary varbinary(8000) NULL,
    AttachmentDocumentID int NOT NULL,
    AttachmentGUID uniqueidentifier NULL
);
CREATE TABLE CMS_VersionAttachment (
    VersionHistoryID int NOT NULL,
    AttachmentHistoryID int NOT NULL
);
CREATE TABLE CMS_WebPartContainer (
    ContainerID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ContainerName nvarchar(200) NOT NULL,
    ContainerDisplayName nvarchar(200) NULL,
    ContainerTextBefore nvarchar(4000) NULL,
    ContainerTextAfter nvarchar(4000) NULL
);
CREATE TABLE CMS_CssStylesheet (
    StylesheetID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    StylesheetName nvarchar(200) NOT NULL,
    StylesheetDisplayName nvarchar(200) NULL,
    StylesheetText nvarchar(4000) NULL,
    StylesheetCheckedOutByUserID int NULL,
    StylesheetCheckedOutFilename nvarchar(450) NULL,
    StylesheetCheckedOutMachineName nvarchar(50) NULL
);
CREATE TABLE CMS_CssStylesheetSite (
    StylesheetID int NOT NULL,
    SiteID int NOT NULL
);
CREATE TABLE CMS_RelationshipName (
    RelationshipNameID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    RelationshipName nvarchar(200) NOT NULL,
    RelationshipDisplayName nvarchar(200) NULL
);
CREATE TABLE CMS_RelationshipNameSite (
    RelationshipNameID int NOT NULL,
    SiteID int NOT NULL
);
CREATE TABLE CMS_Form (
    FormID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    FormName nvarchar(100) NOT NULL,
    FormDisplayName nvarchar(100) NULL,
    FormClassID int NOT NULL,
    FormSiteID int NOT NULL
);
CREATE TABLE Forums_ForumGroup (
    GroupID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    GroupName nvarchar(200) NOT NULL,
    GroupDisplayName nvarchar(200) NULL,
    GroupSiteID int NOT NULL
);
CREATE TABLE Forums_Forum (
    ForumID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    ForumName nvarchar(200) NOT NULL,
    ForumDisplayName nvarchar(200) NULL,
    ForumGroupID int NOT NULL,
    ForumDocumentID int NULL
);
CREATE TABLE Forums_ForumPost (
    PostId int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    PostForumID int NOT NULL,
    PostParentID int NULL,
    PostSubject nvarchar(450) NOT NULL,
    PostText nvarchar(4000) NULL,
    PostUserID int NULL,
    PostApprovedByUserID int NULL
);
CREATE TABLE Forums_ForumRoles (
    ForumID int NOT NULL,
    RoleID int NOT NULL
);
CREATE TABLE Forums_ForumSubscription (
    SubscriptionID int NOT NULL IDENTITY(1,1) PRIMARY KEY,
    SubscriptionForumID int NOT NULL,
    SubscriptionPostID int NULL,
    SubscriptionUserID int NULL,
    SubscriptionEmail nvarchar(100) NULL
);
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.settingscategory', N'CMS_SettingsCategory');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.pagetemplate', N'CMS_PageTemplate');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.pagetemplatecategory', N'CMS_PageTemplateCategory');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.layout', N'CMS_Layout');
-- Portal pages (CMSPages/PortalTemplate.aspx): a document names its page template (DocumentPageTemplateID); the template's
-- layout (CMS_Layout code, served as ~/CMSVirtualFiles/Layouts/<code name>.ascx) holds the web part zones and controls,
-- the template's web parts (PageTemplateWebParts) sit in the zones; the web parts' files are under ~/CMSWebParts/.
ALTER TABLE CMS_Document ADD COLUMN DocumentPageTemplateID int NULL;
INSERT INTO CMS_Layout (LayoutCodeName, LayoutDisplayName, LayoutCode) VALUES (N'OneZone', N'One zone', N'<cms:CMSMenu ID="menu" runat="server" Path="/%" /><cms:CMSEditableRegion ID="text" runat="server" RegionType="TextArea" /><cms:CMSWebPartZone ID="zoneMain" runat="server" />');
INSERT INTO CMS_PageTemplate (PageTemplateCodeName, PageTemplateDisplayName, PageTemplateIsPortal, PageTemplateIsReusable, PageTemplateLayoutID, PageTemplateWebParts) SELECT N'OneZone', N'One zone', 1, 1, LayoutID, N'<page><webpartzone id="zoneMain"><webpart controlid="languages" type="languageselection" /><webpart controlid="welcome" type="statictext"><property name="Text">Welcome</property></webpart></webpartzone></page>' FROM CMS_Layout WHERE LayoutCodeName = N'OneZone';
INSERT INTO CMS_WebPart (WebPartName, WebPartDisplayName, WebPartFileName) VALUES (N'languageselection', N'Language selection', N'General/languageselection.ascx');
INSERT INTO CMS_WebPart (WebPartName, WebPartDisplayName, WebPartFileName) VALUES (N'statictext', N'Static text', N'Text/statictext.ascx');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.workflow', N'CMS_Workflow');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.workflowscope', N'CMS_WorkflowScope');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.attachmenthistory', N'CMS_AttachmentHistory');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.webpartcontainer', N'CMS_WebPartContainer');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.cssstylesheet', N'CMS_CssStylesheet');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.relationshipname', N'CMS_RelationshipName');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'cms.form', N'CMS_Form');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'forums.forumgroup', N'Forums_ForumGroup');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'forums.forum', N'Forums_Forum');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'forums.forumpost', N'Forums_ForumPost');
INSERT INTO CMS_Class (ClassName, ClassTableName) VALUES (N'forums.forumsubscription', N'Forums_ForumSubscription');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.site.selectdocumenttypeclasses', N'SELECT C.ClassName FROM CMS_Class C JOIN CMS_ClassSite S ON S.ClassID = C.ClassID WHERE S.SiteID = @SiteID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.site.deletesitebindings', N'DELETE FROM CMS_SettingsKey WHERE SiteID = @SiteID; DELETE FROM CMS_SiteDomainAlias WHERE SiteID = @SiteID; DELETE FROM CMS_SiteCulture WHERE SiteID = @SiteID; DELETE FROM CMS_ClassSite WHERE SiteID = @SiteID; DELETE FROM CMS_UserSite WHERE SiteID = @SiteID; DELETE FROM CMS_ResourceSite WHERE SiteID = @SiteID; DELETE FROM CMS_InlineControlSite WHERE SiteID = @SiteID; DELETE FROM CMS_CssStylesheetSite WHERE SiteID = @SiteID; DELETE FROM CMS_PageTemplateSite WHERE SiteID = @SiteID; DELETE FROM CMS_RelationshipNameSite WHERE SiteID = @SiteID; DELETE FROM CMS_UserRole WHERE RoleID IN (SELECT RoleID FROM CMS_Role WHERE SiteID = @SiteID); DELETE FROM CMS_Role WHERE SiteID = @SiteID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.tree.deletesitetree', N'DELETE FROM CMS_Attachment WHERE AttachmentDocumentID IN (SELECT DocumentID FROM CMS_Document WHERE DocumentNodeID IN (SELECT NodeID FROM CMS_Tree WHERE NodeSiteID = @SiteID)); DELETE FROM CMS_Document WHERE DocumentNodeID IN (SELECT NodeID FROM CMS_Tree WHERE NodeSiteID = @SiteID); DELETE FROM CMS_Tree WHERE NodeSiteID = @SiteID');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.classsite.addclasstosite', N'INSERT INTO CMS_ClassSite (ClassID, SiteID) VALUES (@ClassID, @SiteID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.allowedchildclass.allowchildclass', N'INSERT INTO CMS_AllowedChildClasses (ParentClassID, ChildClassID) VALUES (@ParentClassID, @ChildClassID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.query.deletebyname', N'DELETE FROM CMS_Query WHERE QueryName = @QueryName');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.cssstylesheet.selectsitestylesheets', N'SELECT * FROM CMS_CssStylesheet WHERE StylesheetID IN (SELECT StylesheetID FROM CMS_CssStylesheetSite WHERE SiteID IN (SELECT SiteID FROM CMS_Site WHERE SiteName = @SiteName))');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.cssstylesheet.addtosite', N'INSERT INTO CMS_CssStylesheetSite (StylesheetID, SiteID) VALUES (@StylesheetID, @SiteID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.pagetemplate.selectallowedtemplates', N'SELECT * FROM CMS_PageTemplate WHERE PageTemplateID IN (SELECT PageTemplateID FROM CMS_PageTemplateSite WHERE SiteID = @SiteID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.pagetemplate.selectNotAdhoc', N'SELECT * FROM CMS_PageTemplate WHERE PageTemplateIsReusable = 1');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.pagetemplate.addtosite', N'INSERT INTO CMS_PageTemplateSite (PageTemplateID, SiteID) VALUES (@PageTemplateID, @SiteID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.class.selectalldocumenttypes', N'SELECT * FROM CMS_Class WHERE ClassID IN (SELECT ClassID FROM CMS_ClassSite)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.relationshipname.addtosite', N'INSERT INTO CMS_RelationshipNameSite (RelationshipNameID, SiteID) VALUES (@RelationshipNameID, @SiteID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.workflowstep.addroletostep', N'INSERT INTO CMS_WorkflowStepRoles (StepID, RoleID) VALUES (@StepID, @RoleID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'forums.forum.addroletoforum', N'INSERT INTO Forums_ForumRoles (ForumID, RoleID) VALUES (@ForumID, @RoleID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.inlinecontrolsite.addtosite', N'INSERT INTO CMS_InlineControlSite (ControlID, SiteID) VALUES (@ControlID, @SiteID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.culture.addculturetosite', N'INSERT INTO CMS_SiteCulture (SiteID, CultureID) SELECT S.SiteID, C.CultureID FROM CMS_Site S, CMS_Culture C WHERE S.SiteName = @SiteName AND C.CultureCode = @CultureCode AND NOT EXISTS (SELECT 1 FROM CMS_SiteCulture X WHERE X.SiteID = S.SiteID AND X.CultureID = C.CultureID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.versionattachment.addtoversion', N'INSERT INTO CMS_VersionAttachment (VersionHistoryID, AttachmentHistoryID) VALUES (@VersionHistoryID, @AttachmentHistoryID)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.site.selectSiteForExport', N'SELECT * FROM CMS_Site WHERE SiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.site.selectDomainAliasForExport', N'SELECT * FROM CMS_SiteDomainAlias WHERE SiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.site.selectSettingKeyForExport', N'SELECT * FROM CMS_SettingsKey WHERE SiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.site.selectSettingCategoryForExport', N'SELECT * FROM CMS_SettingsCategory WHERE CategoryID IN (SELECT KeyCategoryID FROM CMS_SettingsKey WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.class.selectDocumentTypeForExport', N'SELECT * FROM CMS_Class WHERE ClassID IN (SELECT ClassID FROM CMS_ClassSite WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.query.selectQueryForExport', N'SELECT Q.*, C.ClassName FROM CMS_Query Q JOIN CMS_Class C ON C.ClassID = Q.ClassID WHERE Q.ClassID IN (SELECT ClassID FROM CMS_ClassSite WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.transformation.selectTransformationForExport', N'SELECT T.*, C.ClassName FROM CMS_Transformation T JOIN CMS_Class C ON C.ClassID = T.TransformationClassID WHERE T.TransformationClassID IN (SELECT ClassID FROM CMS_ClassSite WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.class.selectAllowedChildClassesForExport', N'SELECT * FROM CMS_AllowedChildClasses WHERE ParentClassID IN (SELECT ClassID FROM CMS_ClassSite WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.class.selectSystemTablesForExport', N'SELECT * FROM CMS_Class WHERE ClassShowAsSystemTable = 1 AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.query.selectSystemTablesQueryForExport', N'SELECT Q.*, C.ClassName FROM CMS_Query Q JOIN CMS_Class C ON C.ClassID = Q.ClassID WHERE C.ClassShowAsSystemTable = 1 AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.user.selectUserForExport', N'SELECT * FROM CMS_User WHERE (@SiteID = 0 OR UserID IN (SELECT UserID FROM CMS_UserSite WHERE SiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.resource.selectResourceForExport', N'SELECT * FROM CMS_Resource WHERE ResourceID IN (SELECT ResourceID FROM CMS_ResourceSite WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.role.selectRoleForExport', N'SELECT * FROM CMS_Role WHERE SiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.userrole.selectUserRoleForExport', N'SELECT * FROM CMS_UserRole WHERE RoleID IN (SELECT RoleID FROM CMS_Role WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.permission.selectPermissionForExport', N'SELECT P.*, R.ResourceName FROM CMS_Permission P JOIN CMS_Resource R ON R.ResourceID = P.ResourceID WHERE P.ResourceID IN (SELECT ResourceID FROM CMS_ResourceSite WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.permission.selectRolePermissionForExport', N'SELECT * FROM CMS_RolePermission WHERE RoleID IN (SELECT RoleID FROM CMS_Role WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.culture.selectCultureForExport', N'SELECT * FROM CMS_Culture WHERE CultureID IN (SELECT CultureID FROM CMS_SiteCulture WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.pagetemplate.selectPageTemplateForExport', N'SELECT * FROM CMS_PageTemplate WHERE (@SiteID = 0 OR PageTemplateID IN (SELECT PageTemplateID FROM CMS_PageTemplateSite WHERE SiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.pagetemplatecategory.selectPageTemplateCategoryForExport', N'SELECT * FROM CMS_PageTemplateCategory WHERE CategoryID IN (SELECT PageTemplateCategoryID FROM CMS_PageTemplate WHERE PageTemplateID IN (SELECT PageTemplateID FROM CMS_PageTemplateSite WHERE SiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.layout.selectLayoutForExport', N'SELECT * FROM CMS_Layout WHERE LayoutID IN (SELECT PageTemplateLayoutID FROM CMS_PageTemplate WHERE PageTemplateID IN (SELECT PageTemplateID FROM CMS_PageTemplateSite WHERE SiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.acl.selectAclForExport', N'SELECT * FROM CMS_ACL WHERE ACLSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.aclitem.selectAclItemForExport', N'SELECT * FROM CMS_ACLItem WHERE ACLID IN (SELECT ACLID FROM CMS_ACL WHERE ACLSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.emailtemplate.selectLocalEmailTemplateForExport', N'SELECT * FROM CMS_EmailTemplate WHERE EmailTemplateSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.emailtemplate.selectGlobalEmailTemplateForExport', N'SELECT * FROM CMS_EmailTemplate WHERE EmailTemplateSiteID IS NULL AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.workflowscope.selectWorkflowScopeForExport', N'SELECT * FROM CMS_WorkflowScope WHERE ScopeSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.workflow.selectWorkFlowForExport', N'SELECT * FROM CMS_Workflow WHERE WorkflowID IN (SELECT ScopeWorkflowID FROM CMS_WorkflowScope WHERE ScopeSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.workflowstep.selectWorkFlowStepForExport', N'SELECT * FROM CMS_WorkflowStep WHERE StepWorkflowID IN (SELECT ScopeWorkflowID FROM CMS_WorkflowScope WHERE ScopeSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.workflowstep.selectWorkFlowStepRolesForExport', N'SELECT * FROM CMS_WorkflowStepRoles WHERE RoleID IN (SELECT RoleID FROM CMS_Role WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.workflowhistory.selectWorkFlowHistoryForExport', N'SELECT * FROM CMS_WorkflowHistory WHERE VersionHistoryID IN (SELECT VersionHistoryID FROM CMS_VersionHistory WHERE NodeSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.versionhistory.selectVersionHistoryForExport', N'SELECT * FROM CMS_VersionHistory WHERE NodeSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.attachmenthistory.selectAttachmentHistoryForExport', N'SELECT * FROM CMS_AttachmentHistory WHERE AttachmentDocumentID IN (SELECT DocumentID FROM CMS_Document WHERE DocumentNodeID IN (SELECT NodeID FROM CMS_Tree WHERE NodeSiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.attachmenthistory.selectVersionAttachmentForExport', N'SELECT * FROM CMS_VersionAttachment WHERE VersionHistoryID IN (SELECT VersionHistoryID FROM CMS_VersionHistory WHERE NodeSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.webpart.selectWebpartsForExport', N'SELECT * FROM CMS_WebPart WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.webpartcategory.selectWebpartCategoryForExport', N'SELECT * FROM CMS_WebPartCategory WHERE CategoryID IN (SELECT WebPartCategoryID FROM CMS_WebPart) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.webpartcontainer.selectWebpartContainerForExport', N'SELECT * FROM CMS_WebPartContainer WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.formusercontrol.selectControlsForExport', N'SELECT * FROM CMS_FormUserControl WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.cssstylesheet.selectStyleSheetsForExport', N'SELECT * FROM CMS_CssStylesheet WHERE (@SiteID = 0 OR StylesheetID IN (SELECT StylesheetID FROM CMS_CssStylesheetSite WHERE SiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.uiculture.selectUICulturesForExport', N'SELECT * FROM CMS_UICulture WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.resources.selectResourceSringsForExport', N'SELECT S.StringKey, S.StringIsCustom, T.TranslationText, C.UICultureCode FROM CMS_ResourceString S JOIN CMS_ResourceTranslation T ON T.TranslationStringID = S.StringID JOIN CMS_UICulture C ON C.UICultureID = T.TranslationUICultureID WHERE S.StringIsCustom = 1 AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.attachment.selectAttachmentsForExport', N'SELECT * FROM CMS_Attachment WHERE AttachmentSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.inlinecontrol.selectInlineControlsForExport', N'SELECT * FROM CMS_InlineControl WHERE (@SiteID = 0 OR ControlID IN (SELECT ControlID FROM CMS_InlineControlSite WHERE SiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.relationshipname.selectRelationshipNamesForExport', N'SELECT * FROM CMS_RelationshipName WHERE RelationshipNameID IN (SELECT RelationshipNameID FROM CMS_RelationshipNameSite WHERE SiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.relationship.selectRelationForExport', N'SELECT R.*, N.RelationshipNameID FROM CMS_Relationship R JOIN CMS_RelationshipName N ON N.RelationshipName = R.RelationshipName WHERE R.LeftNodeID IN (SELECT NodeID FROM CMS_Tree WHERE NodeSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.form.selectBizFormsForExport', N'SELECT * FROM CMS_Form WHERE FormSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.newsletter.selectNewsletterNewslettersForExport', N'SELECT * FROM Newsletter_Newsletter WHERE NewsletterSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.emailtemplate.selectNewsletterEmailTemplatesForExport', N'SELECT * FROM Newsletter_EmailTemplate WHERE TemplateSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.issue.selectNewsletterIssuesForExport', N'SELECT * FROM Newsletter_NewsletterIssue WHERE IssueSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.subscriber.selectNewsletterSubscribersForExport', N'SELECT * FROM Newsletter_Subscriber WHERE SubscriberSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'newsletter.subscribernewsletter.selectNewsletterRelationsForExport', N'SELECT * FROM Newsletter_SubscriberNewsletter WHERE NewsletterID IN (SELECT NewsletterID FROM Newsletter_Newsletter WHERE NewsletterSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.licensekey.selectLicenseKeysForExport', N'SELECT * FROM CMS_LicenseKey WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.scheduledtask.selectScheduledTasksForExport', N'SELECT * FROM CMS_ScheduledTask WHERE TaskSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'forums.forumgroup.selectForumGroupsForExport', N'SELECT * FROM Forums_ForumGroup WHERE GroupSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'forums.forum.selectForumForumsForExport', N'SELECT * FROM Forums_Forum WHERE ForumGroupID IN (SELECT GroupID FROM Forums_ForumGroup WHERE GroupSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'forums.forumpost.selectForumPostsForExport', N'SELECT * FROM Forums_ForumPost WHERE PostForumID IN (SELECT ForumID FROM Forums_Forum WHERE ForumGroupID IN (SELECT GroupID FROM Forums_ForumGroup WHERE GroupSiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'forums.forum.selectForumRolesForExport', N'SELECT * FROM Forums_ForumRoles WHERE ForumID IN (SELECT ForumID FROM Forums_Forum WHERE ForumGroupID IN (SELECT GroupID FROM Forums_ForumGroup WHERE GroupSiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'forums.forumsubscription.selectForumSubscriptionsForExport', N'SELECT * FROM Forums_ForumSubscription WHERE SubscriptionForumID IN (SELECT ForumID FROM Forums_Forum WHERE ForumGroupID IN (SELECT GroupID FROM Forums_ForumGroup WHERE GroupSiteID = @SiteID)) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.country.selectCountriesForExport', N'SELECT * FROM CMS_Country WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.state.selectStatesForExport', N'SELECT * FROM CMS_State WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'staging.server.selectStagingServersForExport', N'SELECT * FROM Staging_Server WHERE ServerSiteID = @SiteID AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.WebFarmServer.selectWebFarmServersForExport', N'SELECT * FROM CMS_WebFarmServer WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shippingoption.selectShippingOptionsForExport', N'SELECT * FROM COM_ShippingOption WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.paymentoption.selectPaymentOptionsForExport', N'SELECT * FROM COM_PaymentOption WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.internalstatus.selectInternalStatusForExport', N'SELECT * FROM COM_InternalStatus WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.publicstatus.selectPublicStatusForExport', N'SELECT * FROM COM_PublicStatus WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.selectOrderStatusForExport', N'SELECT * FROM COM_OrderStatus WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.selectCurrencyForExport', N'SELECT * FROM COM_Currency WHERE (CurrencySiteID = @SiteID OR CurrencySiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.currency.selectCurrencyExchangeRateForExport', N'SELECT * FROM COM_CurrencyExchangeRate WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.department.selectDepartmentsForExport', N'SELECT * FROM COM_Department WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.manufacturer.selectManufacturersForExport', N'SELECT * FROM COM_Manufacturer WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.exchangetable.selectExchangeTablesForExport', N'SELECT * FROM COM_ExchangeTable WHERE (ExchangeTableSiteID = @SiteID OR ExchangeTableSiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.customer.selectCustomersForExport', N'SELECT * FROM COM_Customer WHERE (CustomerSiteID = @SiteID OR CustomerSiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.address.selectAddressesForExport', N'SELECT * FROM COM_Address WHERE AddressCustomerID IN (SELECT CustomerID FROM COM_Customer WHERE CustomerSiteID = @SiteID OR CustomerSiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.supplier.selectSuppliersForExport', N'SELECT * FROM COM_Supplier WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.sku.selectSkusForExport', N'SELECT * FROM COM_SKU WHERE (SKUSiteID = @SiteID OR SKUSiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.order.selectOrdersForExport', N'SELECT * FROM COM_Order WHERE (OrderSiteID = @SiteID OR OrderSiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.selectTaxClassesForExport', N'SELECT * FROM COM_TaxClass WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclasscountry.selectTaxClassCountriesForExport', N'SELECT * FROM COM_TaxClassCountry WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.taxclass.selectTaxClassSkusForExport', N'SELECT * FROM COM_SKUTaxClasses WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.selectDiscountCouponsForExport', N'SELECT * FROM COM_DiscountCoupon WHERE (DiscountCouponSiteID = @SiteID OR DiscountCouponSiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.discountcoupon.selectDiscountCouponSkusForExport', N'SELECT * FROM COM_SKUDiscountCoupon WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderitem.selectOrderItemsForExport', N'SELECT * FROM COM_OrderItem WHERE OrderItemOrderID IN (SELECT OrderID FROM COM_Order WHERE OrderSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectShoppingCartsForExport', N'SELECT * FROM COM_ShoppingCart WHERE (ShoppingCartSiteID = @SiteID OR ShoppingCartSiteID IS NULL) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.shoppingcart.selectShoppingCartSkusForExport', N'SELECT * FROM COM_ShoppingCartSKU WHERE ShoppingCartID IN (SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.orderstatus.selectOrderStatusUsersForExport', N'SELECT * FROM COM_OrderStatusUser WHERE OrderID IN (SELECT OrderID FROM COM_Order WHERE OrderSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'ecommerce.department.selectDepartmentUsersForExport', N'SELECT * FROM COM_UserDepartment WHERE ##WHERE##');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.class.selectBizFormClassesForExport', N'SELECT * FROM CMS_Class WHERE ClassID IN (SELECT FormClassID FROM CMS_Form WHERE FormSiteID = @SiteID) AND (##WHERE##)');
INSERT INTO CMS_Query (QueryName, QueryText) VALUES (N'cms.form.selectClassQueriesForExport', N'SELECT * FROM CMS_Query WHERE ClassID = @ClassID AND (##WHERE##)');
