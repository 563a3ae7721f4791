namespace CMS.DataEngine
{
    /// <summary>
    /// Public access to the general operations and values of an info object with a data container.
    /// </summary>
    public class GeneralizedAbstractInfo : GeneralizedInfo
    {
        private readonly AbstractInfo mInfo;


        /// <summary>
        /// Creates the access to the given object.
        /// </summary>
        protected internal GeneralizedAbstractInfo(AbstractInfo info)
            : base(info)
        {
            mInfo = info;
        }


        /// <summary>
        /// Data container of the object.
        /// </summary>
        public override IDataClass DataClass
        {
            get
            {
                return mInfo.DataClass;
            }
        }
    }
}
