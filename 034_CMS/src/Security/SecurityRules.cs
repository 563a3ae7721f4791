using System;

namespace CMS.Security
{
    /// <summary>
    /// Specifies the security rule set used by the attached element.
    /// </summary>
    public class SecurityRulesAttribute : Attribute
    {
        /// <summary>
        /// Constructor - Creates new class instance.
        /// </summary>
        public SecurityRulesAttribute(SecurityRuleSet level)
        {
        }
    }

    /// <summary>
    /// Provides information about which security set is used.
    /// </summary>
    public enum SecurityRuleSet
    {
        /// <summary>
        /// The value is 0, so this member is the enum's default; an uninitialized SecurityRuleSet
        /// field or default(SecurityRuleSet) equals Level1.
        /// </summary>
        Level1 = 0,
    }
}
