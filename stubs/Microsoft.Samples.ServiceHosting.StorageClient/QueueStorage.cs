// Stand-in for the sample storage client's queue service (Microsoft.Samples.ServiceHosting.StorageClient);
// hands on to WindowsAzure.Storage's queue client.
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Queue;

namespace Microsoft.Samples.ServiceHosting.StorageClient
{
    public class QueueStorage
    {
        private readonly CloudQueueClient client;

        private QueueStorage(StorageAccountInfo account)
        {
            client = new CloudQueueClient(account.AccountUri, account.Credentials);
        }

        public static QueueStorage Create(StorageAccountInfo account)
        {
            return new QueueStorage(account);
        }

        public MessageQueue GetQueue(string queueName)
        {
            return new MessageQueue(client.GetQueueReference(queueName));
        }
    }

    public class MessageQueue
    {
        private readonly CloudQueue queue;

        internal MessageQueue(CloudQueue queue)
        {
            this.queue = queue;
        }

        public bool CreateQueue()
        {
            return queue.CreateIfNotExists();
        }

        public bool DoesQueueExist()
        {
            return queue.Exists();
        }

        public bool PutMessage(Message msg)
        {
            queue.AddMessage(msg.QueueMessage);
            return true;
        }

        // Null when the queue holds no visible message.
        public Message GetMessage()
        {
            CloudQueueMessage received = queue.GetMessage();
            return received == null ? null : new Message(received);
        }

        // False when the message no longer exists, as when a retried request finds it deleted by the first.
        public bool DeleteMessage(Message msg)
        {
            try
            {
                queue.DeleteMessage(msg.QueueMessage);
                return true;
            }
            catch (StorageException ex) when (ex.RequestInformation.HttpStatusCode == 404)
            {
                return false;
            }
        }
    }

    public class Message
    {
        public Message(string content)
            : this(new CloudQueueMessage(content))
        {
        }

        internal Message(CloudQueueMessage queueMessage)
        {
            QueueMessage = queueMessage;
        }

        internal CloudQueueMessage QueueMessage { get; private set; }
    }
}
