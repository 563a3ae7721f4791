namespace CMS.DataEngine
{
    /// <summary>
    /// One property (column value) of an info object; the value can be replaced by an injected one.
    /// </summary>
    public class ObjectProperty
    {
        private object mInjectedValue;
        private bool mInjected;


        /// <summary>
        /// Property of the object.
        /// </summary>
        public ObjectProperty(BaseInfo obj, string propertyName)
        {
            Object = obj;
            PropertyName = propertyName;
        }


        /// <summary>
        /// The object.
        /// </summary>
        public BaseInfo Object { get; private set; }


        /// <summary>
        /// Name of the property (column).
        /// </summary>
        public string PropertyName { get; private set; }


        /// <summary>
        /// The injected value when one was injected, else the object's value of the property.
        /// </summary>
        public object Value
        {
            get
            {
                if (mInjected)
                {
                    return mInjectedValue;
                }
                return (Object != null) ? Object.GetValue(PropertyName) : null;
            }
        }


        /// <summary>
        /// Replaces the property's value (the object itself keeps its own).
        /// </summary>
        public void InjectValue(object value)
        {
            mInjectedValue = value;
            mInjected = true;
        }


        public override string ToString()
        {
            return (Value != null) ? Value.ToString() : "";
        }
    }
}
