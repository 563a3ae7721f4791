using System.Collections.Generic;

using CMS.GlobalHelper;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// A provider whose methods other web farm servers can ask this server to run.
    /// </summary>
    public abstract class AbstractProvider
    {
        private static readonly Dictionary<string, AbstractProvider> mProviders = new Dictionary<string, AbstractProvider>();


        /// <summary>
        /// The provider of the class name ("Namespace.Class"), created on first use when create is true; null when the class is no provider.
        /// </summary>
        public static AbstractProvider GetProvider(string className, bool create)
        {
            lock (mProviders)
            {
                AbstractProvider provider;
                if (!mProviders.TryGetValue(className, out provider) && create)
                {
                    provider = ClassHelper.GetClass("", className) as AbstractProvider;
                    mProviders[className] = provider;
                }
                return provider;
            }
        }


        /// <summary>
        /// Runs the method asked by another web farm server with its data.
        /// </summary>
        public abstract void ProcessWebFarmTask(string actionName, string data, byte[] binaryData);
    }
}
