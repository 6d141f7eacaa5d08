/*
 * Exposes the WebLinkDataCollection table as a query and adds new links to it, saving each one to
 * storage as soon as it is added.
 */
using System;
using System.Linq;
using System.Data.Services.Client;

using Microsoft.Samples.ServiceHosting.StorageClient;

namespace LinkStorageCore
{
    public class LinkDataServiceContext : TableStorageDataServiceContext
    {
        public LinkDataServiceContext(StorageAccountInfo accountInfo)
            : base(accountInfo)
        {
        }

        //-------------------------------
        // Retrieval
        //
        public IQueryable<WebLinkData> WebLinkDataCollection
        {
            get
            {
                return CreateQuery<WebLinkData>("WebLinkDataCollection");
            }
        }
 
        //-------------------------------
        // Manipulate
        //
        public void AddWebLink(string label, string url)
        {
            // New links start with LinkValid false and a LastVisit thirty days before the current
            // local time.
            WebLinkData link = new WebLinkData
            {
                Label = label,
                Url = url,
                LinkValid = false,
                LastVisit = DateTime.Now - TimeSpan.FromDays(30)
            };

            // The entity set name matches the one CreateQuery reads, so saved links appear in
            // WebLinkDataCollection queries.
            this.AddObject("WebLinkDataCollection", link);
            this.SaveChanges();
        }
    }
}
