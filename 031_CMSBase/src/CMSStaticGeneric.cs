using System;

namespace CMS.Base
{
    /// <summary>
    /// Static variable of the type TValue managed by CMSStatic: one value for the main context. Its
    /// storage holds one slot per context index, slot 0 being the main context.
    /// </summary>
    public class CMSStatic<TValue> : CMSStatic
    {
        private TValue[] mValues = new TValue[1];
        private readonly Func<TValue> mDefaultValue;


        /// <summary>
        /// Static variable whose value starts as default(TValue).
        /// </summary>
        public CMSStatic()
            : this(null)
        {
        }


        /// <summary>
        /// Static variable whose value is created by defaultValue when it is read unset (null).
        /// </summary>
        public CMSStatic(Func<TValue> defaultValue)
        {
            mDefaultValue = defaultValue;
        }


        /// <summary>
        /// Value of the main context.
        /// </summary>
        public TValue Value
        {
            get
            {
                TValue value = mValues[0];
                if ((value == null) && (mDefaultValue != null))
                {
                    mValues[0] = value = mDefaultValue();
                }
                return value;
            }
            set
            {
                mValues[0] = value;
            }
        }


        /// <summary>
        /// Value of the static variable.
        /// </summary>
        public static implicit operator TValue(CMSStatic<TValue> variable)
        {
            return variable.Value;
        }


        protected internal override void ResizeStorage(int storageSize)
        {
            Array.Resize(ref mValues, Math.Max(storageSize, 1));
        }


        protected internal override void Reset(int contextIndex)
        {
            mValues[contextIndex] = default(TValue);
        }


        protected internal override void Reset()
        {
            Array.Clear(mValues, 0, mValues.Length);
        }
    }


    /// <summary>
    /// Static object of the type TValue, created by its parameterless constructor when first read.
    /// </summary>
    public class CMSStaticObject<TValue> : CMSStatic<TValue>
        where TValue : class, new()
    {
        /// <summary>
        /// Static object created on first read.
        /// </summary>
        public CMSStaticObject()
            : base(() => new TValue())
        {
        }
    }
}
