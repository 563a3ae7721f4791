using System;
using System.Web;

using CMS.SettingsProvider;

namespace CMS.Helpers
{
    /// <summary>
    /// Read-only container over values of the current request; null outside a request.
    /// </summary>
    public abstract class ReadOnlyRequestContainer : ISimpleDataContainer
    {
        public object this[string columnName]
        {
            get { return GetValue(columnName); }
            set { SetValue(columnName, value); }
        }


        public object GetValue(string columnName)
        {
            var context = HttpContext.Current;
            return (context == null) ? null : GetRequestValue(context.Request, columnName);
        }


        /// <summary>
        /// Value of the name in the request.
        /// </summary>
        protected abstract object GetRequestValue(HttpRequest request, string name);


        /// <exception cref="NotSupportedException">Always</exception>
        public bool SetValue(string columnName, object value)
        {
            throw new NotSupportedException("[" + GetType().Name + ".SetValue]: The request values are read-only.");
        }
    }
}
