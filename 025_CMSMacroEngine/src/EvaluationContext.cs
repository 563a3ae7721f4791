using System.Collections.Generic;
using System.Globalization;

using CMS.DataEngine;

namespace CMS.MacroEngine
{
    /// <summary>
    /// State of an evaluation: the resolver, the culture and user it runs for, the switches of the context sources and the tracked cache dependencies.
    /// </summary>
    public class EvaluationContext
    {
        private string mCulture;


        public EvaluationContext(MacroResolver resolver)
        {
            Resolver = resolver;
            CacheDependencies = new List<string>();
            FileCacheDependencies = new List<string>();
        }


        public MacroResolver Resolver { get; private set; }


        /// <summary>
        /// Culture of the conversions: the one set for the evaluation, else the resolver's, else the current UI culture.
        /// </summary>
        public string Culture
        {
            get { return mCulture ?? Resolver.Culture ?? CultureInfo.CurrentUICulture.Name; }
            set { mCulture = value; }
        }


        /// <summary>
        /// User the macro runs for: the signing user, else the resolver's user.
        /// </summary>
        public string UserName
        {
            get { return Resolver.ParamUser ?? Resolver.UserName; }
        }


        public bool DisableContextMacros { get; set; }

        public bool DisableContextObjectMacros { get; set; }

        public bool DisablePageContextMacros { get; set; }

        public bool VirtualMode { get; set; }

        public bool AllowSimpleContextMacros { get; set; }

        public bool TrackCacheDependencies { get; set; }

        public List<string> CacheDependencies { get; private set; }

        public List<string> FileCacheDependencies { get; private set; }


        /// <summary>
        /// Copy of the context with its own dependency lists.
        /// </summary>
        public EvaluationContext Clone()
        {
            var clone = (EvaluationContext)MemberwiseClone();
            clone.CacheDependencies = new List<string>(CacheDependencies);
            clone.FileCacheDependencies = new List<string>(FileCacheDependencies);
            return clone;
        }
    }
}
