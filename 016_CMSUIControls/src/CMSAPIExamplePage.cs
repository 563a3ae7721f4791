using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;

using CMS.Base;
using CMS.EventLog;
using CMS.ExtendedControls;
using CMS.Helpers;
using CMS.IO;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page class for API examples.
    /// </summary>
    public abstract partial class CMSAPIExamplePage : GlobalAdminPage
    {
        /// <summary>
        /// States of the parser which looks for the end of the method code.
        /// </summary>
        private enum FSMStateEnum
        {
            InCode = 0,
            PossibleComment = 1,
            InLineComment = 2,
            InBlockComment = 3,
            PossibleBlockCommentEnd = 4,
            InString = 5
        }


        private Control mCodeControl;
        private UpdatePanel mCodeUpdatePanel;


        /// <summary>
        /// Code control.
        /// </summary>
        public Control CodeControl
        {
            get
            {
                // The first ExtendedTextArea found is cached for the page's lifetime.
                return mCodeControl ?? (mCodeControl = ControlsHelper.GetChildControl(Page, typeof(ExtendedTextArea), true));
            }
        }


        /// <summary>
        /// Code update panel.
        /// </summary>
        public UpdatePanel CodeUpdatePanel
        {
            get
            {
                // The as-cast yields null if the found control is not an UpdatePanel, and null is
                // cached as no value.
                return mCodeUpdatePanel ?? (mCodeUpdatePanel = ControlsHelper.GetChildControl(Page, typeof(CMSUpdatePanel), "pnlUpdateCode") as UpdatePanel);
            }
        }


        /// <summary>
        /// Raises the <see cref="E:Load" /> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ScriptHelper.RegisterDialogScript(Page);
        }


        /// <summary>
        /// Reads the source code from the given file and inserts code into the code box. 
        /// </summary>
        /// <param name="filePath">Path to the file which contains code</param>
        /// <param name="method">Method which code will be displayed</param>
        public void ReadCode(string filePath, string method)
        {
            try
            {
                string text = File.ReadAllText(filePath);
                // Any failure, such as a missing file, is logged and not rethrown, so DisplayCode
                // is never reached.
                DisplayCode(GetMethodCode(text, method));
            }
            catch (Exception ex)
            {
                // Log exception
                EventLogProvider.LogException("APIExample", "EXCEPTION", ex);
            }
        }


        /// <summary>
        /// Gets the source code of the specified method.
        /// </summary>
        /// <param name="text">File content</param>
        /// <param name="method">Method which code will be displayed</param>
        private string GetMethodCode(string text, string method)
        {
            // Only private, public or protected methods returning void or bool are found, and the
            // first match in the file is used.
            Match regexMatch = RegexHelper.GetRegex("(private|public|protected)\\s+(void|bool)\\s+" + method + @"\s*\(").Match(text);
            
            char ch;

            FSMStateEnum state = FSMStateEnum.InCode;

            int pos = regexMatch.Success ? regexMatch.Index : -1;

            if (pos < 0)
            {
                // With no matching declaration, an empty string is returned instead of scanning
                // the file.
                return "";
            }

            int textLen = text.Length;

            // Get the indentation level - substracting the level not to move the whole documemt to the right
            int c = pos - 1;

            // The prefix starts with a newline, so the later Replace strips indentation only at
            // line starts. Every character before the declaration on its line counts as one space.
            StringBuilder indentationString = new StringBuilder("\n");
            while (c >= 0)
            {
                if (text[c] == '\n')
                {
                    break;
                }
                else
                {
                    indentationString.Append(" ");
                }
                c -= 1;
            }

            // Scanning starts at the first brace after the declaration, so opened becomes 1 on the
            // very first character.
            c = text.IndexOf('{', pos);

            int opened = 0;
            // A do-while is needed because opened is still zero before the first brace is read.
            // The loop stops once the braces balance or the text ends.
            do
            {
                ch = text[c];
                switch (state)
                {
                    case FSMStateEnum.InCode:
                        if (ch == '{')
                        {
                            opened += 1;
                        }
                        else if (ch == '}')
                        {
                            opened -= 1;
                        }
                        else if (ch == '/')
                        {
                            state = FSMStateEnum.PossibleComment;
                        }
                        else if (ch == '"')
                        {
                            state = FSMStateEnum.InString;
                        }
                        break;

                    case FSMStateEnum.PossibleComment:
                        if (ch == '/')
                        {
                            /* Inside one line comment */
                            state = FSMStateEnum.InLineComment;
                        }
                        else if (ch == '*')
                        {
                            /* Inside block comment */
                            state = FSMStateEnum.InBlockComment;
                        }
                        else if (ch == '{')
                        {
                            // A lone slash was not a comment, so this character is still handled
                            // as code and its brace or quote is counted.
                            opened += 1;
                            state = FSMStateEnum.InCode;
                        }
                        else if (ch == '}')
                        {
                            opened -= 1;
                            state = FSMStateEnum.InCode;
                        }
                        else if (ch == '"')
                        {
                            state = FSMStateEnum.InString;
                        }
                        else
                        {
                            state = FSMStateEnum.InCode;
                        }
                        break;

                    case FSMStateEnum.InLineComment:
                        if (ch == '\n')
                        {
                            state = FSMStateEnum.InCode;
                        }
                        break;

                    case FSMStateEnum.InBlockComment:
                        if (ch == '*')
                        {
                            state = FSMStateEnum.PossibleBlockCommentEnd;
                        }
                        break;
                    case FSMStateEnum.PossibleBlockCommentEnd:
                        if (ch == '/')
                        {
                            state = FSMStateEnum.InCode;
                        }
                        else if (ch == '*')
                        {
                            state = FSMStateEnum.PossibleBlockCommentEnd;
                        }
                        else
                        {
                            state = FSMStateEnum.InBlockComment;
                        }
                        break;

                    case FSMStateEnum.InString:
                        if (ch == '"')
                        {
                            state = FSMStateEnum.InCode;
                        }
                        else if (ch == '\\')
                        {
                            // Escape sequence
                            c++;
                        }
                        break;
                }

                // After the loop, c points one past the closing brace, so the substring includes
                // it.
                c++;
            }
            while ((opened > 0) && (c < textLen));

            // For example, with the declaration indented by 8 spaces, each "\n" followed by 8
            // spaces becomes "\n" and the body moves left by 8.
            return text.Substring(pos, c - pos).Replace(indentationString.ToString(), "\n");
        }


        /// <summary>
        /// Runs all API examples.
        /// </summary>
        public virtual void RunAll()
        {

        }


        /// <summary>
        /// Cleans up all API examples.
        /// </summary>
        public virtual void CleanUpAll()
        {

        }
    }
}
