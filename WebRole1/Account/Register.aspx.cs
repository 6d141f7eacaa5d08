/*
 * Registration page. Once the wizard creates an account, it signs the user in and redirects to the
 * return address if it is local, or to the site root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace WebRole1.Account {
    public partial class Register : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
            string returnUrl = Request.QueryString["ReturnUrl"];
            // Only a path on this site, so that a link can't send the new user elsewhere.
            if (returnUrl != null && returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\")) {
                RegisterUser.ContinueDestinationPageUrl = returnUrl;
            }
        }

        protected void RegisterUser_CreatedUser(object sender, EventArgs e) {
            // A session-only cookie, so the new user stays signed in until the browser closes
            // without having to log in again.
            FormsAuthentication.SetAuthCookie(RegisterUser.UserName, createPersistentCookie: false);

            string continueUrl = RegisterUser.ContinueDestinationPageUrl;
            if (String.IsNullOrEmpty(continueUrl)) {
                continueUrl = "~/";
            }
            Response.Redirect(continueUrl);
        }
    }
}
