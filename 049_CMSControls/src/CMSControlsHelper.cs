using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace CMS.Controls
{
    /// <summary>
    /// Controls of the current request: the filters by name, the page manager and the editable controls.
    /// </summary>
    public static class CMSControlsHelper
    {
        private static T Item<T>(string key) where T : class
        {
            return HttpContext.Current?.Items[key] as T;
        }


        private static Dictionary<string, Control> Filters
        {
            get
            {
                var filters = Item<Dictionary<string, Control>>("CMSControlsHelper.Filters");
                if ((filters == null) && (HttpContext.Current != null))
                {
                    HttpContext.Current.Items["CMSControlsHelper.Filters"] = filters = new Dictionary<string, Control>(System.StringComparer.OrdinalIgnoreCase);
                }
                return filters;
            }
        }


        /// <summary>
        /// The filter registered under the name in this request, or null.
        /// </summary>
        public static Control GetFilter(string filterName)
        {
            Control filter = null;
            Filters?.TryGetValue(filterName ?? "", out filter);
            return filter;
        }


        /// <summary>
        /// Registers the filter under the name for this request.
        /// </summary>
        public static void SetFilter(string filterName, Control filter)
        {
            if ((Filters != null) && !string.IsNullOrEmpty(filterName))
            {
                Filters[filterName] = filter;
            }
        }


        /// <summary>
        /// Page manager of the current request.
        /// </summary>
        public static IPageManager CurrentPageManager
        {
            get
            {
                return Item<IPageManager>("CMSControlsHelper.PageManager");
            }
            set
            {
                if (HttpContext.Current != null)
                {
                    HttpContext.Current.Items["CMSControlsHelper.PageManager"] = value;
                }
            }
        }


        /// <summary>
        /// Editable controls of the current page.
        /// </summary>
        public static List<ICMSEditableControl> CurrentEditableControls
        {
            get
            {
                return CollectEditableControls(HttpContext.Current?.Handler as Page);
            }
        }


        /// <summary>
        /// Editable controls within the control, in the order of the control tree.
        /// </summary>
        public static List<ICMSEditableControl> CollectEditableControls(Control parent)
        {
            var result = new List<ICMSEditableControl>();
            Collect(parent, result);
            return result;
        }


        private static void Collect(Control control, List<ICMSEditableControl> result)
        {
            if (control == null)
            {
                return;
            }
            if (control is ICMSEditableControl)
            {
                result.Add((ICMSEditableControl)control);
            }
            foreach (Control child in control.Controls)
            {
                Collect(child, result);
            }
        }
    }
}
