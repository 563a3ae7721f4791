using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;
using CMS.ExtendedControls;
using CMS.Helpers;
using CMS.SiteProvider;
using CMS.PortalEngine;

using AjaxControlToolkit;


namespace CMS.PortalControls
{
    /// <summary>
    /// Represents editable web part property used in wireframing.
    /// </summary>
    public class EditableWebPartProperty : Literal
    {
        #region "Variables"

        /// <summary>
        /// Text replacements.
        /// </summary>
        protected static object[,] Replacements 
        {
            get 
            {
                // The table is built once and shared by all instances.
                if (mReplacements == null)
                {
                    mReplacements = GetReplacements();
                }

                return mReplacements;
            }
        }


        /// <summary>
        /// Parent web part.
        /// </summary>
        private CMSAbstractWebPart mParentWebPart;


        /// <summary>
        /// True, if the parent web part was already searched for.
        /// </summary>
        private bool mParentWebPartSearched;


        /// <summary>
        /// Text replacements.
        /// </summary>
        private static object[,] mReplacements;

        #endregion


        #region "Properties"

        /// <summary>
        /// Parent web part.
        /// </summary>
        public CMSAbstractWebPart ParentWebPart
        {
            get
            {
                // The flag stops the control tree from being walked again on every access when no
                // parent web part exists and the result is null.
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
                // Clearing the flag means that assigning null causes the next get to search the
                // control tree again.
                mParentWebPartSearched = false;
            }
        }


        /// <summary>
        /// Property name.
        /// </summary>
        public string PropertyName
        {
            get;
            set;
        }


        /// <summary>
        /// Line number.
        /// </summary>
        public int LineNumber
        {
            get;
            set;
        }


        /// <summary>
        /// Editable property type. Default type is 'textbox'.
        /// </summary>
        public EditablePropertyTypeEnum Type
        {
            get;
            set;
        }


        /// <summary>
        /// The inner text of the control is handled as a formcontrol name.
        /// </summary>
        public string FormControl
        {
            get;
            set;
        }


        /// <summary>
        /// CSS class name.
        /// </summary>
        public string CssClass
        {
            get;
            set;
        }


        /// <summary>
        /// Inline style.
        /// </summary>
        public string Style
        {
            get;
            set;
        }


        /// <summary>
        /// Indiciates if HTML of text should be encoded.
        /// </summary>
        public bool Encode
        {
            get;
            set;
        }


        #endregion


