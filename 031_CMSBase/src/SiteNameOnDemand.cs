using System;

namespace CMS.Base
{
    /// <summary>
    /// Site name got only when it is read: the callback given is called on the first read of Value.
    /// </summary>
    public class SiteNameOnDemand
    {
        private string mValue;
        private readonly Func<string> mGetValue;


        /// <summary>
        /// Site name got by the callback on the first read.
        /// </summary>
        public SiteNameOnDemand(Func<string> getValue = null)
        {
            mGetValue = getValue;
        }


        /// <summary>
        /// The site name.
        /// </summary>
        public string Value
        {
            get { return mValue ?? (mValue = (mGetValue != null) ? mGetValue() : ""); }
            set { mValue = value; }
        }
    }
}
