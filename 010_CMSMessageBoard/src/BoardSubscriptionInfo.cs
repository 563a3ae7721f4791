using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.MessageBoard
{
    /// <summary>
    /// Subscription to a message board (table Board_Subscription, class board.subscription).
    /// </summary>
    [Serializable]
    public class BoardSubscriptionInfo : AbstractInfo<BoardSubscriptionInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, "board.subscription", "board.subscription", "SubscriptionID", "SubscriptionLastModified", "SubscriptionGUID", null, "SubscriptionEmail", null, null, "SubscriptionBoardID", "board.board");


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public BoardSubscriptionInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public BoardSubscriptionInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Subscription ID.
        /// </summary>
        public virtual int SubscriptionID
        {
            get { return GetIntegerValue("SubscriptionID", 0); }
            set { SetValue("SubscriptionID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Board ID.
        /// </summary>
        public virtual int SubscriptionBoardID
        {
            get { return GetIntegerValue("SubscriptionBoardID", 0); }
            set { SetValue("SubscriptionBoardID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Subscribed user, 0 for an anonymous subscriber.
        /// </summary>
        public virtual int SubscriptionUserID
        {
            get { return GetIntegerValue("SubscriptionUserID", 0); }
            set { SetValue("SubscriptionUserID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// E-mail address.
        /// </summary>
        public virtual string SubscriptionEmail
        {
            get { return GetStringValue("SubscriptionEmail", ""); }
            set { SetValue("SubscriptionEmail", value); }
        }

        /// <summary>
        /// GUID.
        /// </summary>
        public virtual Guid SubscriptionGUID
        {
            get { return GetGuidValue("SubscriptionGUID", Guid.Empty); }
            set { SetValue("SubscriptionGUID", value); }
        }

        /// <summary>
        /// Last change.
        /// </summary>
        public virtual DateTime SubscriptionLastModified
        {
            get { return GetDateTimeValue("SubscriptionLastModified", DateTime.MinValue); }
            set { SetValue("SubscriptionLastModified", (value == DateTime.MinValue) ? null : (object)value); }
        }
    }
}
