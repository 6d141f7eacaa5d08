/*
 * Wraps the storage account's blob service as two fixed containers: public, with anonymous blob
 * reads, and private, with none. The constructor reads the connection string through the
 * configuration publisher, so WebRole.OnStart must have run first, and it then ensures both
 * containers exist. Pages build a new instance per operation, then list, upload to or delete a
 * container by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.StorageClient;
using System.IO;

namespace WebRole1 {
    public class CloudStorage {
        private readonly CloudBlobClient blobClient;

        public CloudStorage() {
            var storageAccount =
               CloudStorageAccount.FromConfigurationSetting("StorageConnectionString");

            blobClient = storageAccount.CreateCloudBlobClient();
            CreateContainer("public", BlobContainerPublicAccessType.Blob);
            CreateContainer("private", BlobContainerPublicAccessType.Off);
        }

        private void CreateContainer(string name, BlobContainerPublicAccessType access) {
            var container = blobClient.GetContainerReference(name);
            // Permissions are set only when the container is newly created, so an existing one
            // keeps whatever access it already has.
            if (container.CreateIfNotExist())
                container.SetPermissions(new BlobContainerPermissions { PublicAccess = access });
        }

        public IList<Uri> GetAllPublicBlobs() {
            var publicContainer = blobClient.GetContainerReference("public");
            return publicContainer
               .ListBlobs()
               .Select(x => x.Uri)
               .ToList();
        }
        public IList<Uri> GetAllPrivateBlobs() {
            var privateContainer = blobClient.GetContainerReference("private");
            return privateContainer
               .ListBlobs()
               .Select(x => x.Uri)
               .ToList();
        }
        public void ClearPublicStorage() {
            var publicContainer =
               blobClient.GetContainerReference("public");

            // Removes the container and every blob in it; the next CloudStorage constructor
            // re-creates it.
            publicContainer.Delete();
        }
        public void ClearPrivateStorage() {
            var privateContainer =
               blobClient.GetContainerReference("private");

            privateContainer.Delete();
        }

        public void AddPublicFile(string fileName, Stream fileStream) {
            var docsContainer = blobClient.GetContainerReference("public");
            // The blob takes the given file name, so uploading the same name again writes to the
            // same blob.
            var blob = docsContainer.GetBlobReference(fileName);
            blob.UploadFromStream(fileStream);
        }
        public void AddPrivateFile(string fileName, Stream fileStream) {
            var docsContainer = blobClient.GetContainerReference("private");
            var blob = docsContainer.GetBlobReference(fileName);
            blob.UploadFromStream(fileStream);
        }

    }
}
