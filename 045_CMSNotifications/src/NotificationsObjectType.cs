using System.Collections.Generic;
using CMS.SettingsProvider;


namespace CMS.Notifications
{
    /// <summary>
    /// Class with CMS object types used in the notification module.
    /// </summary>
    public static class NotificationsObjectType
    {
        #region "Constants"

        /// <summary>
        /// Group notification.
        /// </summary>
        public const string GROUP_NOTIFICATION = "##NOTIFICATION##";

        /// <summary>
        /// Notification gateway object type.
        /// </summary>    
        public const string NOTIFICATIONGATEWAY = "notification.gateway";


        /// <summary>
        /// Object type for notification subscriptions
        /// </summary>
        public const string NOTIFICATIONSUBSCRIPTION = "notification.subscription";

        /// <summary>
        /// Notification template object type.
        /// </summary>
        public const string NOTIFICATIONTEMPLATE = "notification.template";    

        /// <summary>
        /// Notification template text object type.
        /// </summary>
        public const string NOTIFICATIONTEMPLATETEXT = "notification.templatetext";  

        #endregion


        /// <summary>
        /// Loads the specified types.
        /// </summary>
        /// <param name="objectTypes">List of all types.</param>
        public static List<string> GetTypes(string objectTypes)
        {
            // Only the group token adds types; any other non-empty item, including the single type
            // names declared above, is ignored, so the result is empty unless the token is
            // present.
            List<string> objects = new List<string>();
            // A null list gives an empty result rather than an exception.
            if (objectTypes != null)
            {
                // Empty items from doubled or trailing semicolons are skipped below.
                string[] list = objectTypes.Split(';');
                foreach (string item in list)
                {
                    // If item isn't empty
                    if (item != "")
                    {
                        // The match is exact and case-sensitive, so surrounding spaces stop the
                        // token from matching.
                        switch (item)
                        {
                            // Subscriptions and template texts are never added here, only gateways
                            // and templates.
                            case GROUP_NOTIFICATION:                             
                                TypeHelper.AddType(objects, NOTIFICATIONGATEWAY);
                                TypeHelper.AddType(objects, NOTIFICATIONTEMPLATE);
                                break;
                        }
                    }
                }
            }

            return objects;
        }
    }
}
