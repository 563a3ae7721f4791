/*
 * Renders a template inside a control that ASP.NET partial caching can store, keyed by the request
 * URL and the control's client ID. When the container sits directly inside a
 * PartialCachingControl, OnInit sets that wrapper's cache dependency from a per-URL expiry key
 * plus any extra dependency keys. It also sets the vary-by-custom string from the shared
 * CacheItems. The constructor supplies the template, the minutes and the dependencies that OnInit
 * and CreateChildControls read later.
 */
using System;
using System.ComponentModel;
using System.Web.Caching;
using System.Web.UI;

using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Container with cacheable content
    /// </summary>
    [ToolboxItem(false)]
    [PartialCaching(31536000, "*", null, "control;username;viewmode;sitename;lang;browser")]
    public class PartiallyCachedTemplateContainer : Control, INamingContainer
    {
        #region "Variables"

        ITemplate mContentTemplate = null;
        int mCacheMinutes = 0;
        string mCacheDependencies = null;

        /// <summary>
        /// Static, so one value is shared by every container; assigning it changes vary-by-custom
        /// for all later initializations.
        /// </summary>
        static string mCacheItems;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets the items the cached content varies by, separated by semicolons
        /// </summary>
        public static string CacheItems
        {
            get
            {
                // Loaded lazily from the CMSPartialCacheItems app setting; assigning null makes
                // the next read load it again.
                if (mCacheItems == null)
                {
                    mCacheItems = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSPartialCacheItems"], "control;username;sitename;lang");
                }
                return mCacheItems;
            }
            set
            {
                mCacheItems = value;
            }
        }


        /// <summary>
        /// Number of minutes the content will be cached
        /// </summary>
        public int CacheMinutes
        {
            get
            {
                return mCacheMinutes;
            }
            set
            {
                mCacheMinutes = value;
            }
        }


        /// <summary>
        /// Cache dependencies used for expiration of the content
        /// </summary>
        public string CacheDependencies
        {
            get
            {
                return mCacheDependencies;
            }
            set
            {
                mCacheDependencies = value;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Constructor
        /// </summary>
        public PartiallyCachedTemplateContainer(ITemplate template, int cacheMinutes, string cacheDependencies)
        {
            mContentTemplate = template;
            mCacheMinutes = cacheMinutes;
            mCacheDependencies = cacheDependencies;
        }


        /// <summary>
        /// Add values to cache settings
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Add dependencies
            if (Parent is PartialCachingControl)
            {
                PartialCachingControl pcc = Parent as PartialCachingControl;
                if (pcc != null)
                {
                    // Lowercased key combining raw URL and client ID, so the same control on two
                    // URLs gets separate expiry keys.
                    string controlKey = ("controlexpiracy|" + URLHelper.RawUrl + "|" + this.ClientID).ToLowerCSafe();
                    // The time passed is CacheMinutes from now; for example, 15 gives now plus 15
                    // minutes.
                    CacheHelper.EnsureKey(controlKey, DateTime.Now.AddMinutes(CacheMinutes));

                    // Dependency keys are newline-separated and always start with "partial" and
                    // the control key.
                    string dependencies = "partial\n" + controlKey;

                    // Use only if some dependencies are set
                    string dependency = ValidationHelper.GetString(this.CacheDependencies, "##NONE##");
                    // For example, "a\nb" yields "partial\n<controlKey>\na\nb".
                    if (dependency != "##NONE##")
                    {
                        dependencies = dependencies + "\n" + dependency;
                    }

                    pcc.Dependency = (CacheDependency)CacheHelper.GetCacheDependency(dependencies);
                    pcc.CachePolicy.SetVaryByCustom(CacheItems);
                }
            }
        }


        /// <summary>
        /// Creates new controls
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // Template controls become children of this naming container, so their IDs are scoped
            // under its ClientID.
            mContentTemplate.InstantiateIn(this);
        }

        #endregion
    }    
}
