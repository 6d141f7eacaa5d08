/*
 * Application events for the site; only Application_Start does anything.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.StorageClient;

namespace WebRole1 {
    public class Global : System.Web.HttpApplication {
        /// <summary>
        /// Application_Start runs before any request, so the configuration publisher that the
        /// CloudStorage constructor needs is registered before any page builds one.
        /// </summary>
        private void Application_Start(object sender, EventArgs e) {
            // No fabric runs the role under the web host, so the site starts it.
            new WebRole().OnStart();
        }

        private void Application_End(object sender, EventArgs e) {
        }

        private void Application_Error(object sender, EventArgs e) {
        }

        private void Session_Start(object sender, EventArgs e) {
        }

        private void Session_End(object sender, EventArgs e) {
        }
    }
}
