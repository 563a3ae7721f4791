using CMS.Base;
using CMS.DataEngine;
using CMS.Helpers;
using CMS.MacroEngine;

namespace CMS.WebServices
{
    /// <summary>
    /// Provides macro resolver used by web services functionality.
    /// </summary>
    public class ServiceResolver : MacroResolver
    {
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceResolver"/> class.
        /// </summary>
        public ServiceResolver()
            : base(false)
        {

        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Checks the datasources.
        /// </summary>
        /// <param name="expression">Expression</param>
        /// <param name="context">Evaluation context</param>
        public override EvaluationResult CheckDataSources(string expression, EvaluationContext context)
        {
            // Names are lowered before matching, so "QueryString" and "QUERYSTRING" reach the same
            // branch as "querystring".
            switch (expression.ToLowerCSafe())
            {
                case "querystring":
                    if (MacroStaticSettings.AllowQueryMacros)
                    {
                        return new EvaluationResult { Result = ServiceQueryHelper.Instance, Match = true };
                    }
                    // When the setting is off, the name is not rejected here; it falls through to
                    // the standard lookup below.
                    break;

                case "cookies":
                    if (MacroStaticSettings.AllowCookieMacros)
                    {
                        return new EvaluationResult { Result = ServiceCookieHelper.Instance, Match = true };
                    }
                    break;
            }

            // All other names, and the two above when their settings are off, resolve through the
            // standard resolver.
            return base.CheckDataSources(expression, context);
        }

        #endregion
    }
}
