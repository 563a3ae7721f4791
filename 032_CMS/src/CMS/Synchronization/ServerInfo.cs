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
    }
}
