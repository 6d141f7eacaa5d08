// Stand-in for the sample storage client's blob service (Microsoft.Samples.ServiceHosting.StorageClient);
// hands on to WindowsAzure.Storage's blob client.
using System.Collections.Specialized;
using System.IO;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

namespace Microsoft.Samples.ServiceHosting.StorageClient
{
    public enum ContainerAccessControl
    {
        Private,
        Public
    }

    public class BlobStorage
    {
        private readonly CloudBlobClient client;

        private BlobStorage(StorageAccountInfo account)
        {
            client = new CloudBlobClient(account.AccountUri, account.Credentials);
        }

        public static BlobStorage Create(StorageAccountInfo account)
        {
            return new BlobStorage(account);
        }

        public BlobContainer GetBlobContainer(string containerName)
        {
            return new BlobContainer(client.GetContainerReference(containerName));
        }
    }

    public class BlobContainer
    {
        private readonly CloudBlobContainer container;

        internal BlobContainer(CloudBlobContainer container)
        {
            this.container = container;
        }

        public bool DoesContainerExist()
        {
            return container.Exists();
        }

        public bool CreateContainer(NameValueCollection metadata, ContainerAccessControl accessControl)
        {
            foreach (string key in metadata)
                container.Metadata[key] = metadata[key];
            return container.CreateIfNotExists(accessControl == ContainerAccessControl.Public
                ? BlobContainerPublicAccessType.Blob : BlobContainerPublicAccessType.Off);
        }

        public void CreateBlob(BlobProperties blobProperties, BlobContents blobContents, bool overwrite)
        {
            CloudBlockBlob blob = container.GetBlockBlobReference(blobProperties.Name);
            blob.Properties.ContentType = blobProperties.ContentType;
            if (blobProperties.Metadata != null)
                foreach (string key in blobProperties.Metadata)
                    blob.Metadata[key] = blobProperties.Metadata[key];
            blob.UploadFromStream(blobContents.Stream,
                overwrite ? null : AccessCondition.GenerateIfNotExistsCondition());
        }

        /// <summary>
        /// transferAsChunks is ignored here; in the sample client it chooses a download in blocks.
        /// </summary>
        public BlobProperties GetBlob(string name, BlobContents blobContents, bool transferAsChunks)
        {
            CloudBlockBlob blob = container.GetBlockBlobReference(name);
            blob.DownloadToStream(blobContents.Stream);
            BlobProperties properties = new BlobProperties(name);
            properties.ContentType = blob.Properties.ContentType;
            properties.Metadata = new NameValueCollection();
            foreach (var pair in blob.Metadata)
                properties.Metadata[pair.Key] = pair.Value;
            return properties;
        }
    }

    public class BlobProperties
    {
        public BlobProperties(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public NameValueCollection Metadata { get; set; }
        public string ContentType { get; set; }
    }

    public class BlobContents
    {
        public BlobContents(byte[] value)
        {
            Stream = new MemoryStream(value);
        }

        public BlobContents(Stream stream)
        {
            Stream = stream;
        }

        internal Stream Stream { get; private set; }
    }
}
