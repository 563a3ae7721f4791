using System;

namespace CMS.Core
{
    /// <summary>
    /// Binary data read on first use, from the data given or from the method that obtains it.
    /// </summary>
    public class BinaryData
    {
        private Func<byte[]> mObtainer;
        private byte[] mData;


        /// <summary>
        /// Binary data obtained by the method when first read.
        /// </summary>
        public BinaryData(Func<byte[]> obtainer)
        {
            mObtainer = obtainer;
        }


        /// <summary>
        /// The data, null for none.
        /// </summary>
        public byte[] Data
        {
            get
            {
                if (mObtainer != null)
                {
                    mData = mObtainer();
                    mObtainer = null;
                }
                return mData;
            }
        }


        /// <summary>
        /// Length of the data in bytes, 0 for none.
        /// </summary>
        public long Length
        {
            get
            {
                return (Data != null) ? Data.Length : 0;
            }
        }
    }
}
