using System;

using CMS.GlobalHelper;

namespace CMS.DataEngine
{
    /// <summary>
    /// Facts of an Azure deployment. No Azure role environment is part of this installation: the
    /// application counts as running on Azure only when the app setting CMSAzureProject is on.
    /// </summary>
    public static class AzureHelper
    {
        /// <summary>
        /// True when the app setting CMSAzureProject is on.
        /// </summary>
        public static bool IsRunningOnAzure
        {
            get
            {
                return ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSAzureProject"], false);
            }
        }


        /// <summary>
        /// ID of this role instance: the machine name.
        /// </summary>
        public static string CurrentInstanceID
        {
            get
            {
                return Environment.MachineName;
            }
        }


        /// <summary>
        /// ID of the deployment (app setting CMSAzureDeploymentID).
        /// </summary>
        public static string DeploymentID
        {
            get
            {
                return ValidationHelper.GetString(SettingsHelper.AppSettings["CMSAzureDeploymentID"], "");
            }
        }


        /// <summary>
        /// Internal endpoint URL of this instance, null when not known.
        /// </summary>
        public static string CurrentInternalEndpoint
        {
            get
            {
                return null;
            }
        }
    }
}
