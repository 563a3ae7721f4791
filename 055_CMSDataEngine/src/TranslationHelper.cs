using System;
using System.Collections.Concurrent;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Info objects of the registered object types.
    /// </summary>
    public static class TranslationHelper
    {
        private static readonly ConcurrentDictionary<string, BaseInfo> mReadOnlyObjects = new ConcurrentDictionary<string, BaseInfo>(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// An empty object of the registered object type, shared by all callers and so only to be read
        /// (its type information, columns); null when the type is not registered or its info class has
        /// no parameterless constructor.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        public static BaseInfo GetReadOnlyObject(string objectType)
        {
            if (string.IsNullOrEmpty(objectType))
            {
                return null;
            }

            BaseInfo info;
            if (mReadOnlyObjects.TryGetValue(objectType, out info))
            {
                return info;
            }

            Type infoType = TypeInfo.GetInfoType(objectType);
            if ((infoType == null) || infoType.IsAbstract || (infoType.GetConstructor(Type.EmptyTypes) == null))
            {
                return null;
            }

            info = Activator.CreateInstance(infoType) as BaseInfo;
            return (info != null) ? mReadOnlyObjects.GetOrAdd(objectType, info) : null;
        }


        /// <summary>
        /// A new empty object of the registered object type, the caller's own; null when the type is not
        /// registered or its info class has no parameterless constructor.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        public static BaseInfo GetObject(string objectType)
        {
            BaseInfo readOnly = GetReadOnlyObject(objectType);
            return (readOnly != null) ? (BaseInfo)Activator.CreateInstance(readOnly.GetType()) : null;
        }
    }
}
