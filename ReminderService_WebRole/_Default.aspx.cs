/*
 * Lists the appointments stored in table storage for the next seven days. When the button is
 * clicked, it builds an appointment from the form fields, serializes it to XML and posts it to the
 * "termine" queue. TerminContext exposes the "Termin" table as a queryable set for the listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Samples.ServiceHosting.StorageClient;
using System.Xml.Serialization;
using System.IO;

namespace ReminderService_WebRole
{
  public partial class _Default : System.Web.UI.Page
  {
    protected void Page_Load(object sender, EventArgs e)
    {
      StorageAccountInfo accountInfo = StorageAccountInfo.GetDefaultTableStorageAccountFromConfiguration();
      // Ensures the model's tables exist on every load, before the query below runs against them.
      TableStorage.CreateTablesFromModel(typeof(TerminContext), accountInfo);
      TerminContext termContext = new TerminContext(accountInfo);

      // Local midnight converted to UTC; the strict comparisons exclude entries exactly at either
      // boundary.
      DateTime today = DateTime.Today.ToUniversalTime();
      DateTime nextWeek = today.AddDays(7);

      //Welche Termine stehen in der nächsten Woche an?

      var results =
        from u in termContext.Termin
        where u.Date > today && u.Date < nextWeek
        select u;

      // List items persist across postbacks, so clearing first prevents each load from appending
      // duplicates.
      ListBox1.Items.Clear();
      foreach (var termin in results)
        ListBox1.Items.Add(termin.Date + " " + termin.Beschreibung + " " + termin.Ort);

    }
    protected void bt_speichern_Click(object sender, EventArgs e)
    {
      //write new termine in termin_queue
      #region erstelle Termin
      Termin neuerTermin = new Termin();
      neuerTermin.Ort = tb_ort.Text;
      neuerTermin.Date = Calendar1.SelectedDate;
      neuerTermin.Beschreibung = tb_beschreibung.Text;
      neuerTermin.setKeys();
      #endregion
      #region erstelle und schreibe QueueMessage
      StorageAccountInfo inf = StorageAccountInfo.GetDefaultQueueStorageAccountFromConfiguration();
      QueueStorage queueStorage = QueueStorage.Create(inf);

      MessageQueue queue = queueStorage.GetQueue("termine");
      // Called before each put so the queue exists on first use.
      queue.CreateQueue();

      Message mes = new Message(getXmlWithObject(neuerTermin));
      queue.PutMessage(mes);
      #endregion

    }
    private string getXmlWithObject(object o)
    {
      MemoryStream mem = new MemoryStream();
      // Typed to Termin regardless of the argument, so callers must pass a Termin.
      XmlSerializer x = new XmlSerializer(typeof(Termin));
      x.Serialize(mem, o);

      return System.Text.Encoding.UTF8.GetString(mem.ToArray());


    }
  }
  public class TerminContext : TableStorageDataServiceContext
  {
    public TerminContext(StorageAccountInfo info)
        : base(info)
    {
    }

    public IQueryable<Termin> Termin
    {
      get
      {
        // "Termin" is the table name the query runs against.
        return base.CreateQuery<Termin>("Termin");
      }
    }
  }
}
