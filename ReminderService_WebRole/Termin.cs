using System;
using Microsoft.Samples.ServiceHosting.StorageClient;

namespace ReminderService_WebRole
{
  public class Termin : TableStorageEntity
  {
    public string Ort { get; set; }
    public string Beschreibung { get; set; }
    public DateTime Date { get; set; }

    // All reminders share one partition; the Guid makes each row key unique.
    public void setKeys()
    {
      PartitionKey = "Termin";
      RowKey = Guid.NewGuid().ToString();
    }
  }
}
