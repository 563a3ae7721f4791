using System;
using System.Web.UI.WebControls;
using CMS.GlobalHelper;
using CMS.ExtendedControls;
using CMS.Helpers;
using CMS.SiteProvider;
using CMS.PortalEngine;

namespace CMS.PortalControls
{
    /// <summary>
    /// Image controller for editing a web part property.
    /// </summary>
    public class EditableWebPartImage : Image
    {
        #region "Variables"

        private CMSAbstractWebPart mParentWebPart;
        private bool mParentWebPartSearched;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Parent web part of which this one is a part.
        /// </summary>
        public CMSAbstractWebPart ParentWebPart
        {
            get
            {
                // A failed search is remembered, so a control with no parent web part is looked
                // for only once and then stays inert.
                if ((mParentWebPart == null) && !mParentWebPartSearched)
                {
                    mParentWebPart = ControlsHelper.GetParentControl<CMSAbstractWebPart>(this);
                    mParentWebPartSearched = true;
                }
                return mParentWebPart;
            }
            set
            {
                mParentWebPart = value;
                mParentWebPartSearched = false;
            }
        }


        /// <summary>
        /// Name of the web part property to be edited.
        /// </summary>
        public string PropertyName
        { 
            get; 
            set; 
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditableWebPartImage()
        {
            EnableViewState = false;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Returns dialog URL to be called when editing the image property.
        /// </summary>
        public string GetDialogURL()
        {
            // The file picker is limited to png, gif and jpg files, starts in the Wireframes theme
            // folder, and gets this control's ClientID so the selection can be written back to it.
            string url = "~/CMSFormControls/Selectors/SelectFileOrFolder/Default.aspx" +
                            QueryHelper.BuildQueryWithHash("allowed_extensions", "png;gif;jpg",
                                "starting_path", "~/App_Themes/Wireframes",
                                "editor_clientid", ClientID,
                                "allow_manage", "1");
            return ResolveUrl(url);
        }


        /// <summary>
        /// OnPreRender override.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Check if the parent web part has been found
            CMSAbstractWebPart parentWebPart = ParentWebPart;
            // Editing is wired up only in design mode outside the live site; in any other case the
            // image renders as plain markup.
            if ((parentWebPart != null) && !String.IsNullOrEmpty(PropertyName) && parentWebPart.IsDesign && (parentWebPart.ViewMode != ViewModeEnum.LiveSite))
            {
                // Register custom scripts
                PortalHelper.RegisterLayoutsScript(Page);

                // Get modal dialog URL
                string url = GetDialogURL();

                // Build handler
                string script = String.Format("EditImageProperty(event, this, '{0}', '{1}', '{2}'); return false;", parentWebPart.ShortClientID, PropertyName, url);
                Attributes.Add("ondblclick", script);
                // Native image dragging is blocked so a browser drag does not get in the way of
                // the double-click edit.
                Attributes.Add("ondragstart", "return false");

                // Set tooltip
                ToolTip = ResHelper.GetString("EditableWebPartImage.Hint");
            }
        }

        #endregion
    }
}
