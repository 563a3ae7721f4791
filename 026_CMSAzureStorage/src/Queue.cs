using CMS.GlobalHelper;

using Microsoft.Azure.Storage;
using Microsoft.Azure.Storage.Queue;

namespace CMS.AzureStorage
{
    /// <summary>
    /// A queue of the Azure storage account of the app setting CMSAzureStorageConnectionString
    /// (a storage connection string), created when missing.
    /// </summary>
    public class Queue
    {
        private readonly CloudQueue mQueue;


        /// <summary>
        /// The queue of the name.
        /// </summary>
        public Queue(string name)
        {
            var account = CloudStorageAccount.Parse(SettingsHelper.AppSettings["CMSAzureStorageConnectionString"]);
            mQueue = account.CreateCloudQueueClient().GetQueueReference(name);
            mQueue.CreateIfNotExists();
        }


        /// <summary>
        /// Puts a message with the text on the queue.
        /// </summary>
        public void SendMessage(string text)
        {
            mQueue.AddMessage(new CloudQueueMessage(text));
        }
    }
}
