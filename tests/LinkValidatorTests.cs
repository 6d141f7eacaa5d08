/*
 * Runs the link validator end to end. The first test adds two links to the table, starts the
 * LinkValidatorHost program under mono and polls until the served link is marked valid or 90
 * seconds pass, then checks both rows and the host's console. The second test fills a fresh queue
 * with three messages and checks that ProcessQueue stops at the first handler call that returns
 * false.
 */
using System;
using System.Linq;
using LinkStorageCore;
using Microsoft.Samples.ServiceHosting.StorageClient;
using WorkerRoleExtensions;
using Xunit;

namespace Tests
{
    public class LinkValidatorTests
    {
        private readonly StorageAccountInfo tables = StorageAccountInfo.GetAccountInfoFromConfiguration("TableStorageEndpoint");

        private WebLinkData Find(string label)
        {
            // Single throws unless exactly one row carries the label, which the Guid in each label
            // ensures.
            return new LinkDataServiceContext(tables).WebLinkDataCollection.Where(link => link.Label == label).Single();
        }

        [Fact]
        public void HostedWorkerMarksServedLinksValidAndLeavesClosedPortsInvalid()
        {
            TableStorage.CreateTablesFromModel(typeof(LinkDataServiceContext), tables);
            string served = "served-" + Guid.NewGuid(), closed = "closed-" + Guid.NewGuid();
            new LinkDataServiceContext(tables).AddWebLink(served, "http://127.0.0.1:8001/Default.aspx");
            new LinkDataServiceContext(tables).AddWebLink(closed, "http://127.0.0.1:1/");

            var host = Site.Start("LinkValidatorHost/bin/Debug/net48/LinkValidatorHost.exe", "", Site.Root);
            try
            {
                var started = DateTime.Now;
                while (!Find(served).LinkValid && DateTime.Now - started < TimeSpan.FromSeconds(90))
                    System.Threading.Thread.Sleep(1000);
            }
            finally
            {
                // Killed in finally, so a failing lookup doesn't leave the host running.
                host.Kill();
            }

            Assert.True(Find(served).LinkValid);
            Assert.InRange(DateTime.Now - Find(served).LastVisit.ToLocalTime(), TimeSpan.Zero, TimeSpan.FromMinutes(2));
            Assert.False(Find(closed).LinkValid);
            Assert.Contains("link http://127.0.0.1:1/ FAIL", host.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void ProcessQueueStopsAfterTheFirstFalse()
        {
            MessageQueue queue = QueueStorage.Create(StorageAccountInfo.GetDefaultQueueStorageAccountFromConfiguration())
                .GetQueue("work-" + Guid.NewGuid());
            queue.CreateQueue();
            for (int i = 0; i < 3; i++)
                queue.PutMessage(new Message("message " + i));

            int calls = 0;
            // Call 1 returns true and call 2 returns false, so no third call is made.
            queue.ProcessQueue(TimeSpan.Zero, message => ++calls != 2);

            Assert.Equal(2, calls);
            Assert.NotNull(queue.GetMessage());
            Assert.Null(queue.GetMessage());
        }
    }
}
