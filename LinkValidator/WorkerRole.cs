/*
 * Every 30 seconds, finds stored web links that are marked invalid or were last visited over a day
 * ago, downloads each URL, and records whether it answered. One table context is created at
 * startup and reused on every pass, and all changed links are saved together after each pass.
 */
using System;
using System.Linq;
using System.Net;

using Microsoft.ServiceHosting.ServiceRuntime;
using Microsoft.Samples.ServiceHosting.StorageClient;
using LinkStorageCore;
using WorkerRoleExtensions;

namespace LinkValidator
{
    public class WorkerRole : RoleEntryPoint
    {
        public override void Start()
        {
            StorageAccountInfo accountInfo;
            LinkDataServiceContext context;

            RoleManager.WriteToLog("Information", "Worker Process entry point called");
            accountInfo = StorageAccountInfo.GetAccountInfoFromConfiguration("TableStorageEndpoint");

            context = new LinkDataServiceContext(accountInfo);

            // Returning true keeps RunWorker looping forever, and it sleeps before each pass,
            // including the first.
            this.RunWorker(TimeSpan.FromSeconds(30), () =>
            {
                RoleManager.WriteToLog("Information", "Checking Link Database");
                // For example, a valid link last visited 25 hours ago is rechecked, while one
                // visited an hour ago is skipped.
                context.WebLinkDataCollection.Where(
                    link => !link.LinkValid
                        || link.LastVisit < DateTime.Now - TimeSpan.FromDays(1)
                    ).ProcessTableData(item => CheckLink(item), context);
                return true;
            });
        }

        private void CheckLink(WebLinkData weblink)
        {
            WebClient client = new WebClient();
            try
            {
                byte[] responseData = client.DownloadData(weblink.Url);
                RoleManager.WriteToLog("Information", string.Format("link {0} is valid", weblink.Url));
                weblink.LastVisit = DateTime.Now;
                weblink.LinkValid = true;
            }
            catch (WebException)
            {
                RoleManager.WriteToLog("Information", string.Format("link {0} FAIL", weblink.Url));
                weblink.LinkValid = false;
            }
        }

        public override RoleStatus GetHealthStatus()
        {
            return RoleStatus.Healthy;
        }
    }
}
