using System;
using System.Text;

using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.PortalEngine;
using CMS.Controls;
using CMS.ExtendedControls;

namespace CMS.PortalControls
{
    /// <summary>
    /// Control displaying a color of the specified web part property.
    /// </summary>
    public class EditableWebPartColor : PlaceHolder
    {
        #region "Variables"

        private CMSAbstractWebPart mParentWebPart;

        #endregion


        #region "Public properties"

        /// <summary>
        /// The property of the parent webpart to be edited.
        /// </summary>
        public string PropertyName
        {
            get;
            set;
        }


        /// <summary>
        /// Default color.
        /// </summary>
        public string Color
        {
            get;
            set;
        }


        /// <summary>
        /// CSS class.
        /// </summary>
        public string CssClass
        {
            get;
            set;
        }


        /// <summary>
        /// ID of the element whose color property should be changed.
        /// </summary>
        public string TargetElementID
        {
            get;
            set;
        }


        /// <summary>
        /// CSS style.
        /// </summary>
        public string CssStyle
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
                // The lookup runs only while the field is null, so a parent assigned through the
                // setter is kept and never searched for again.
                if (mParentWebPart == null)
                {
                    mParentWebPart = ControlsHelper.GetParentControl<CMSAbstractWebPart>(this);

                    // Parent web part is mandatory
                    if (mParentWebPart == null)
                    {
                        // There is no fallback, so any read of this property outside a web part
                        // throws, including the reads in OnPreRender and Render.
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

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditableWebPartColor()
        {
            PropertyName = "Color";
            Color = "#0f0";
            CssClass = "ColorPicker";
            // View state is off, so every property here has to be set again from markup or code on
            // each request.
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

            // The null check never fails, because the getter throws first when no parent web part
            // exists.
            if (ParentWebPart != null && !String.IsNullOrEmpty(PropertyName))
            {
                PortalHelper.RegisterLayoutsScript(Page);
            }
        }


        /// <summary>
        /// Renders the control.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Render color element
            writer.Write("<div class=\"{0}\" style=\"background-color: {1}; {2}\"", CssClass, Color, CssStyle);

            CMSAbstractWebPart parentWebPart = ParentWebPart;
            // The id and double-click editing are added only in design mode outside the live site,
            // so live pages get a plain colored div.
            if (parentWebPart.IsDesign && (parentWebPart.ViewMode != ViewModeEnum.LiveSite))
            {
                // Add Attributes
                writer.Write(" id=\"{0}\" ondblclick=\"EditColorProperty(event, this, '{1}', '{2}', '{3}', '{4}'); return false;\"",
                    ClientID, parentWebPart.ShortClientID, PropertyName, EditablePropertyTypeEnum.Color, TargetElementID);
                writer.Write(" title=\"{0}\"", ResHelper.GetString("EditableWebPartColor.Hint"));
            }
            writer.Write(">");
            // An empty div gets a non-breaking space so it still takes up room and can be
            // double-clicked.
            if (Controls.Count > 0)
            {
                base.Render(writer);
            }
            else
            {
                writer.Write("&nbsp;");
            }
            writer.Write("</div>");
        }

        #endregion
    }
}
