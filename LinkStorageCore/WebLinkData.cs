/*
 * Holds one stored web link, made of a label, a URL, a validity flag and a last visit time, and
 * sets its table keys when it is constructed.
 */
using System;
using Microsoft.Samples.ServiceHosting.StorageClient;

namespace LinkStorageCore
{
    public class WebLinkData : TableStorageEntity
    {
        private string _label;
        private string _url;
        private bool _linkValid;
        private DateTime _lastVisit;

        public WebLinkData()
        {
            // Every entity gets the same partition key, so all links share one partition.
            this.PartitionKey = "a";
            // The key begins with a value that shrinks as time passes and ends with a new GUID, so
            // entities made in the same tick still get distinct keys.
            this.RowKey = string.Format("{0:10}_{1}", DateTime.MaxValue.Ticks - DateTime.Now.Ticks, Guid.NewGuid());
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }
        public bool LinkValid
        {
            get
            {
                return _linkValid;
            }
            set
            {
                _linkValid = value;
            }
        }
        public DateTime LastVisit
        {
            get
            {
                return _lastVisit;
            }
            set
            {
                _lastVisit = value;
            }
        }

    }
}