        #region "Konstruktors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditableWebPartProperty()
        {
            // Text is replaced with generated HTML in OnPreRender. If view state were kept, that
            // HTML could come back as Text on postback and be wrapped a second time.
            EnableViewState = false;
            Encode = true;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Returns the dialog URL (EditProperty.aspx) for given element ID and form control name.
        /// </summary>
        /// <param name="elementId">Element ID</param>
        /// <param name="formControlName">Form control name.</param>
        public static string GetDialogURL(string elementId, string formControlName)
        {
            string queryParams = QueryHelper.BuildQueryWithHash("elementId", elementId, "formcontrol", formControlName);

            // The query is built with a hash of its parameters, so the dialog receives elementId
            // and formcontrol together with that hash.
            return URLHelper.ResolveUrl("~/CMSModules/PortalEngine/UI/WebParts/EditProperty.aspx" + queryParams, true);
        }


        /// <summary>
        /// Generates the HTML code for given property, containing code to perform online editing in development mode.
        /// </summary>
        public static string GetHTMLCode(string elementId, CMSAbstractWebPart parentWebPart, string propertyName, int lineNumber, EditablePropertyTypeEnum type, string value, string cssClass, string style, string formControlName, bool encode)
        {
            StringBuilder builder = new StringBuilder();

            // Create the start of the span element
            builder.Append("<span");

            // Add the client ID
            if (!string.IsNullOrEmpty(elementId))
            {
                builder.Append(" id=\"", elementId, "\"");
            }

            if ((parentWebPart != null) && !string.IsNullOrEmpty(propertyName))
            {
                // Editing handlers and the hint are added only in design mode when design is not
                // disabled. In every other case the span carries just the id, class and style.
                if (parentWebPart.IsDesign && parentWebPart.ViewMode != ViewModeEnum.DesignDisabled)
                {
                    PortalHelper.RegisterLayoutsScript(parentWebPart.Page);

                    // Form-control properties open the EditProperty dialog. All other types edit
                    // the text inline, passing the type and line number to the script.
                    if (type == EditablePropertyTypeEnum.FormControl)
                    {
                        string dialogUrl = GetDialogURL(elementId, formControlName);

                        // Dialog onclick event
                        builder.Append(" ondblclick=\"", "EditFormControlProperty(event, this, '", parentWebPart.ShortClientID, "', '", propertyName, "', '", dialogUrl, "'); return false;\"");
                    }
                    else
                    {
                        // The value is escaped as a script string and then HTML-encoded, because
                        // it sits inside a quoted JavaScript argument within a double-quoted HTML
                        // attribute.
                        string text = HttpUtility.HtmlEncode(ScriptHelper.GetString(value, false));

                        // Simple text onclick event
                        builder.Append(" ondblclick=\"", "EditTextProperty(event, this, '", parentWebPart.ShortClientID, "', '", propertyName, "', '", type, "', ", lineNumber, ", false, '", text, "'); return false;\"");
                    }

                    // Add the tooltip text
                    builder.Append(" title=\"", ResHelper.GetString("EditableWebPartProperty.Hint"), "\"");
                }
            }

            // Add the CSS class
            if (!string.IsNullOrEmpty(cssClass))
            {
                builder.Append(" class=\"", cssClass, "\"");
            }

            // Add the style
            if (!string.IsNullOrEmpty(style))
            {
                builder.Append(" style=\"", style, "\"");
            }

            builder.Append(">");

            // Check whether the text should be encoded
            if (encode)
            {
                value = HttpUtility.HtmlEncode(value);
            }

            // Ensure proper line endings
            if (type == EditablePropertyTypeEnum.TextArea)
            {
                // Applied after encoding, so the line break markup it inserts is kept as HTML.
                value = TextHelper.EnsureHTMLLineEndings(value);
            }

            // Encoding runs first, so user-typed "<" and ">" are already "&lt;" and "&gt;" here.
            // That is why the arrow patterns match the encoded forms, and why the markup these
            // replacements add is not encoded again.
            value = ApplyReplacements(value, false);
            
            builder.Append(value);

            // Close the span
            builder.Append("</span>");

            return builder.ToString();
        }


        /// <summary>
        /// OnPreRender event handler.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            
            // render the instructions based on the actual render mode
            Text = GetHTMLCode(ClientID, ParentWebPart, PropertyName, LineNumber, Type, Text, CssClass, Style, FormControl, Encode);
        }


        /// <summary>
        /// Builds one spacer span per underscore inside the brackets. For example, "[___]" has
        /// length 5, minus the two brackets gives 3 spans.
        /// </summary>
        public static string GenerateSpaces(System.Text.RegularExpressions.Match m)
        {
            string result = "";
            for (int i = m.ToString().Length - 2, j = 0; j < i; j++)
            {
                result += "<span class=\"WireframeSpace\">&nbsp;</span>";
            }
            return result;
        }


