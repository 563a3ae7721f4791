// Stand-in for AjaxControlToolkit's Accordion and AccordionPane, which no package registry serves for
// .NET Framework on Mono: the called members only, rendering the panes (header and content, the selected
// pane's content shown, the others hidden until the client script opens them).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Panes of which one is open at a time.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class Accordion : WebControl
    {
        private readonly List<AccordionPane> mPanes = new List<AccordionPane>();


        /// <summary>Panes, in order.</summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<AccordionPane> Panes => mPanes;

        /// <summary>Index of the open pane.</summary>
        public int SelectedIndex { get; set; }

        /// <summary>CSS class of the headers.</summary>
        public string HeaderCssClass { get; set; }

        /// <summary>CSS class of the open pane's header.</summary>
        public string HeaderSelectedCssClass { get; set; }

        /// <summary>CSS class of the contents.</summary>
        public string ContentCssClass { get; set; }


        /// <summary>
        /// Renders as a div.
        /// </summary>
        public Accordion()
            : base(HtmlTextWriterTag.Div)
        {
        }


        /// <summary>
        /// Adds the panes as child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            foreach (var pane in mPanes)
            {
                Controls.Add(pane);
            }
        }


        /// <summary>
        /// Creates the panes before the page loads, so their controls take part in the page life cycle.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }


        /// <summary>
        /// Renders each pane: its header and content, the content hidden unless the pane is open.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < mPanes.Count; i++)
            {
                var pane = mPanes[i];
                bool open = (i == SelectedIndex);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, open ? (HeaderSelectedCssClass ?? HeaderCssClass) : HeaderCssClass);
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                pane.HeaderContainer.RenderControl(writer);
                writer.RenderEndTag();
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ContentCssClass);
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, open ? "block" : "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                pane.ContentContainer.RenderControl(writer);
                writer.RenderEndTag();
            }
        }
    }


    /// <summary>
    /// Pane of an accordion: a header and a content template.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class AccordionPane : WebControl
    {
        /// <summary>Template of the header.</summary>
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single), Browsable(false)]
        public ITemplate Header { get; set; }

        /// <summary>Template of the content.</summary>
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single), Browsable(false)]
        public ITemplate Content { get; set; }

        /// <summary>Container of the instantiated header.</summary>
        public Control HeaderContainer { get; private set; }

        /// <summary>Container of the instantiated content.</summary>
        public Control ContentContainer { get; private set; }


        /// <summary>
        /// Instantiates the templates into their containers.
        /// </summary>
        protected override void CreateChildControls()
        {
            HeaderContainer = new PlaceHolder { ID = "header" };
            ContentContainer = new PlaceHolder { ID = "content" };
            Header?.InstantiateIn(HeaderContainer);
            Content?.InstantiateIn(ContentContainer);
            Controls.Add(HeaderContainer);
            Controls.Add(ContentContainer);
        }


        /// <summary>
        /// Creates the containers before the page loads.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }
    }
}
