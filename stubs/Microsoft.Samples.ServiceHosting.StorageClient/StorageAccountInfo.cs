// Stand-in for the sample storage client's StorageAccountInfo (Microsoft.Samples.ServiceHosting.StorageClient);
// the clients below hand on to WindowsAzure.Storage.
using System;
using System.Configuration;
using Microsoft.WindowsAzure.Storage.Auth;

namespace Microsoft.Samples.ServiceHosting.StorageClient
{
    public class StorageAccountInfo
    {
        public StorageAccountInfo(Uri baseUri, bool? usePathStyleUris, string accountName, string base64Key)
        {
            BaseUri = baseUri;
            AccountName = accountName;
            Credentials = new StorageCredentials(accountName, base64Key);
        }

        private Uri BaseUri { get; set; }
        private string AccountName { get; set; }
        internal StorageCredentials Credentials { get; private set; }

        // Path-style address: the account name follows the base URI.
        internal Uri AccountUri
        {
            get { return new Uri(BaseUri.AbsoluteUri.TrimEnd('/') + "/" + AccountName); }
        }

        public static StorageAccountInfo GetAccountInfoFromConfiguration(string endpointSettingName)
        {
            return new StorageAccountInfo(new Uri(ConfigurationManager.AppSettings[endpointSettingName]), null,
                ConfigurationManager.AppSettings["AccountName"], ConfigurationManager.AppSettings["AccountSharedKey"]);
        }

        public static StorageAccountInfo GetDefaultTableStorageAccountFromConfiguration()
        {
            return GetAccountInfoFromConfiguration("TableStorageEndpoint");
        }

        public static StorageAccountInfo GetDefaultQueueStorageAccountFromConfiguration()
        {
            return GetAccountInfoFromConfiguration("QueueStorageEndpoint");
        }
    }
}
