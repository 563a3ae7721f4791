using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CMS.SiteProvider;
using CMS.WorkflowEngine;
using CMS.PortalEngine;
using CMS.MacroEngine;
using CMS.Helpers;

namespace CMS.PortalControls
{
    /// <summary>
    /// Defines path macro methods
    /// </summary>
    class PathMacroMethods : MacroMethodContainer
    {
        /// <summary>
        /// Returns where condition for path parts for current path.
        /// </summary>
        /// <param name="context">Evaluation context</param>
        /// <param name="parameters">Parameters</param>
        /// <params>
        /// <param name="pathColumn" type="string">Column which will be used for filtering of path parts.</param>
        /// <param name="path" type="string">Path to process.</param>
        /// </params>
        [MacroMethod(typeof(string), "Returns where condition for path parts for current path.", 2)]
        [MacroMethodParam(0, "pathColumn", typeof(string), "Column which will be used for filtering of path parts.")]
        [MacroMethodParam(1, "path", typeof(string), "Pate to process.")]
        public static object WhereItemInPath(EvaluationContext context, params object[] parameters)
        {
            // With fewer than two arguments, an empty condition is returned rather than an error.
            if (parameters.Length < 2)
            {
                return String.Empty;
            }

            // A null path becomes an empty string here, which yields no parts.
            var path = Convert.ToString(parameters[1]);
            var pathColumn = Convert.ToString(parameters[0]);
            // Leading, trailing and doubled slashes are dropped, so "/a//b/" gives the same parts
            // as "/a/b".
            var parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return " (1 = 0) ";
            }
            var result = new StringBuilder();

            result.Append(" ", pathColumn, " IN (");

            string current = String.Empty;
            foreach (var part in parts)
            {
                // current is empty only before the first segment, so a comma goes before every
                // value but the first.
                if (!String.IsNullOrEmpty(current))
                {
                    result.Append(',');
                }

                // Quotes are doubled per segment. Each prefix is kept, so "/a/b" yields
                // N'/a',N'/a/b'.
                current += "/" + part.Replace("'", "''");

                result.Append("N'", current, "'");
            }

            return result.Append(") ").ToString();
        }
    }
}
