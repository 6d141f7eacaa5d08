namespace WebRole1 {
    public partial class About {
        protected global::System.Web.UI.WebControls.FileUpload flUpload;
        protected global::System.Web.UI.WebControls.CheckBox permission;
        protected global::System.Web.UI.WebControls.Button Save;
        protected global::System.Web.UI.WebControls.Button Clear;
        protected global::System.Web.UI.WebControls.Repeater BlobRepeater;
    }
}
