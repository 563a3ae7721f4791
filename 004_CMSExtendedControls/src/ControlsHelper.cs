using System;
using System.Web;
using System.Web.UI;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Control with a short client ID.
    /// </summary>
    public interface IShortID
    {
        /// <summary>Short client ID.</summary>
        string ShortID { get; set; }
    }


    /// <summary>
    /// Extensions of controls.
    /// </summary>
    public static class ControlsExtensions
    {
        /// <summary>
        /// Gives the control a short ID unique in the request ("s0", "s1", ...) when it has none, and uses it as the
        /// control ID when none is set.
        /// </summary>
        public static void SetShortID(this IShortID control)
        {
            if (string.IsNullOrEmpty(control.ShortID))
            {
                var items = HttpContext.Current?.Items;
                int index = (items != null) ? ((int?)items["ShortIDCounter"] ?? 0) : 0;
                if (items != null)
                {
                    items["ShortIDCounter"] = index + 1;
                }
                control.ShortID = "s" + index;
            }
            var c = control as Control;
            if ((c != null) && string.IsNullOrEmpty(c.ID))
            {
                c.ID = control.ShortID;
            }
        }


        /// <summary>
        /// Loads the user control of the path; null when the file does not exist.
        /// </summary>
        public static Control LoadUserControl(this TemplateControl parent, string path)
        {
            if (!System.Web.Hosting.HostingEnvironment.VirtualPathProvider.FileExists(path))
            {
                return null;
            }
            return parent.LoadControl(path);
        }
    }


    /// <summary>
    /// Helpers of the control tree.
    /// </summary>
    public static class ControlsHelper
    {
        /// <summary>
        /// The first control of the type below the parent (depth first; the parent's own children first unless recursive only), or null.
        /// </summary>
        public static Control GetChildControl(Control parent, Type type, bool recursive)
        {
            foreach (Control child in parent.Controls)
            {
                if (type.IsInstanceOfType(child))
                {
                    return child;
                }
            }
            if (recursive)
            {
                foreach (Control child in parent.Controls)
                {
                    Control found = GetChildControl(child, type, true);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// The control of the type with the ID below the parent (at any depth), or null.
        /// </summary>
        public static Control GetChildControl(Control parent, Type type, string id)
        {
            foreach (Control child in parent.Controls)
            {
                if (type.IsInstanceOfType(child) && (child.ID == id))
                {
                    return child;
                }
                Control found = GetChildControl(child, type, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }


        /// <summary>
        /// The closest parent of the type, or null.
        /// </summary>
        public static T GetParentControl<T>(Control control) where T : Control
        {
            for (Control c = control?.Parent; c != null; c = c.Parent)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }


        /// <summary>
        /// The first non-null property of the parents of the type, nearest first; the current value when it is set.
        /// </summary>
        public static TResult GetParentProperty<TParent, TResult>(Control control, Func<TParent, TResult> property, TResult currentValue) where TParent : Control where TResult : class
        {
            for (var parent = GetParentControl<TParent>(control); (currentValue == null) && (parent != null); parent = GetParentControl<TParent>(parent))
            {
                currentValue = property(parent);
            }
            return currentValue;
        }
    }
}