        /// <summary>
        /// Applies text replacements.
        /// </summary>
        public static string ApplyReplacements(string text, bool removeFormatting)
        {
            // Each row holds a pattern, the formatted replacement (string or MatchEvaluator), and
            // the replacement used when formatting is removed. Rows are applied in array order,
            // each to the previous row's output.
            object[,] replacements = Replacements;

            for (int i = 0; i <= replacements.GetUpperBound(0); i++)
            {
                string pattern = ValidationHelper.GetString(replacements[i, 0], "");

                var reg = RegexHelper.GetRegex(pattern, RegexHelper.DefaultOptions | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Column 2 keeps only the inner text ("$1"/"$3") or drops the token (""). Column 1
                // produces the styled spans.
                object repl = removeFormatting ? replacements[i, 2] : replacements[i, 1];
                if (repl is string)
                {
                    text = reg.Replace(text, (string)repl);
                }
                else
                {
                    // Any non-string replacement is cast to MatchEvaluator, so column entries must
                    // be a string or a MatchEvaluator.
                    text = reg.Replace(text, (System.Text.RegularExpressions.MatchEvaluator)repl);
                }
            }

            return text;
        }


        private static string GetIconRe(string ch)
        {
            return @"\[" + ch + @"\]";
        }


        private static string GetIconCode(string cls)
        {
            return "<span class=\"" + cls + "\">&nbsp;</span>";
        }


        private static string GetBracketRe(string ch)
        {
            // Matches "[ch]text[/ch]". The text stops before the first closing tag, and if no
            // closing tag exists, formatting runs to the end of the line. Group 1 is the inner
            // text.
            return @"\[" + ch + @"\]((?:(?!\[/" + ch + @"\]).)+)(?:\[/" + ch + @"\]|$)";
        }


        private static string GetBracketsCode(string cls)
        {
            return "<span class=\"" + cls + "\">$1</span>";
        }


        private static object[,] GetReplacements()
        {
            // Row order matters. The style rule emits "<span style=...>", and "\n" to "<br />"
            // runs last so the earlier patterns never see the inserted tags.
            object[,] replacements = 
			{
				{ GetIconRe("x"), GetIconCode("WireframeCheckBoxChecked"), "" },
				{ GetIconRe(@"\s?"), GetIconCode("WireframeCheckBox"), "" },
				{ GetIconRe("-"), GetIconCode("WireframeMinus"), "" },
				{ GetIconRe(@"\+"), GetIconCode("WireframePlus"), "" },
				{ GetIconRe(@"\^"), GetIconCode("WireframeUp"), "" },
				{ GetIconRe("v"), GetIconCode("WireframeDown"), "" },
				{ GetIconRe(@"\^v"), GetIconCode("WireframeUpDown"), "" },
				{ GetIconRe("&lt;"), GetIconCode("WireframeLeft"), "" },
				{ GetIconRe("&gt;"), GetIconCode("WireframeRight"), "" },
				{ @"\(o\)", GetIconCode("WireframeRadioChecked"), "" },
				{ @"\(\s?\)", GetIconCode("WireframeRadio"), "" },
				{ GetIconRe(@"dir"), GetIconCode("WireframeDir"), "" },
				{ GetIconRe(@"file"), GetIconCode("WireframeFile"), "" },
				{ GetIconRe(@"doc"), GetIconCode("WireframeDoc"), "" },
				{ GetIconRe("(_+)"), new System.Text.RegularExpressions.MatchEvaluator(GenerateSpaces), "" },
				{ GetBracketRe("a"), GetBracketsCode("WireframeLink"), "$1" },
				{ GetBracketRe("i"), GetBracketsCode("WireframeItalics"), "$1" },
				{ GetBracketRe("b"), GetBracketsCode("WireframeBold"), "$1" },
				{ GetBracketRe("u"), GetBracketsCode("WireframeUnderlined"), "$1" },
				{ GetBracketRe("d"), GetBracketsCode("WireframeDisabled"), "$1" },
				{ @"{([a-z]+):(#?[0-9a-z]+)}((?:(?!{[a-z]+}).)+)(?:{[a-z]+}|$)", @"<span style=""$1: $2"">$3</span>", "$3" },
				{ @"\\n", @"<br />", "" }
            };

            return replacements;
        }

        #endregion
    }
}
