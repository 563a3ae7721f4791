using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.LicenseProvider
{
    /// <summary>
    /// Licence key stored for a domain (table CMS_LicenseKey).
    /// </summary>
    [Serializable]
    public class LicenseKeyInfo : AbstractInfo<LicenseKeyInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(LicenseKeyInfoProvider), LicenseObjectType.LICENSEKEY, "cms.licensekey", "LicenseKeyID", null, null, null, "LicenseDomain", null, null, null, null);


        /// <summary>
        /// Licence key ID.
        /// </summary>
        public virtual int LicenseKeyID
        {
            get
            {
                return GetIntegerValue("LicenseKeyID", 0);
            }
            set
            {
                SetValue("LicenseKeyID", value);
            }
        }


        /// <summary>
        /// Domain the key was issued for.
        /// </summary>
        public virtual string LicenseDomain
        {
            get
            {
                return GetStringValue("LicenseDomain", "");
            }
            set
            {
                SetValue("LicenseDomain", value);
            }
        }


        /// <summary>
        /// The key as issued (signed by the issuer).
        /// </summary>
        public virtual string LicenseKey
        {
            get
            {
                return GetStringValue("LicenseKey", "");
            }
            set
            {
                SetValue("LicenseKey", value);
            }
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        public LicenseKeyInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the key from the row.
        /// </summary>
        public LicenseKeyInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Edition the key grants; it is part of the signed key, so unknown while the key is not verified.
        /// </summary>
        public virtual ProductEditionEnum Edition
        {
            get
            {
                return ProductEditionEnum.Unknown;
            }
        }


        /// <summary>
        /// True when the key allows the number of web farm servers after the action (only a verified key does).
        /// </summary>
        public bool CheckServerCount(int serverCount, VersionActionEnum action)
        {
            return LicenseKeyInfoProvider.CheckServerCount(this, serverCount);
        }


        /// <summary>
        /// True when the key allows the number of web farm servers after the action (only a verified key does).
        /// </summary>
        public bool CheckServerCount(int serverCount, ObjectActionEnum action)
        {
            return LicenseKeyInfoProvider.CheckServerCount(this, serverCount);
        }


        /// <summary>
        /// Creates the key record from the key text and its domain; the key is stored as given and
        /// checked only when it is read for a licence check.
        /// </summary>
        public LicenseKeyInfo(string licenseKey, string domain)
            : base(TYPEINFO)
        {
            LicenseKey = licenseKey;
            LicenseDomain = domain;
        }
    }
}
