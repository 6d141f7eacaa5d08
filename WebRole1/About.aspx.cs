/*
 * Lists the private container's blobs in a repeater, and lets the user upload a file to the public
 * or private container or empty both. Each handler builds its own CloudStorage, changes storage,
 * then rebinds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WebRole1 {
    public partial class About : System.Web.UI.Page {
      
        protected void Page_Load(object sender, EventArgs e) {

        }
        /// <summary>
        /// Binds only on the first request. After that, the click handlers rebind once they have
        /// changed storage.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            if (!IsPostBack)
                BindValues();
        }

        private void BindValues() {
            var cloudStorage = new CloudStorage();
            BlobRepeater.DataSource = cloudStorage.GetAllPrivateBlobs();
            BlobRepeater.DataBind();
        }

        protected void Clear_Click(object sender, EventArgs e) {
            var cloudStorage = new CloudStorage();
            // Deletes both whole containers. The CloudStorage built in BindValues then re-creates
            // them empty.
            cloudStorage.ClearPrivateStorage();
            cloudStorage.ClearPublicStorage();
            BindValues();
        }

        protected void Save_Click(object sender, EventArgs e) {
            var cloudStorage = new CloudStorage();
            if (permission.Checked)
                cloudStorage.AddPublicFile(flUpload.FileName, flUpload.FileContent);
            else
                cloudStorage.AddPrivateFile(flUpload.FileName, flUpload.FileContent);

            BindValues();
        }
    }
}
