namespace LinkShareSite
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.TextBox labelBox;

        protected global::System.Web.UI.WebControls.TextBox urlBox;

        protected global::System.Web.UI.WebControls.Button submitButton;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.Label status;

        protected global::System.Web.UI.WebControls.ListView linkDataList;

        protected global::System.Web.UI.Timer Timer1;
    }
}
