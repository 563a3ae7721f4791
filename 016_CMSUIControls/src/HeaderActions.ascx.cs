using System.Web.UI.WebControls;

namespace CMS.UIControls
{
    /// <summary>
    /// Base header action bar; every property here has fixed default getters and ignored setters,
    /// so a derived control must override both accessors for a setting to take effect.
    /// </summary>
    public class HeaderActions : CMSUserControl
    {
        #region "Variables"

        /// <summary>
        /// Event raised when an action is performed.
        /// </summary>
        public event CommandEventHandler ActionPerformed = null;

        // Types of header actions
        public const string TYPE_LINKBUTTON = "linkbutton";
        public const string TYPE_HYPERLINK = "hyperlink";
        public const string TYPE_SAVEBUTTON = "savebutton";

        #endregion


        #region "Properties"

        /// <summary>
        /// Header actions.
        /// </summary>
        public virtual string[,] Actions
        {
            get
            {
                // Null means no actions by default; a derived control supplies the rows of action
                // definitions.
                return null;
            }
            // The assigned value is discarded here, so reading Actions back still returns null
            // unless overridden.
            set
            {
            }
        }


        /// <summary>
        /// Indicates whether the actions are enabled.
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                // Actions count as enabled by default, and assigning false changes nothing in this
                // base class.
                return true;
            }
            set
            {
            }
        }


        /// <summary>
        /// Indicates whether image buttons are used.
        /// </summary>
        public virtual bool UseImageButton
        {
            get
            {
                return false;
            }
            set
            {
            }
        }


        /// <summary>
        /// Width of the separator between actions.
        /// </summary>
        public virtual int SeparatorWidth
        {
            get
            {
                // Default separator width is 20; the setter ignores the value, so a derived
                // control must override it to change the width.
                return 20;
            }
            set
            {
            }
        }


        /// <summary>
        /// CSS class of the icons.
        /// </summary>
        public virtual string IconCssClass
        {
            get
            {
                // Null means no icon CSS class is applied by default.
                return null;
            }
            set
            {
            }
        }


        /// <summary>
        /// CSS class of the links.
        /// </summary>
        public virtual string LinkCssClass
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


        /// <summary>
        /// CSS class of the panel.
        /// </summary>
        public virtual string PanelCssClass
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


        /// <summary>
        /// Help topic name.
        /// </summary>
        public virtual string HelpTopicName
        {
            get
            {
                // Help topic, help name and help icon URL all default to null, which a derived
                // control can treat as no help link.
                return null;
            }
            set
            {
            }
        }


        /// <summary>
        /// Help name.
        /// </summary>
        public virtual string HelpName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


        /// <summary>
        /// Help icon URL.
        /// </summary>
        public virtual string HelpIconUrl
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Reloads the data.
        /// </summary>
        public virtual void ReloadData()
        {
        }


        /// <summary>
        /// Raises the 'ActionPerformed' event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        protected void RaiseActionPerformed(object sender, CommandEventArgs e)
        {
            // The check skips the call when no handler is attached, so raising the event with no
            // subscribers does nothing.
            if (ActionPerformed != null)
            {
                ActionPerformed(sender, e);
            }
        }

        #endregion
    }
}
