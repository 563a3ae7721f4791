using System;
using System.Text;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;
using CMS.ExtendedControls;
using CMS.Helpers;
using CMS.PortalEngine;

using CMS.Core;

namespace CMS.PortalControls
{
	/// <summary>
	/// Image which toggles state of web part property.
	/// </summary>
	public class EditableToggleWebPartImage : Image
	{
		#region "Variables"

		private CMSAbstractWebPart mParentWebPart;
		private bool mParentWebPartSearched;

		#endregion


		#region "Public properties"

		/// <summary>
		/// Address of the image when parent web part property is true.
		/// </summary>
        public string TrueImageUrl 
        { 
            get; 
            set; 
        }


		/// <summary>
		/// Address of the image when parent web part property is false.
		/// </summary>
		public string FalseImageUrl 
        { 
            get; 
            set; 
        }


		/// <summary>
		/// Parent web part of which this one is a part.
        /// </summary>
        public CMSAbstractWebPart ParentWebPart
        {
            get
            {
                // The searched flag caches a failed lookup as well, so a missing parent is looked
                // for once and then read as null, without throwing.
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
                // Assigning the parent clears the flag, so assigning null lets the next read
                // search the control tree again.
                mParentWebPartSearched = false;
            }
        }


		/// <summary>
		/// Name of the property to be changed (boolean is required).
		/// </summary>
		public string PropertyName 
        { 
            get; 
            set; 
        }


		/// <summary>
		/// Current value of the property.
		/// </summary>
		public bool Value
        {
            get;
            set;
        }

		#endregion


		#region "Constructors"

		/// <summary>
		/// Constructor.
		/// </summary>
		public EditableToggleWebPartImage()
		{
			EnableViewState = false;
		}


		/// <summary>
		/// OnPreRender override.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

            // Check if the parent control has been found
            CMSAbstractWebPart parentWebPart = ParentWebPart;
            // With no parent web part or no property name, both the image and the click handler
            // stay as they are in markup.
            if ((parentWebPart != null) && !String.IsNullOrEmpty(PropertyName))
            {
                // Get the image hyperlinks
                string imgUrl1 = UIHelper.GetImageUrl(Page, TrueImageUrl, false, false);
                // Both addresses are resolved here because both go to the client script, which
                // switches between them on each click.
                string imgUrl2 = UIHelper.GetImageUrl(Page, FalseImageUrl, false, false);

                if (parentWebPart.IsDesign && (parentWebPart.ViewMode != ViewModeEnum.LiveSite))
                {
                    // Register the script
                    ScriptHelper.RegisterJQuery(Page);
                    PortalHelper.RegisterLayoutsScript(Page);

                    // Build the call
                    StringBuilder sb = new StringBuilder();
                    // The argument order must match the client ToggleProperty function: web part
                    // id, property name, then the true image and the false image.
                    sb.Append("ToggleProperty(event, this, '", parentWebPart.ShortClientID, "', '", PropertyName,  "', '", imgUrl1, "', '", imgUrl2, "'); return false;");

                    // Set click handler
                    Attributes.Add("onclick", sb.ToString());

                    // Set tooltip
                    ToolTip = ResHelper.GetString("EditableToggleWebPartImage.Hint");
                }

				// Use one image or the second one
				if (Value)
				{
					// The image is picked from Value in every view mode, so the live site shows
					// the same state as design mode.
					ImageUrl = imgUrl1;
				}
				else
				{
					ImageUrl = imgUrl2;
				}
			}
		}

		#endregion
	}
}
