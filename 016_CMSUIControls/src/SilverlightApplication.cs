using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using CMS;
using CMS.Helpers;
using CMS.Base;
using CMS.GlobalHelper;
using CMS.ExtendedControls;


namespace CMS.UIControls
{
    /// <summary>
    /// Silverlight 2 application control.
    /// </summary>
    [ToolboxData("<{0}:SilverlightApplication runat=\"server\"></{0}:SilverlightApplication>")]
    public class SilverlightApplication : Panel, INamingContainer
    {
        #region "Constants"

        /// <summary>
        /// Internal constant for the error handling function.
        /// </summary>
        public const string SILVERLIGHT_APPLICATION_ONERROR = "onSilverlightError";

        #endregion


        #region "Private members"

        /// <summary>
        /// Array of additional parameters.
        /// </summary>
        private string[,] mAdditionalParameters;

        #endregion


        #region "Constructor"

        /// <summary>
        /// Creates the control with its default settings.
        /// </summary>
        public SilverlightApplication()
        {
            ApplicationPath = String.Empty;
            MinimumVersion = "3.0.40624.0";
            Parameters = String.Empty;
            Width = new Unit(320);
            Height = new Unit(240);
            ContainerBackground = Color.Transparent;
            IsWindowless = true;
            AutoUpgrade = true;
            EnableHtmlAccess = true;
            AllowHtmlPopupWindow = true;
            OnSilverlightError = String.Empty;
            Enabled = true;
        }

        #endregion


        #region "Public properties"

        /// <summary>
        /// Indicates whether the silverlight application should be windowless or not.
        /// </summary>
        [DefaultValue(true)]
        [Bindable(true)]
        [Category("Properties")]
        [Description("Indicates whether the silverlight application should be windowless or not.")]
        public bool IsWindowless
        {
            get;
            set;
        }


        /// <summary>
        /// Relative path to the silverlight application.
        /// </summary>
        [Bindable(true)]
        [Category("Properties")]
        [UrlProperty("*.xap")]
        [DefaultValue("")]
        [Description("Relative path to the silverlight application.")]
        public string ApplicationPath
        {
            get;
            set;
        }


        /// <summary>
        /// Minimum version of the Microsoft Silverlight which is required by the current silverlight application.
        /// </summary>
        [Category("Properties")]
        [DefaultValue("3.0.40624.0")]
        [Bindable(true)]
        [Description(" Minimum version of the Microsoft Silverlight which is required by the current silverlight application.")]
        public string MinimumVersion
        {
            get;
            set;
        }


        /// <summary>
        /// Silverlight application parameters.
        /// </summary>
        [Bindable(true)]
        [DefaultValue("")]
        [Description("Silverlight application parameters.")]
        [Category("Properties")]
        public string Parameters
        {
            get;
            set;
        }


        /// <summary>
        /// Silverlight application container width.
        /// </summary>
        [DefaultValue(320)]
        [Bindable(true)]
        [Category("Properties")]
        [Description("Silverlight application container width.")]
        public override Unit Width
        {
            get;
            set;
        }


        /// <summary>
        /// Silverlight application container height.
        /// </summary>
        [DefaultValue(240)]
        [Bindable(true)]
        [Category("Properties")]
        [Description("Silverlight application container height.")]
        public override Unit Height
        {
            get;
            set;
        }


        /// <summary>
        /// Silverlight application container background.
        /// </summary>
        [Bindable(true)]
        [Description("Silverlight application container background.")]
        [Category("Properties")]
        public Color ContainerBackground
        {
            get;
            set;
        }


        /// <summary>
        /// AutoUpgrade attribute.
        /// </summary>
        [DefaultValue(true)]
        [Category("Properties")]
        [Description("AutoUpgrade attribute.")]
        [Bindable(true)]
        public bool AutoUpgrade
        {
            get;
            set;
        }


        /// <summary>
        /// Indicates whether the Html access is enabled.
        /// </summary>
        [Bindable(true)]
        [Category("Properties")]
        [Description("Indicates whether the Html access is enabled.")]
        [DefaultValue(true)]
        public bool EnableHtmlAccess
        {
            get;
            set;
        }


        /// <summary>
        /// Indicates whether the Html popup window is enabled.
        /// </summary>
        [Category("Properties")]
        [Bindable(true)]
        [Description("Indicates whether the Html popup window is enabled.")]
        [DefaultValue(true)]
        public bool AllowHtmlPopupWindow
        {
            get;
            set;
        }


