using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Events of the translation records of exported objects.
    /// </summary>
    public static class ColumnsTranslationEvents
    {
        /// <summary>
        /// Raised for each exported object so that handlers record the IDs its other columns refer to.
        /// </summary>
        public static readonly ColumnsTranslationHandler RegisterRecords = new ColumnsTranslationHandler();
    }


    /// <summary>
    /// Event for the translation records of an object.
    /// </summary>
    public class ColumnsTranslationHandler
    {
        /// <summary>
        /// Handlers of the event.
        /// </summary>
        public event EventHandler<ColumnsTranslationEventArgs> Execute;


        /// <summary>
        /// True if a handler is attached.
        /// </summary>
        public bool IsBound
        {
            get { return Execute != null; }
        }


        /// <summary>
        /// Raises the event for the object.
        /// </summary>
        public ColumnsTranslationEventArgs StartEvent(TranslationHelper translationHelper, string objectType, GeneralizedInfo data)
        {
            var e = new ColumnsTranslationEventArgs { TranslationHelper = translationHelper, ObjectType = objectType, Data = data };
            Execute?.Invoke(this, e);
            return e;
        }
    }


    /// <summary>
    /// Arguments of ColumnsTranslationEvents.RegisterRecords.
    /// </summary>
    public class ColumnsTranslationEventArgs : EventArgs
    {
        /// <summary>
        /// Records to add to.
        /// </summary>
        public TranslationHelper TranslationHelper { get; set; }

        /// <summary>
        /// Object type of the object.
        /// </summary>
        public string ObjectType { get; set; }

        /// <summary>
        /// The exported object.
        /// </summary>
        public GeneralizedInfo Data { get; set; }
    }
}
