using System;

using CMS.DataEngine;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Events of the security checks: raised by UserSecurityHelper after each permission check
    /// (and on logging on), so that handlers can change the result.
    /// </summary>
    public static class SecurityEvents
    {
        /// <summary>
        /// Raised when a user logs on; the handlers may replace the user.
        /// </summary>
        public static readonly SecurityHandler<AuthenticationEventArgs> Authenticate = new SecurityHandler<AuthenticationEventArgs>();

        /// <summary>
        /// Raised after a check of a class permission.
        /// </summary>
        public static readonly SecurityHandler<AuthorizationEventArgs> AuthorizeClass = new SecurityHandler<AuthorizationEventArgs>();

        /// <summary>
        /// Raised after a check of a resource permission.
        /// </summary>
        public static readonly SecurityHandler<AuthorizationEventArgs> AuthorizeResource = new SecurityHandler<AuthorizationEventArgs>();

        /// <summary>
        /// Raised after a check of a UI element.
        /// </summary>
        public static readonly SecurityHandler<AuthorizationEventArgs> AuthorizeUIElement = new SecurityHandler<AuthorizationEventArgs>();
    }


    /// <summary>
    /// One security event: its handlers run in the order they were added, each seeing what the
    /// previous ones set in the arguments.
    /// </summary>
    public class SecurityHandler<TArgs> : SimpleHandler<TArgs>
        where TArgs : EventArgs
    {
    }


    /// <summary>
    /// Arguments of a permission check: the user, what was checked and the result so far.
    /// </summary>
    public class AuthorizationEventArgs : EventArgs
    {
        public UserInfo User { get; set; }

        public string ResourceName { get; set; }

        public string PermissionName { get; set; }

        public string ElementName { get; set; }

        public string ClassName { get; set; }

        /// <summary>
        /// Result of the check; handlers may change it.
        /// </summary>
        public bool Authorized { get; set; }
    }


    /// <summary>
    /// Arguments of logging on: the name and password given and the user they identify (null when
    /// none); handlers may replace the user.
    /// </summary>
    public class AuthenticationEventArgs : EventArgs
    {
        public UserInfo User { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
