/*
 * Signals other web farm servers by posting the current UTC time as a message to a fixed storage
 * queue each time a notification is requested.
 */
using System;
using System.Collections.Generic;

using CMS.WebFarmSync;
using CMS.Helpers;
using CMS.Base;

namespace CMS.AzureStorage
{
    class QueueWebFarmUpdater : IWebFarmUpdater
    {
        /// <summary>
        /// Every instance of this class posts to this same queue name.
        /// </summary>
        const string QUEUE_NAME = "webfarmnotifications";

        private DateTime LastUpdateDateTime { get; set; }
        private DateTime LastNotificationSentDateTime { get; set; }

        public QueueWebFarmUpdater()
        {
            LastUpdateDateTime = DateTime.MinValue;
            LastNotificationSentDateTime = DateTime.MinValue;
        }

        #region IWebFarmUpdater Members

        public void RunReceiveThread()
        {
        }

        public void Notify(string url)
        {
            Queue q = new Queue(QUEUE_NAME);

            // The parameterless ToString formats the time with the current thread culture.
            q.SendMessage(DateTime.UtcNow.ToString());
        }

        #endregion
        
    }
}
