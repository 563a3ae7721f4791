using System.Web.UI;

namespace CMS.Controls
{
    /// <summary>
    /// Interface for the content pages.
    /// </summary>
    public interface IContentPage
    {
        #region "Properties"

        /// <summary>
        /// Control managers container.
        /// </summary>
        Control ManagersContainer
        {
            // Implementers expose the page area that hosts manager controls, so callers can add
            // controls there without knowing the page layout.
            get;
            set;
        }


        /// <summary>
        /// Control logs container.
        /// </summary>
        Control LogsContainer
        {
            get;
            set;
        }


        /// <summary>
        /// Script manager control.
        /// </summary>
        ScriptManager ScriptManagerControl
        {
            // Reads may be null when no script manager has been assigned yet; EnsureScriptManager
            // is the member that guarantees one exists and returns it.
            get;
            set;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Ensures the script manager control.
        /// </summary>
        ScriptManager EnsureScriptManager();

        #endregion
    }
}
