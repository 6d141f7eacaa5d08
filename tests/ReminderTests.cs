/*
 * Drives the reminder page on port 8005. The first test picks a day and saves a reminder, then
 * reads up to 32 messages from the termine queue in development storage, deserialising each as a
 * Termin until one has its own description. The second writes two reminders straight into the
 * Termin table and checks that the page lists the one two days out but not the one ten days out.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Samples.ServiceHosting.StorageClient;
using Microsoft.WindowsAzure.Storage;
using ReminderService_WebRole;
using Xunit;

namespace Tests
{
    public class ReminderTests
    {
        private readonly Site site = new Site(8005);

        [Fact]
        public void SavedReminderReachesTheQueueAsXml()
        {
            DateTime date = DateTime.Today.AddDays(3);
            string description = "Zahnarzt " + Guid.NewGuid();
            site.Get("_Default.aspx");
            // The calendar's postback argument is the count of days from the base day in the code
            // to the chosen date.
            site.PostBack("__EVENTTARGET", "Calendar1", "__EVENTARGUMENT", (date - new DateTime(2000, 1, 1)).Days.ToString());
            site.PostBack("tb_ort", "München", "tb_beschreibung", description, "bt_speichern", "Speichern");

            var queue = CloudStorageAccount.Parse("UseDevelopmentStorage=true").CreateCloudQueueClient().GetQueueReference("termine");
            Termin saved = queue.GetMessages(32)
                .Select(message => (Termin)new XmlSerializer(typeof(Termin)).Deserialize(new StringReader(message.AsString)))
                .First(termin => termin.Beschreibung == description);
            Assert.Equal("München", saved.Ort);
            Assert.Equal(date, saved.Date);
        }

        [Fact]
        public void ListsTheRemindersOfTheComingWeekOnly()
        {
            StorageAccountInfo account = StorageAccountInfo.GetDefaultTableStorageAccountFromConfiguration();
            TableStorage.CreateTablesFromModel(typeof(TerminContext), account);
            var context = new TerminContext(account);
            string soon = "soon-" + Guid.NewGuid(), later = "later-" + Guid.NewGuid();
            foreach (var termin in new[] { new Termin { Beschreibung = soon, Date = DateTime.Today.AddDays(2) },
                                           new Termin { Beschreibung = later, Date = DateTime.Today.AddDays(10) } })
            {
                termin.setKeys();
                context.AddObject("Termin", termin);
            }
            context.SaveChanges();

            string page = site.Get("_Default.aspx");
            Assert.Contains(soon, page);
            Assert.DoesNotContain(later, page);
        }
    }
}
