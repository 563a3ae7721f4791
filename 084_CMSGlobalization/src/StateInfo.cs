/*
 * Holds one state record as an object whose properties each read and write a same-named column
 * through the AbstractInfo getters and SetValue. TYPEINFO ties the type to StateInfoProvider and
 * names the StateID, StateLastModified, StateGUID, StateName and StateDisplayName columns. The
 * assembly attribute registers the class under OBJECT_TYPE. Its CountryID column uses the same
 * name as CountryInfo.CountryID.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Globalization;

[assembly: RegisterObjectType(typeof(StateInfo), StateInfo.OBJECT_TYPE)]

namespace CMS.Globalization
{
    /// <summary>
    /// State of a country (table CMS_State).
    /// </summary>
    [Serializable]
    public class StateInfo : AbstractInfo<StateInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.state";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.Globalization.StateInfoProvider), OBJECT_TYPE, "cms.state", "StateID", "StateLastModified", "StateGUID", "StateName", "StateDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public StateInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public StateInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// StateID.
        /// </summary>
        public virtual int StateID
        {
            // This is the ID column named in TYPEINFO, and 0 is the getter's default.
            get { return GetIntegerValue("StateID", 0); }
            // SetValue targets the same column the getter reads, so the two literals must match.
            set { SetValue("StateID", value); }
        }


        /// <summary>
        /// StateDisplayName.
        /// </summary>
        public virtual string StateDisplayName
        {
            // TYPEINFO passes this column with StateName, and both read with an empty-string
            // default.
            get { return GetStringValue("StateDisplayName", ""); }
            set { SetValue("StateDisplayName", value); }
        }


        /// <summary>
        /// StateName.
        /// </summary>
        public virtual string StateName
        {
            // Named in TYPEINFO beside StateDisplayName. Reads fall back to an empty string.
            get { return GetStringValue("StateName", ""); }
            set { SetValue("StateName", value); }
        }


        /// <summary>
        /// StateCode.
        /// </summary>
        public virtual string StateCode
        {
            // A plain string column whose setter stores the given text unchanged.
            get { return GetStringValue("StateCode", ""); }
            set { SetValue("StateCode", value); }
        }


        /// <summary>
        /// CountryID.
        /// </summary>
        public virtual int CountryID
        {
            // Same column name as CountryInfo.CountryID, and it reads 0 by default.
            get { return GetIntegerValue("CountryID", 0); }
            set { SetValue("CountryID", value); }
        }


        /// <summary>
        /// StateGUID.
        /// </summary>
        public virtual Guid StateGUID
        {
            // TYPEINFO names this as the GUID column, with Guid.Empty as the getter's default.
            get { return GetGuidValue("StateGUID", Guid.Empty); }
            set { SetValue("StateGUID", value); }
        }


        /// <summary>
        /// StateLastModified.
        /// </summary>
        public virtual DateTime StateLastModified
        {
            // TYPEINFO names this as the last-modified column, with DateTimeHelper.ZERO_TIME as
            // the getter's default.
            get { return GetDateTimeValue("StateLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("StateLastModified", value); }
        }
    }
}
