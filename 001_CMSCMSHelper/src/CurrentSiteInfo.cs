using System;

using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.WorkflowEngine;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Site management.
    /// </summary>
    public class CurrentSiteInfo : SiteInfo
    {
        #region "Variables"

        /// <summary>
        /// Site instantiating time.
        /// </summary>
        protected DateTime mInstantiated = DateTime.Now;

        #endregion


        /// <summary>
        /// Indicates if the current culture should be combined with default culture.
        /// </summary>
        public bool CombineWithDefaultCulture
        {
            get
            {
                // Read by site name through the provider on every access instead of being stored
                // on this instance.
                return SiteInfoProvider.CombineWithDefaultCulture(this.SiteName);
            }
        }


        /// <summary>
        /// Indicates if the current culture should be combined with default culture.
        /// </summary>
        public bool CombineFilesWithDefaultCulture
        {
            get
            {
                return SiteInfoProvider.CombineFilesWithDefaultCulture(this.SiteName);
            }
        }


        /// <summary>
        /// Property holding current site's default currency.
        /// </summary>
        public int SiteDefaultCurrencyID
        {
            get
            {
                // Returns 0 when no main currency comes back for this site ID.
                var currency = ModuleCommands.ECommerceGetMainCurrency(this.SiteID);
                if (currency != null)
                {
                    return currency.ObjectID;
                }
                return 0;
            }
        }


        /// <summary>
        /// Indicates if site site object is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Validity is checked against the time this instance was created.
                return !this.IsObjectInvalid(this.mInstantiated);
            }
        }


        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public CurrentSiteInfo(SiteInfo sourceInfo, bool keepSourceData)
            : base(sourceInfo, keepSourceData)
        {
            // Domain aliases are assigned explicitly in both constructors, on top of the copied
            // site data.
            SiteDomainAliases = sourceInfo.SiteDomainAliases;
        }


        /// <summary>
        /// Constructor.
        /// </summary>       
        public CurrentSiteInfo()
        {
            // Load data according to current context
            SiteInfo site = SiteInfoProvider.GetCurrentSite();
            // When there is no current site, the instance keeps no copied data and no domain
            // aliases.
            if (site != null)
            {
                // Copy site data
                DataClassFactory.CopyClassData(site.Generalized.DataClass, mDataClass);

                SiteDomainAliases = site.SiteDomainAliases;
            }
        }

        #endregion
    }
}
