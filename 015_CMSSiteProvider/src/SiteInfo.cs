using System;
using System.Collections;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(SiteInfo), SiteInfo.OBJECT_TYPE)]

namespace CMS.SiteProvider
{
    /// <summary>
    /// Site (table CMS_Site): its code name, the domain it answers on and its domain aliases.
    /// </summary>
    [Serializable]
    public class SiteInfo : AbstractInfo<SiteInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.site";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(SiteInfoProvider), OBJECT_TYPE, "cms.site", "SiteID", null, null, "SiteName", "SiteName", null, null, null, null);


        private Hashtable mSiteDomainAliases;


        /// <summary>
        /// Creates an empty site.
        /// </summary>
        public SiteInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the site from a row of CMS_Site.
        /// </summary>
        public SiteInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Total price of an order in the main currency from which shipping is free, -1 (off) when unset.
        /// </summary>
        public virtual double SiteStoreShippingFreeLimit
        {
            get { return GetDoubleValue("SiteStoreShippingFreeLimit", -1); }
            set { SetValue("SiteStoreShippingFreeLimit", value); }
        }


        /// <summary>
        /// Creates the site from the source site's data: the same data when keepSourceData, else a copy.
        /// </summary>
        public SiteInfo(SiteInfo sourceInfo, bool keepSourceData)
            : base(TYPEINFO)
        {
            if (sourceInfo == null)
            {
                throw new ArgumentNullException("sourceInfo");
            }
            mDataClass = keepSourceData ? sourceInfo.DataClass : sourceInfo.DataClass.Clone();
        }


        public virtual int SiteID
        {
            get { return GetIntegerValue("SiteID", 0); }
            set { SetValue("SiteID", value); }
        }


        /// <summary>
        /// Code name of the site.
        /// </summary>
        public virtual string SiteName
        {
            get { return GetStringValue("SiteName", ""); }
            set { SetValue("SiteName", value); }
        }


        /// <summary>
        /// Main domain of the site (host name without the port).
        /// </summary>
        public virtual string DomainName
        {
            get { return GetStringValue("SiteDomainName", ""); }
            set { SetValue("SiteDomainName", value); }
        }


        /// <summary>
        /// Domain aliases of the site: the lower-case alias name to the alias name as stored. Read
        /// from CMS_SiteDomainAlias on first use unless set.
        /// </summary>
        public virtual Hashtable SiteDomainAliases
        {
            get
            {
                if (mSiteDomainAliases == null)
                {
                    var aliases = new Hashtable();
                    if (SiteID > 0)
                    {
                        DataSet ds = ConnectionHelper.ExecuteQuery("cms.sitedomainalias.selectall", new object[,] { { "@SiteID", SiteID, null } }, "SiteID = @SiteID");
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            string alias = Convert.ToString(dr["SiteDomainAliasName"]);
                            aliases[alias.ToLowerInvariant()] = alias;
                        }
                    }
                    mSiteDomainAliases = aliases;
                }
                return mSiteDomainAliases;
            }
            set
            {
                mSiteDomainAliases = value;
            }
        }


        /// <summary>
        /// Display name of the site.
        /// </summary>
        public virtual string DisplayName
        {
            get { return GetStringValue("SiteDisplayName", ""); }
            set { SetValue("SiteDisplayName", value); }
        }


        /// <summary>
        /// Description of the site.
        /// </summary>
        public virtual string Description
        {
            get { return GetStringValue("SiteDescription", ""); }
            set { SetValue("SiteDescription", value); }
        }


        /// <summary>
        /// Status of the site (column SiteStatus: RUNNING or STOPPED).
        /// </summary>
        public virtual SiteStatusEnum Status
        {
            get { return (GetStringValue("SiteStatus", "") == "RUNNING") ? SiteStatusEnum.Running : SiteStatusEnum.Stopped; }
            set { SetValue("SiteStatus", (value == SiteStatusEnum.Running) ? "RUNNING" : "STOPPED"); }
        }


        /// <summary>
        /// ID of the site's default CSS stylesheet, 0 for none.
        /// </summary>
        public virtual int SiteDefaultStylesheetID
        {
            get { return GetIntegerValue("SiteDefaultStylesheetID", 0); }
            set { SetValue("SiteDefaultStylesheetID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// ID of the stylesheet of the site's editors, 0 for none.
        /// </summary>
        public virtual int SiteDefaultEditorStylesheet
        {
            get { return GetIntegerValue("SiteDefaultEditorStylesheet", 0); }
            set { SetValue("SiteDefaultEditorStylesheet", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// ID of the site's default country, 0 for none.
        /// </summary>
        public virtual int SiteDefaultCountryID
        {
            get { return GetIntegerValue("SiteDefaultCountryID", 0); }
            set { SetValue("SiteDefaultCountryID", (value > 0) ? (object)value : null); }
        }
    }
}


namespace CMS.SiteProvider
{
    /// <summary>
    /// Status of a site.
    /// </summary>
    public enum SiteStatusEnum
    {
        /// <summary>The site is running.</summary>
        Running = 0,

        /// <summary>The site is stopped.</summary>
        Stopped = 1
    }


    /// <summary>
    /// Thrown when a site can't run because another running site has its domain.
    /// </summary>
    public class RunningSiteException : System.Exception
    {
        public RunningSiteException(string message)
            : base(message)
        {
        }
    }
}