        /// <summary>
        /// Name of the javascript function used for silverlight error handling.
        /// </summary>
        [Category("Properties")]
        [DefaultValue(true)]
        [Bindable(true)]
        [Description("Name of the javascript function used for silverlight error handling.")]
        public string OnSilverlightError { get; set; }


        /// <summary>
        /// If set to false only alternate content is rendered.
        /// </summary>
        [DefaultValue(true)]
        [Description("If set to false only alternate content is rendered.")]
        [Bindable(true)]
        [Category("Properties")]
        public override bool Enabled
        {
            set;
            get;
        }


        /// <summary>
        /// ClientID of the object Html element.
        /// </summary>
        [Description("ClientID of the object Html element.")]
        [Category("Properties")]
        [Bindable(false)]
        public string ContainerClientID
        {
            get
            {
                return ClientID + "_SilverlightApplicationContainer";
            }
        }


        /// <summary>
        /// UniqueID of the object Html element.
        /// </summary>
        [Bindable(false)]
        [Category("Properties")]
        [Description("UniqueID of the object Html element.")]
        public string ContainerUniqueID
        {
            get
            {
                return UniqueID + "$SilverlightApplicationContainer";
            }
        }


        /// <summary>
        /// Array of additional parameters.
        /// </summary>
        [Description("Array of additional parameters.")]
        [Bindable(false)]
        [Category("Properties")]
        public string[,] AdditionalParameters
        {
            get
            {
                return mAdditionalParameters;
            }
            set
            {
                mAdditionalParameters = value;
            }
        }


