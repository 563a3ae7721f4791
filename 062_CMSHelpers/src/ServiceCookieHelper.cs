using System.Web;

namespace CMS.Helpers
{
    /// <summary>
    /// Read-only container over the cookies of the current request (the Cookies macro source of the web services).
    /// </summary>
    public class ServiceCookieHelper : ReadOnlyRequestContainer
    {
        private static readonly ServiceCookieHelper mInstance = new ServiceCookieHelper();


        private ServiceCookieHelper()
        {
        }


        public static ServiceCookieHelper Instance
        {
            get { return mInstance; }
        }


        protected override object GetRequestValue(HttpRequest request, string name)
        {
            var cookie = request.Cookies[name];
            return (cookie == null) ? null : cookie.Value;
        }
    }
}
