using System;
using System.Collections.Generic;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Exception thrown when invalid query or form parameters are used
    /// </summary>
    public class InvalidParametersException : Exception
    {
        /// <summary>
        /// Creates new instance of invalid parameters exception, which is thrown when invalid query parameter or form parameter is used
        /// </summary>
        /// <param name="invalidFormParams">List of invalid form parameters</param>
        /// <param name="invalidQueryParams">List of invalid query parameters</param>
        public InvalidParametersException(List<string> invalidFormParams, List<string> invalidQueryParams, string path, string url)
            : base(CreateMessage(invalidFormParams, invalidQueryParams, path, url))
        {
        }


        /// <summary>
        /// Creates an informative message with list of invalid form and query parameters
        /// </summary>
        /// <param name="invalidFormParams">List of invalid form params</param>
        /// <param name="invalidQueryParams">List of invalid query params</param>
        public static string CreateMessage(List<string> invalidFormParams, List<string> invalidQueryParams, string path, string url)
        {
            // The raw URL of the current request is always reported, whatever path or url are
            // passed. Those two are only appended at the end, and only when they are not null.
            string result =  "Invalid parameters: '" + CMSContext.RawUrl + "'\n";
            // A null list means no invalid parameter of that kind was found, so its whole section
            // is left out of the message.
            if (invalidFormParams != null)
            {
                int i = 0;
                result  += "\nForm parameters: \n";
                foreach (string s in invalidFormParams)
                {
                    // Line breaks go between names, not after each one, so a section ends without
                    // a trailing newline.
                    if (i > 0)
                    {
                        result+="\n";
                    }
                    result += s;
                    i++;
                }
            }

            if (invalidQueryParams != null)
            {
                int i = 0;
                result += "\nQueryString parameters: \n";
                foreach (string s in invalidQueryParams)
                {
                    if (i > 0)
                    {
                        result += "\n";
                    }
                    result += s;
                    i++;
                }
            }
            result += "\n\nTo allow additional parameters, edit the parameters.config file." ;

            if (path != null)
            {
                result += " Current path: '" + path + "'.";
            }

            if (url != null)
            {
                result += " Current URL: '" + url + "'.";
            }

            return result;
        }
    }
}
