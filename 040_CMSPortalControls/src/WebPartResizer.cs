using System;
using System.Text;
using System.Web.UI.WebControls;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.ExtendedControls;
using CMS.PortalEngine;


namespace CMS.PortalControls
{
    /// <summary>
    /// WebPartResizer.
    /// </summary>
    public class WebPartResizer : Literal
    {
        #region "Variables"

        private CMSAbstractWebPart mParentWebPart;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Height property name.
        /// </summary>
        public string HeightPropertyName
        {
            get;
            set;
        }


        /// <summary>
        /// Width property name.
        /// </summary>
        public string WidthPropertyName
        {
            get;
            set;
        }


        /// <summary>
        /// ID of a boxed image that should be reinitialized after resizing the corresponding element.
        /// </summary>
        public string BoxedImageID
        {
            get;
            set;
        }


        /// <summary>
        /// ID of the resized element.
        /// </summary>
        public string ResizedElementID
        {
            get;
            set;
        }


        /// <summary>
        /// Encloses the resizer control within a div element.
        /// </summary>
        public bool RenderEnvelope
        {
            get;
            set;
        }


        /// <summary>
        /// Invert width (e.g. for right-aligned elements).
        /// </summary>
        public bool Inverted
        {
            get;
            set;
        }


        /// <summary>
        /// Absolutely positioned element displaying the current width/height.
        /// </summary>
        public string InfoElementID
        {
            get;
            set;
        }


        /// <summary>
        /// URL of the resizer image.
        /// </summary>
        public string ImageUrl
        {
            get;
            set;
        }


        /// <summary>
        /// Parent web part of which this one is a part. (Mandatory)
        /// </summary>
        public CMSAbstractWebPart ParentWebPart
        {
            get
            {
                // Only a null field starts the search, and it throws when no web part ancestor is
                // found, so the null check in OnPreRender never fails.
                if (mParentWebPart == null)
                {
                    mParentWebPart = ControlsHelper.GetParentControl<CMSAbstractWebPart>(this);
                    if (mParentWebPart == null)
                    {
                        throw new Exception("[WebPartResizer.ParentWebPart]: This control must be used within a web part control.");
                    }
                }
                return mParentWebPart;
            }
            set
            {
                mParentWebPart = value;
            }
        }


        /// <summary>
        /// If true, resizer will only allow horizontal resizing.
        /// </summary>
        public bool HorizontalOnly
        {
            get;
            set;
        }


        /// <summary>
        /// If true, resizer will only allow vertical resizing.
        /// </summary>
        public bool VerticalOnly
        {
            get;
            set;
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public WebPartResizer()
        {
            WidthPropertyName = "WebPartWidth";
            HeightPropertyName = "WebPartHeight";
            // View state is off, so the property-name defaults and the changes made in OnPreRender
            // apply to the current request only.
            EnableViewState = false;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// OnPreRender override.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            string cssClass = "WebPartResizerHandle";

            // If only horizontal resizing is allowed
            if (HorizontalOnly)
            {
                // Clearing the height property name turns off the vertical resizer script further
                // down, which is how horizontal-only mode takes effect.
                HeightPropertyName = "";
                cssClass += " HorizontalOnly";
                if (string.IsNullOrEmpty(ImageUrl))
                {
                    ImageUrl = "CMSModules/CMS_PortalEngine/ResizeHorz.png";
                }
            }
            // If only vertical resizing is allowed
            else if (VerticalOnly)
            {
                // HorizontalOnly is tested first, so when both flags are set, only horizontal
                // resizing applies.
                WidthPropertyName = "";
                cssClass += " VerticalOnly";
                if (string.IsNullOrEmpty(ImageUrl))
                {
                    ImageUrl = "CMSModules/CMS_PortalEngine/ResizeVert.png";
                }
            }

            // Both axis resizing allowed
            if (string.IsNullOrEmpty(ImageUrl))
            {
                // This supplies the default image for two-axis resizing, and only when no earlier
                // branch or explicit ImageUrl has set one.
                ImageUrl = "CMSModules/CMS_PortalEngine/Resize.png";
            }

            // Check if the parent web part has been found
            CMSAbstractWebPart parentWebPart = ParentWebPart;
            // Without a resized element ID the resizer has nothing to act on, so it is hidden,
            // just as it is outside design mode.
            if ((parentWebPart != null) && parentWebPart.IsDesign && (parentWebPart.ViewMode != ViewModeEnum.LiveSite) && !String.IsNullOrEmpty(ResizedElementID))
            {
                StringBuilder sb = new StringBuilder();

                if (RenderEnvelope)
                {
                    sb.Append("<div class=\"WebPartResizer\">");
                }

                // Create the img tag
                string imageUrlResolved = UIHelper.GetImageUrl(Page, ImageUrl, false, false);
                // The onmousedown attribute is opened here and filled by the resizer scripts
                // below, so each script has to end in a way that lets the next statement follow
                // it.
                sb.Append("<img class=\"", cssClass, "\" src=\"", imageUrlResolved, "\" onmousedown=\"");

                // Add horizontal resizer
                if (!String.IsNullOrEmpty(WidthPropertyName))
                {
                    sb.Append(parentWebPart.GetHorizontalResizerScript(ResizedElementID, WidthPropertyName, Inverted, InfoElementID, null));
                }

                // Add vertical resizer
                if (!String.IsNullOrEmpty(HeightPropertyName))
                {
                    sb.Append(parentWebPart.GetVerticalResizerScript(ResizedElementID, HeightPropertyName, InfoElementID, null));
                }

                // Add boxed image init
                if (!String.IsNullOrEmpty(BoxedImageID))
                {
                    sb.Append("InitBoxedImage('", ResizedElementID, "', '", BoxedImageID, "');");
                }

                // The handler ends with return false so the mouse-down does not start the
                // browser's default image drag or text selection.
                sb.Append(" return false;\"");

                // Add title
                sb.Append(" title=\"", ResHelper.GetString("WebPartResizer.Hint"), "\"");

                sb.Append(" />");

                if (RenderEnvelope)
                {
                    sb.Append("</div>");
                }

                Text = sb.ToString();
            }
            else
            {
                // Hiding the control renders no markup at all, including the envelope div.
                Visible = false;
            }
        }

        #endregion
    }
}
