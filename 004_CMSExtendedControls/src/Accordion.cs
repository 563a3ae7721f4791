using System;
using System.ComponentModel;
using System.Web.UI;

using AjaxControlToolkit;

using CMS.Base;
using CMS.Helpers;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Accordion control.
    /// </summary>
    [ToolboxItem(false)]
    public class CMSAccordion : Accordion, IShortID
    {
        #region "IShortID Members"

        /// <summary>
        /// Control's unique identifier used for the client-side objects naming.
        /// </summary>
        public string ShortID
        {
            // Auto-property with no default; it stays null until SetShortID assigns it during
            // OnInit.
            get;
            set;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// OnInit event handler.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The short ID is assigned before base.OnInit runs, so the identifier already exists
            // when the toolkit's own initialization and any Init handlers execute.
            ControlsExtensions.SetShortID(this);
            base.OnInit(e);
        }

        #endregion
    }


    /// <summary>
    /// Accordion pane control.
    /// </summary>
    [ToolboxItem(false)]
    public class CMSAccordionPane : AccordionPane, IShortID
    {
        #region "IShortID Members"

        /// <summary>
        /// Control's unique identifier used for the client-side objects naming.
        /// </summary>
        public string ShortID
        {
            get;
            set;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// OnInit event handler.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The pane sets its own short ID the same way as the accordion, before base
            // initialization, so each pane's client-side objects get a compact name too.
            ControlsExtensions.SetShortID(this);
            base.OnInit(e);
        }

        #endregion
    }
}
