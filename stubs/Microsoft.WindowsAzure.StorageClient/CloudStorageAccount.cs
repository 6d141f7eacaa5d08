// Stand-in for the SDK 1.x CloudStorageAccount (Microsoft.WindowsAzure); hands on to WindowsAzure.Storage.
using System;
using Microsoft.WindowsAzure.StorageClient;

namespace Microsoft.WindowsAzure
{
    public class CloudStorageAccount
    {
        private static Action<string, Func<string, bool>> publisher;
        private readonly Storage.CloudStorageAccount account;

        private CloudStorageAccount(Storage.CloudStorageAccount account)
        {
            this.account = account;
        }

        public static void SetConfigurationSettingPublisher(Action<string, Func<string, bool>> configurationSettingPublisher)
        {
            publisher = configurationSettingPublisher;
        }

        // Asks the publisher for the setting's value and takes it as a connection string.
        public static CloudStorageAccount FromConfigurationSetting(string settingName)
        {
            if (publisher == null)
                throw new InvalidOperationException("SetConfigurationSettingPublisher needs to be called before FromConfigurationSetting can be used");
            CloudStorageAccount result = null;
            publisher(settingName, value =>
            {
                result = new CloudStorageAccount(Storage.CloudStorageAccount.Parse(value));
                return true;
            });
            return result;
        }

        public CloudBlobClient CreateCloudBlobClient()
        {
            return new CloudBlobClient(account.CreateCloudBlobClient());
        }
    }
}
