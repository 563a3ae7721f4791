using System;

namespace CMS.Base
{
    /// <summary>
    /// Preferred culture got only when it is read: the callback given is called on the first read of Value.
    /// </summary>
    public class PreferredCultureOnDemand
    {
        private string mValue;
        private readonly Func<string> mGetValue;


        /// <summary>
        /// Culture got by the callback on the first read.
        /// </summary>
        public PreferredCultureOnDemand(Func<string> getValue = null)
        {
            mGetValue = getValue;
        }


        /// <summary>
        /// The culture code.
        /// </summary>
        public string Value
        {
            get { return mValue ?? (mValue = (mGetValue != null) ? mGetValue() : ""); }
            set { mValue = value; }
        }
    }
}
