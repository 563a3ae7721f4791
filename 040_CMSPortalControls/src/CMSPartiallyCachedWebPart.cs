namespace CMS.PortalControls
{
    using System;
    using System.Web.UI;

    using CMS.GlobalHelper;
    using CMS.PortalEngine;

    /// <summary>
    /// User control wrapper for the partially cached web part.
    /// </summary>
    [PartialCachingAttribute(31536000, "*", null, "control;username;viewmode;sitename;lang;browser")]
    public class CMSPartiallyCachedWebPart : UserControl
    {
        #region "Variables"

        private WebPartInstance mWebPartInstance;
        private CMSWebPartZone mParentZone;
        private Control mWebPartControl;

        /// <summary>
        /// This is static, so assigning CacheItems changes the vary-by list for every instance in
        /// the application.
        /// </summary>
        private static string mCacheItems = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Parent web part zone.
        /// </summary>
        public CMSWebPartZone ParentZone
        {
            get
            {
                return this.mParentZone;
            }
        }


        /// <summary>
        /// Web part instance loaded in the container.
        /// </summary>
        public WebPartInstance WebPartInstance
        {
            get 
            {
                return this.mWebPartInstance;
            }
        }


        /// <summary>
        /// Loaded web part control.
        /// </summary>
        public Control WebPartControl
        {
            get
            {
                return this.mWebPartControl;
            }
        }

        /// <summary>
        /// Gets or sets the cache items to vary by
        /// </summary>
        public static string CacheItems
        {
            get
            {
                if (mCacheItems == null)
                {
                    mCacheItems = "control;username;viewmode;sitename;lang;browser";
                }

                return mCacheItems;
            }
            set
            {
                mCacheItems = value;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parentZone">Parent zone</param>
        /// <param name="webPartInstance">Web part instance</param>
        public CMSPartiallyCachedWebPart(CMSWebPartZone parentZone, WebPartInstance webPartInstance)
        {
            this.mParentZone = parentZone;
            this.mWebPartInstance = webPartInstance;
        }


        /// <summary>
        /// Raises Init event.
        /// </summary>
        /// <param name="e">Event argument</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The caching directives in OnInit only apply when ASP.NET wrapped this control in a
            // PartialCachingControl; otherwise the web part is loaded uncached.
            if (this.Parent is PartialCachingControl)
            {
                PartialCachingControl pcc = (PartialCachingControl)this.Parent;
                // A missing or invalid PartialCacheMinutes value becomes 0, so the expiration key
                // is set to expire at the current time.
                int interval = ValidationHelper.GetInteger(this.WebPartInstance.GetValue("PartialCacheMinutes"), 0);

                // Explicitely sets the control id for expiration
                string cachekey = "controlexpiracy|" + URLRewritingEngine.URLRewriter.RawUrl + "|" + this.ClientID;
                // Cache key has to be lower case
                cachekey = cachekey.ToLower();

                // The key's expiry is set to now plus the interval; because the output depends on
                // this key, the cached output is dropped when it expires. For example, 15 minutes
                // set at 10:00 expires at 10:15.
                CacheHelper.EnsureKey(cachekey, DateTime.Now.AddMinutes(interval));

                // The dependency keys are separated by newlines: the expiration key, then the
                // parent page template, so changing the template also drops the cached output.
                string cacheDependency = "partial\n" + cachekey + "\n" + "template|" + this.ParentZone.ZoneInstance.ParentTemplateInstance.ParentPageTemplate.PageTemplateId;
                // "##NONE##" marks that no extra dependencies were configured; any other value is
                // appended as further newline-separated keys.
                string dependFiles = ValidationHelper.GetString(this.WebPartInstance.GetValue("PartialCacheDependencies"), "##NONE##");

                // Add custom dependencies
                if (dependFiles != "##NONE##")
                {
                    cacheDependency += "\n" + dependFiles;
                }

                // Set the cache dependency
                pcc.Dependency = CacheHelper.GetCacheDependency(cacheDependency);   

                // The vary-by string is read at request time, so a CacheItems value assigned at
                // runtime overrides the list in the PartialCaching attribute.
                pcc.CachePolicy.SetVaryByCustom(CacheItems);
            }

            // Child controls are created here so the web part is loaded during Init.
            EnsureChildControls();                        
        }


        /// <summary>
        /// Creates child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.mWebPartControl = CMSWebPartZone.LoadWebPart(this, this.ParentZone, this.WebPartInstance, true);
        }

        #endregion
    }
}
