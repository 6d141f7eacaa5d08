using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LinkStorageCore;
using Microsoft.Samples.ServiceHosting.StorageClient;
using System.Data.Services.Client;

namespace LinkShareSite
{
    public partial class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included, and before SubmitButton_Click, so a link
        /// added in that handler shows in the list only on a later load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Stays empty on success, so a message left from an earlier failed load is cleared.
            string error = String.Empty;
            try
            {
                // Create the table if it doesn't exist.
                StorageAccountInfo account = StorageAccountInfo.GetAccountInfoFromConfiguration("TableStorageEndpoint");

                TableStorage.CreateTablesFromModel(typeof(LinkDataServiceContext), account);

                LinkDataServiceContext serviceContext = new LinkDataServiceContext(account);


                // To get the values for a particular page size and page, replace the .Take(10) argument with .Skip((pagenumber-1 ) * pagesize).Take(pagesize) argument and use that in the LINQ query.
                linkDataList.DataSource = serviceContext.WebLinkDataCollection
                    .Take(10);
                linkDataList.DataBind();
            }
            catch (DataServiceRequestException ex)
            {
                // The "<br>" takes effect because a Label writes its Text as markup. Other
                // exception types are not caught here and leave the page.
                error = "Unable to connect to the table storage server. Please check that the service is running." +
                    "<br>" + ex.Message;
            }
            // Display the error message in the user interface.
            status.Text = error;
        }

        protected void SubmitButton_Click(object sender, EventArgs e)
        {
            // Declare context for the ASP.NET Web app.

            StorageAccountInfo account = StorageAccountInfo.GetAccountInfoFromConfiguration("TableStorageEndpoint");
            LinkDataServiceContext serviceContext = new LinkDataServiceContext(account);
            serviceContext.AddWebLink(labelBox.Text, urlBox.Text);
        }
    }
}
