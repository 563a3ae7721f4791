using System;

using CMS.DataEngine;

namespace CMS.Synchronization
{
    /// <summary>
    /// Staging target server (class Staging.Server): the columns the sync-log list reads.
    /// </summary>
    [Serializable]
    public class ServerInfo : AbstractInfo<ServerInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public new const string OBJECT_TYPE = "staging.server";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, OBJECT_TYPE, "Staging.Server", "ServerID", null, null, "ServerName", null, null, null, null, null)
        {
            ModuleName = "cms.staging",
        };


        /// <summary>
        /// Empty server.
        /// </summary>
        public ServerInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the server from a row of its table.
        /// </summary>
        public ServerInfo(System.Data.DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the server.
        /// </summary>
        public virtual int ServerID
        {
            get { return GetIntegerValue("ServerID", 0); }
            set { SetValue("ServerID", value); }
        }


        /// <summary>
        /// ID of the site the server belongs to.
        /// </summary>
        public virtual int ServerSiteID
        {
            get { return GetIntegerValue("ServerSiteID", 0); }
            set { SetValue("ServerSiteID", value); }
        }
    }
}


namespace CMS.Synchronization
{
    /// <summary>
    /// Saves the staging target servers.
    /// </summary>
    public static class ServerInfoProvider
    {
        /// <summary>
        /// Inserts or updates the server.
        /// </summary>
        public static void SetServerInfo(ServerInfo server)
        {
            server.Generalized.SetObject();
        }
    }
}
