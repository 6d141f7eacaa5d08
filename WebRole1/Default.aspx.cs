/*
 * Home page that picks a working directory, either the role's local storage resource under Azure
 * or C:\Temp\ otherwise. It ensures a WPC folder exists there and shows the path.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.WindowsAzure.ServiceRuntime;
using System.IO;


namespace WebRole1 {
    public partial class _Default : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
            string path;
            if (RoleEnvironment.IsAvailable) {
                path = RoleEnvironment.GetLocalResource("myLocalStorage").RootPath;
            } else {
                path = @"C:\Temp\";
            }
            Directory.CreateDirectory(path + "\\WPC");

            myPath.Text = path;
        }
    }
}
