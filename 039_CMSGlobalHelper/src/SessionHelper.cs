using System.Web;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Values of the current user's session.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// Value stored in the session, null when there is none or no session.
        /// </summary>
        public static object GetValue(string name)
        {
            var session = (HttpContext.Current != null) ? HttpContext.Current.Session : null;
            return (session != null) ? session[name] : null;
        }


        /// <summary>
        /// Stores the value in the session (null removes it); does nothing without a session.
        /// </summary>
        public static void SetValue(string name, object value)
        {
            var session = (HttpContext.Current != null) ? HttpContext.Current.Session : null;
            if (session == null)
            {
                return;
            }

            if (value == null)
            {
                session.Remove(name);
            }
            else
            {
                session[name] = value;
            }
        }
    }
}