        /// <summary>
        /// Gets the child controls
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                // Children are created before the collection is handed out, so callers never see
                // it half built.
                EnsureChildControls();
                return base.Controls;
            }
        }


        /// <summary>
        /// Resolved url of the silverlight application.
        /// </summary>
        private string ResolvedUrl
        {
            get
            {
                // A new Guid is appended on every render, so the source URL differs each time and
                // the browser cannot reuse a cached .xap. The N format gives 32 hex digits with no
                // hyphens, e.g. "app.xap?guid=3f2a...e9".
                return String.Format("{0}?guid={1:N}", URLHelper.ResolveUrl(ApplicationPath, true, false), Guid.NewGuid());
            }
        }

        #endregion


        #region "Page events handlers"

        /// <summary>
        /// Converts a 32-bit ARGB color into a string containing the equivalent hex representation.
        /// </summary>
        /// <param name="color">Color to convert.</param>
        private string ColorToHex(Color color)
        {
            // Alpha comes first, matching the plug-in's #AARRGGBB form. Color.Transparent (A=0,
            // R=G=B=255) becomes "#00FFFFFF".
            return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Renders object HTML parameter.
        /// </summary>
        /// <param name="writer">Html text writer.</param>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        private void RenderObjectParam(HtmlTextWriter writer, string name, string value)
        {
            writer.WriteLine(String.Format("<param name=\"{0}\" value=\"{1}\" />", name, value));
        }


        /// <summary>
        /// Renders html object tag.
        /// </summary>
        /// <param name="writer">Html text writer.</param>
        public virtual void RenderObjectAttributes(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ContainerClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, ContainerUniqueID);
            writer.AddAttribute("data", "data:application/x-silverlight-2,");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "application/x-silverlight-2");
            // Pixel units are written as a bare number (320, not "320px"); any other unit keeps
            // its suffix, e.g. "50%".
            writer.AddAttribute(HtmlTextWriterAttribute.Width, Width.Type == UnitType.Pixel ? Width.Value.ToString() : Width.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Height, Height.Type == UnitType.Pixel ? Height.Value.ToString() : Height.ToString());
        }


        /// <summary>
        /// Renders object HTML parameters.
        /// </summary>
        /// <param name="writer">Html text writer.</param>
        public virtual void RenderObjectParameters(HtmlTextWriter writer)
        {
            RenderObjectParam(writer, "autoUpgrade", AutoUpgrade.ToString().ToLowerCSafe());
            RenderObjectParam(writer, "background", ColorToHex(ContainerBackground));
            // ClientID always leads initParams, followed by a comma and then Parameters. With
            // empty Parameters the value ends with the comma, e.g. "ClientID=ctl00_app,".
            RenderObjectParam(writer, "initParams", String.Format("ClientID={0},", ClientID) + Parameters);
            RenderObjectParam(writer, "enableHtmlAccess", EnableHtmlAccess.ToString().ToLowerCSafe());
            RenderObjectParam(writer, "isWindowless", IsWindowless.ToString().ToLowerCSafe());
            RenderObjectParam(writer, "source", ResolvedUrl);
            RenderObjectParam(writer, "windowless", IsWindowless.ToString().ToLowerCSafe());
            RenderObjectParam(writer, "allowHtmlPopupWindow", AllowHtmlPopupWindow.ToString().ToLowerCSafe());
            // An empty name falls back to the built-in handler, which OnLoad registers under that
            // same condition.
            RenderObjectParam(writer, "onerror", String.IsNullOrEmpty(OnSilverlightError) ? SILVERLIGHT_APPLICATION_ONERROR : OnSilverlightError);

            // create additional parameters
            if ((AdditionalParameters != null) && (AdditionalParameters.Length > 0))
            {
                // Rows run along dimension 0. Column 0 holds the parameter name and column 1 its
                // value, so the second dimension needs at least two columns or indexing throws.
                int upperBound = AdditionalParameters.GetUpperBound(0);
                for (int i = 0; i <= upperBound; i++)
                {
                    RenderObjectParam(writer, AdditionalParameters[i, 0], AdditionalParameters[i, 1]);
                }
            }
        }


        /// <summary>
        /// Renders the control.
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer)
        {
            if (!Visible)
            {
                return;
            }

            // The enclosing div is always written for a visible control; when disabled it holds only the child controls.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (Enabled)
            {
                // AddAttribute applies to the next tag opened, so the attributes must be added
                // before the object tag begins. The child controls rendered afterwards end up
                // inside the object as its alternate content.
                RenderObjectAttributes(writer);
                writer.RenderBeginTag(HtmlTextWriterTag.Object);
                RenderObjectParameters(writer);
            }

            // Render alternative content
            base.RenderControl(writer);

            // End the object tag
            if (Enabled)
            {
                // Closes the object tag only when it was opened, keeping the tags balanced in both
                // states.
                writer.RenderEndTag();
            }

            // End enclosing div tag
            writer.RenderEndTag();
        }


        /// <summary>
        /// OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Check if javascript function is defined
            if (String.IsNullOrEmpty(OnSilverlightError) && Enabled)
            {
                // Braces are doubled because the script passes through String.Format. Image and
                // media errors are ignored; every other error is raised as a script Error with the
                // details gathered below.
                string errorScript = String.Format(@"
                function {0}(sender, args) 
                {{
                    var appSource = '';
                    if (sender != null && sender != 0) 
                    {{
                        appSource = sender.getHost().Source;
                    }}
                    var errorType = args.ErrorType;
                    var iErrorCode = args.ErrorCode;

                    if (errorType == 'ImageError' || errorType == 'MediaError') 
                    {{
                        return;
                    }}

                    var errMsg = 'Unhandled Error in Silverlight Application ' + appSource + '\n';
                    errMsg += 'Code: ' + iErrorCode + '    \n';
                    errMsg += 'Category: ' + errorType + '       \n';
                    errMsg += 'Message: ' + args.ErrorMessage + '     \n';

                    if (errorType == 'ParserError') 
                    {{
                        errMsg += 'File: ' + args.xamlFile + '     \n';
                        errMsg += 'Line: ' + args.lineNumber + '     \n';
                        errMsg += 'Position: ' + args.charPosition + '     \n';
                    }}
                    else if (errorType == 'RuntimeError') 
                    {{
                        if (args.lineNumber != 0) 
                        {{
                            errMsg += 'Line: ' + args.lineNumber + '     \n';
                            errMsg += 'Position: ' + args.charPosition + '     \n';
                        }}
                        errMsg += 'MethodName: ' + args.methodName + '     \n';
                    }}
                    throw new Error(errMsg);
                }}", SILVERLIGHT_APPLICATION_ONERROR);

                // Register the javascript error handler
                ScriptHelper.RegisterClientScriptBlock(this, GetType(), "SilverlightApplication_OnError", ScriptHelper.GetScript(errorScript), false);
            }
        }


        /// <summary>
        /// PreRender.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (Enabled)
            {
                // The plug-in support script is needed only when the object tag is actually
                // rendered.
                ScriptHelper.RegisterSilverlight(Page);
            }
        }

        #endregion
    }
}
