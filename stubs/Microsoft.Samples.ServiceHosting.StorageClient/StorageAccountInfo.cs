// Stand-in for the sample storage client's StorageAccountInfo (Microsoft.Samples.ServiceHosting.StorageClient);
// the clients below hand on to WindowsAzure.Storage.
using System;
using System.Configuration;
using Microsoft.WindowsAzure.Storage.Auth;

namespace Microsoft.Samples.ServiceHosting.StorageClient
{
    public class StorageAccountInfo
    {
        /// <summary>
        /// usePathStyleUris is ignored: the account always goes in the path, while the sample class
        /// can also put it in the host name.
        /// </summary>
        public StorageAccountInfo(Uri baseUri, bool? usePathStyleUris, string accountName, string base64Key)
        {
            // Path-style address: the account name follows the base URI.
            AccountUri = new Uri(baseUri.AbsoluteUri.TrimEnd('/') + "/" + accountName);
            Credentials = new StorageCredentials(accountName, base64Key);
        }

        internal Uri AccountUri { get; private set; }
        internal StorageCredentials Credentials { get; private set; }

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
