using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Device profile (table CMS_DeviceProfile): the size pages and images are shown at on a kind of device.
    /// </summary>
    [Serializable]
    public class DeviceProfileInfo : AbstractInfo<DeviceProfileInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(DeviceProfileInfoProvider), "cms.deviceprofile", "cms.deviceprofile", "ProfileID", null, null, "ProfileName", "ProfileName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public DeviceProfileInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public DeviceProfileInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>Width of the device's screen.</summary>
        public virtual int ProfilePreviewWidth => GetIntegerValue("ProfilePreviewWidth", 0);

        /// <summary>Height of the device's screen.</summary>
        public virtual int ProfilePreviewHeight => GetIntegerValue("ProfilePreviewHeight", 0);
    }


    /// <summary>
    /// Reads the device profiles.
    /// </summary>
    public class DeviceProfileInfoProvider : AbstractInfoProvider<DeviceProfileInfo, DeviceProfileInfoProvider>
    {
        /// <summary>
        /// The profile with the code name, or null.
        /// </summary>
        public static DeviceProfileInfo GetDeviceProfileInfo(string profileName)
        {
            return ProviderObject.GetInfoByCodeName(profileName);
        }
    }
}
