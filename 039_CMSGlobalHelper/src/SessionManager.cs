using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Online users: the sessions seen by this server, kept in memory and written to CMS_Session.
    /// </summary>
    public static class SessionManager
    {
        /// <summary>
        /// A session seen by this server.
        /// </summary>
        private class OnlineSession
        {
            public string SessionID;
            public int UserID;
            public int SiteID;
            public string SiteName;
            public bool Hidden;
            public DateTime LastActive;
            public DateTime Expires;
        }


        private static readonly object mLock = new object();
        private static readonly Dictionary<string, OnlineSession> mSessions = new Dictionary<string, OnlineSession>(StringComparer.Ordinal);


        /// <summary>
        /// True if online users are tracked (settings key CMSUseSessionManagement).
        /// </summary>
        public static bool OnlineUsersEnabled
        {
            get
            {
                return SettingsKeyProvider.GetBoolValue("CMSUseSessionManagement");
            }
        }


        /// <summary>
        /// True if the online users are kept in the database (settings key CMSSessionUseDBRepository).
        /// </summary>
        public static bool StoreOnlineUsersInDatabase
        {
            get
            {
                return SettingsKeyProvider.GetBoolValue("CMSSessionUseDBRepository");
            }
        }


        /// <summary>
        /// Records the activity of a session now (called for each request of a tracked user).
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <param name="userId">User ID, 0 for an anonymous visitor</param>
        /// <param name="siteId">Site ID</param>
        /// <param name="siteName">Site name</param>
        /// <param name="hidden">The user is not to be shown among the online users</param>
        /// <param name="timeout">Session timeout</param>
        public static void UpdateCurrentSession(string sessionId, int userId, int siteId, string siteName, bool hidden, TimeSpan timeout)
        {
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            DateTime now = DateTime.Now;
            lock (mLock)
            {
                mSessions[sessionId] = new OnlineSession
                {
                    SessionID = sessionId,
                    UserID = userId,
                    SiteID = siteId,
                    SiteName = siteName,
                    Hidden = hidden,
                    LastActive = now,
                    Expires = now + timeout,
                };
            }
        }


        /// <summary>
        /// Drops the sessions of the user kept in memory (logTask: not used, each server drops its own).
        /// </summary>
        public static void RemoveUser(int userId, bool logTask)
        {
            lock (mLock)
            {
                foreach (var session in mSessions.Values.Where(s => s.UserID == userId).ToList())
                {
                    mSessions.Remove(session.SessionID);
                }
            }
        }


        /// <summary>
        /// Drops the sessions of the authenticated user on the site kept in memory.
        /// </summary>
        public static void RemoveAuthenticatedUser(string siteName, int userId, bool logTask)
        {
            lock (mLock)
            {
                foreach (var session in mSessions.Values.Where(s => (s.UserID == userId) && string.Equals(s.SiteName, siteName, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    mSessions.Remove(session.SessionID);
                }
            }
        }


        /// <summary>
        /// Writes the sessions seen by this server to CMS_Session: a new session is inserted, a known one
        /// gets its user, site and times updated; sessions past their expiration are marked expired and
        /// dropped from memory.
        /// </summary>
        public static void UpdateDatabaseSession()
        {
            List<OnlineSession> sessions;
            DateTime now = DateTime.Now;
            lock (mLock)
            {
                sessions = mSessions.Values.ToList();
                foreach (var expired in sessions.Where(s => s.Expires <= now))
                {
                    mSessions.Remove(expired.SessionID);
                }
            }

            foreach (var session in sessions.Where(s => s.Expires > now))
            {
                var parameters = new object[,]
                {
                    { "@Identificator", session.SessionID, null },
                    { "@UserID", (session.UserID > 0) ? (object)session.UserID : DBNull.Value, null },
                    { "@SiteID", session.SiteID, null },
                    { "@LastActive", session.LastActive, null },
                    { "@Expires", session.Expires, null },
                    { "@Hidden", session.Hidden, null },
                };

                SqlHelperClass.ExecuteQuery("UPDATE CMS_Session SET SessionUserID = @UserID, SessionSiteID = @SiteID, SessionLastActive = @LastActive, SessionExpires = @Expires, SessionExpired = 0, SessionUserIsHidden = @Hidden WHERE SessionIdentificator = @Identificator", parameters, QueryTypeEnum.SQLQuery);
                SqlHelperClass.ExecuteQuery("INSERT INTO CMS_Session (SessionIdentificator, SessionUserID, SessionSiteID, SessionLastActive, SessionExpires, SessionExpired, SessionUserIsHidden) SELECT @Identificator, @UserID, @SiteID, @LastActive, @Expires, 0, @Hidden WHERE NOT EXISTS (SELECT 1 FROM CMS_Session WHERE SessionIdentificator = @Identificator)", parameters, QueryTypeEnum.SQLQuery);
            }

            SqlHelperClass.ExecuteQuery("UPDATE CMS_Session SET SessionExpired = 1 WHERE SessionExpired = 0 AND SessionExpires <= @Now", new object[,] { { "@Now", now, null } }, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Numbers of the online anonymous visitors and authenticated users of the site (null: all sites).
        /// </summary>
        /// <param name="siteName">Site name, null or empty for all sites</param>
        /// <param name="where">Further condition on the CMS_Session columns; when given, the sessions
        /// stored in the database are counted instead of the ones in memory</param>
        /// <param name="includeHidden">Count the users hidden from the online users too</param>
        /// <param name="includeExpired">Count the expired sessions too</param>
        /// <param name="publicUsers">Number of anonymous visitors</param>
        /// <param name="authenticatedUsers">Number of authenticated users</param>
        public static void GetUsersNumber(string siteName, string where, bool includeHidden, bool includeExpired, out int publicUsers, out int authenticatedUsers)
        {
            if (!string.IsNullOrEmpty(where))
            {
                GetDatabaseUsersNumber(siteName, where, includeHidden, includeExpired, out publicUsers, out authenticatedUsers);
                return;
            }

            DateTime now = DateTime.Now;
            List<OnlineSession> sessions;
            lock (mLock)
            {
                sessions = mSessions.Values
                    .Where(s => string.IsNullOrEmpty(siteName) || string.Equals(s.SiteName, siteName, StringComparison.OrdinalIgnoreCase))
                    .Where(s => includeHidden || !s.Hidden)
                    .Where(s => includeExpired || (s.Expires > now))
                    .ToList();
            }

            publicUsers = sessions.Count(s => s.UserID <= 0);
            authenticatedUsers = sessions.Count(s => s.UserID > 0);
        }


        private static void GetDatabaseUsersNumber(string siteName, string where, bool includeHidden, bool includeExpired, out int publicUsers, out int authenticatedUsers)
        {
            string condition = "(" + where + ")";
            if (!string.IsNullOrEmpty(siteName))
            {
                condition += " AND SessionSiteID IN (SELECT SiteID FROM CMS_Site WHERE SiteName = @SiteName)";
            }
            if (!includeHidden)
            {
                condition += " AND (SessionUserIsHidden = 0 OR SessionUserIsHidden IS NULL)";
            }
            if (!includeExpired)
            {
                condition += " AND SessionExpired = 0";
            }

            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT SUM(CASE WHEN SessionUserID IS NULL THEN 1 ELSE 0 END) AS PublicUsers, SUM(CASE WHEN SessionUserID IS NULL THEN 0 ELSE 1 END) AS AuthenticatedUsers FROM CMS_Session WHERE " + condition,
                new object[,] { { "@SiteName", siteName ?? "", null } }, QueryTypeEnum.SQLQuery);

            DataRow row = DataHelper.DataSourceIsEmpty(ds) ? null : ds.Tables[0].Rows[0];
            publicUsers = (row != null) ? ValidationHelper.GetInteger(row["PublicUsers"], 0) : 0;
            authenticatedUsers = (row != null) ? ValidationHelper.GetInteger(row["AuthenticatedUsers"], 0) : 0;
        }
    }
}
