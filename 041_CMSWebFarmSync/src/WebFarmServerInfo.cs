using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// A server of the web farm (table CMS_WebFarmServer).
    /// </summary>
    [Serializable]
    public class WebFarmServerInfo : AbstractInfo<WebFarmServerInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WebFarmServerInfoProvider), WebFarmObjectType.WEBFARMSERVER, "cms.webfarmserver", "ServerID", null, null, "ServerName", "ServerDisplayName", null, null, null, null);


        /// <summary>
        /// Server ID.
        /// </summary>
        public virtual int ServerID
        {
            get { return GetIntegerValue("ServerID", 0); }
            set { SetValue("ServerID", value); }
        }


        /// <summary>
        /// Code name of the server (its CMSWebFarmServerName).
        /// </summary>
        public virtual string ServerName
        {
            get { return GetStringValue("ServerName", ""); }
            set { SetValue("ServerName", value); }
        }


        /// <summary>
        /// Display name of the server.
        /// </summary>
        public virtual string ServerDisplayName
        {
            get { return GetStringValue("ServerDisplayName", ""); }
            set { SetValue("ServerDisplayName", value); }
        }


        /// <summary>
        /// Root URL of the server's application.
        /// </summary>
        public virtual string ServerURL
        {
            get { return GetStringValue("ServerURL", ""); }
            set { SetValue("ServerURL", value); }
        }


        /// <summary>
        /// True if the server takes part in the farm.
        /// </summary>
        public virtual bool ServerEnabled
        {
            get { return GetBooleanValue("ServerEnabled", false); }
            set { SetValue("ServerEnabled", value); }
        }


        /// <summary>
        /// Empty server.
        /// </summary>
        public WebFarmServerInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Server from the data row.
        /// </summary>
        public WebFarmServerInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }
    }
}
