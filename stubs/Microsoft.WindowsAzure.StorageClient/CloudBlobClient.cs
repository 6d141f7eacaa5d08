// Stand-in for the SDK 1.x blob client (Microsoft.WindowsAzure.StorageClient); hands on to WindowsAzure.Storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Blob = Microsoft.WindowsAzure.Storage.Blob;

namespace Microsoft.WindowsAzure.StorageClient
{
    public enum BlobContainerPublicAccessType
    {
        Off,
        Container,
        Blob
    }

    public class BlobContainerPermissions
    {
        public BlobContainerPublicAccessType PublicAccess { get; set; }
    }

    public interface IListBlobItem
    {
        Uri Uri { get; }
    }

    public class CloudBlobClient
    {
        private readonly Blob.CloudBlobClient client;

        internal CloudBlobClient(Blob.CloudBlobClient client)
        {
            this.client = client;
        }

        public CloudBlobContainer GetContainerReference(string containerAddress)
        {
            return new CloudBlobContainer(client.GetContainerReference(containerAddress));
        }
    }

    public class CloudBlobContainer
    {
        private readonly Blob.CloudBlobContainer container;

        internal CloudBlobContainer(Blob.CloudBlobContainer container)
        {
            this.container = container;
        }

        public bool CreateIfNotExist()
        {
            return container.CreateIfNotExists();
        }

        public void SetPermissions(BlobContainerPermissions permissions)
        {
            container.SetPermissions(new Blob.BlobContainerPermissions { PublicAccess = (Blob.BlobContainerPublicAccessType)permissions.PublicAccess });
        }

        public IEnumerable<IListBlobItem> ListBlobs()
        {
            // Lists flat, blobs only, so every item is a CloudBlob; the SDK's parameterless
            // ListBlobs lists one level and also yields directory items.
            return container.ListBlobs(useFlatBlobListing: true).Select(item => (IListBlobItem)new CloudBlob((Blob.CloudBlob)item));
        }

        // A container already gone counts as deleted, as when a retried request finds it deleted by the first.
        public void Delete()
        {
            container.DeleteIfExists();
        }

        public CloudBlob GetBlobReference(string blobAddress)
        {
            return new CloudBlob(container.GetBlockBlobReference(blobAddress));
        }
    }

    public class CloudBlob : IListBlobItem
    {
        private readonly Blob.CloudBlob blob;

        internal CloudBlob(Blob.CloudBlob blob)
        {
            this.blob = blob;
        }

        public Uri Uri
        {
            get { return blob.Uri; }
        }

        public void UploadFromStream(Stream source)
        {
            ((Blob.CloudBlockBlob)blob).UploadFromStream(source);
        }
    }
}
