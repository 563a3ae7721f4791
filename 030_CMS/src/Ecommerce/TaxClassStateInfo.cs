using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(TaxClassStateInfo), TaxClassStateInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Tax of a tax class in a state (table COM_TaxClassState).
    /// </summary>
    [Serializable]
    public class TaxClassStateInfo : AbstractInfo<TaxClassStateInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.taxclassstate";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.TaxClassInfoProvider), OBJECT_TYPE, "ecommerce.taxclassstate", "TaxClassStateID", null, null, null, null, null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public TaxClassStateInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public TaxClassStateInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// TaxClassStateID.
        /// </summary>
        public virtual int TaxClassStateID
        {
            get { return GetIntegerValue("TaxClassStateID", 0); }
            set { SetValue("TaxClassStateID", value); }
        }


        /// <summary>
        /// TaxClassID.
        /// </summary>
        public virtual int TaxClassID
        {
            get { return GetIntegerValue("TaxClassID", 0); }
            set { SetValue("TaxClassID", value); }
        }


        /// <summary>
        /// StateID.
        /// </summary>
        public virtual int StateID
        {
            get { return GetIntegerValue("StateID", 0); }
            set { SetValue("StateID", value); }
        }


        /// <summary>
        /// TaxValue.
        /// </summary>
        public virtual double TaxValue
        {
            get { return GetDoubleValue("TaxValue", 0); }
            set { SetValue("TaxValue", value); }
        }


        /// <summary>
        /// IsFlatValue.
        /// </summary>
        public virtual bool IsFlatValue
        {
            get { return GetBooleanValue("IsFlatValue", false); }
            set { SetValue("IsFlatValue", value); }
        }
    }
}
