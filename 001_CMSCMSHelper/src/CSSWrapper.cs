/*
 * Exposes one string property of each object in an info object collection as CSS text. The
 * constructor narrows the collection with GetSubsetWhereNotEmpty and stores it in both the hiding
 * Collection property and the base one, so base enumeration and the naming members here read the
 * same subset. GetProperty post-processes each value before it is handed out.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.UI.WebControls;

using CMS.DataEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.IO;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.CMSHelper
{
    public class CSSWrapper : CollectionPropertyWrapper<BaseInfo>, INamedEnumerable
    {
        public new InfoObjectCollection Collection
        {
            get;
            protected set;
        }

        public CSSWrapper(InfoObjectCollection collection, string propertyName)
            : base(collection, propertyName)
        {
            Collection = collection.GetSubsetWhereNotEmpty(propertyName);
            base.Collection = Collection;
        }

        protected override ObjectProperty GetProperty(BaseInfo obj)
        {
            var wrapper = base.GetProperty(obj);
            var value = (string)wrapper.Value;
            // Null or empty values are returned untouched. Otherwise macros are resolved only when
            // CSSHelper allows it, the charset is trimmed, and CRLF is appended unless the text
            // already ends in a line feed: a{} becomes a{} plus CRLF.
            if (!String.IsNullOrEmpty(value))
            {
                if (CSSHelper.ResolveMacrosInCSS)
                {
                    value = CMSContext.ResolveMacros(value);
                }
                value = CSSHelper.TrimCharset(value);
                if (!value.EndsWithCSafe("\n"))
                {
                    value += "\r\n";
                }
                wrapper.InjectValue(value);
            }
            return wrapper;
        }

        public bool ItemsHaveNames
        {
            get
            {
                return Collection.ItemsHaveNames;
            }
        }

        public bool SortNames
        {
            get
            {
                return Collection.SortNames;
            }
            set
            {
                Collection.SortNames = value;
            }
        }

        public string GetObjectName(object obj)
        {
            // obj must be an ObjectProperty; any other type makes this cast throw
            // InvalidCastException.
            var wrapper = (ObjectProperty)obj;
            return Collection.GetObjectName(wrapper.Object);
        }
    }
}
