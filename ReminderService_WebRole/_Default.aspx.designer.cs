namespace ReminderService_WebRole
{
  public partial class _Default
  {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.TextBox tb_ort;

    protected global::System.Web.UI.WebControls.TextBox tb_beschreibung;

    protected global::System.Web.UI.WebControls.Calendar Calendar1;

    protected global::System.Web.UI.WebControls.Button bt_speichern;

    protected global::System.Web.UI.WebControls.ListBox ListBox1;
  }
}
