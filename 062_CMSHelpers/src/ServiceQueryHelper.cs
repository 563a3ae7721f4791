using System.Web;

namespace CMS.Helpers
{
    /// <summary>
    /// Read-only container over the query string of the current request (the QueryString macro source of the web services).
    /// </summary>
    public class ServiceQueryHelper : ReadOnlyRequestContainer
    {
        private static readonly ServiceQueryHelper mInstance = new ServiceQueryHelper();


        private ServiceQueryHelper()
        {
        }


        public static ServiceQueryHelper Instance
        {
            get { return mInstance; }
        }


        protected override object GetRequestValue(HttpRequest request, string name)
        {
            return request.QueryString[name];
        }
    }
}
