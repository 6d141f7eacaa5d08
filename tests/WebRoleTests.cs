/*
 * Integration tests drive the web role over HTTP through a Site helper on port 8006 and check its
 * pages, blob uploads and startup hooks. Blob URLs point at the local storage emulator. The upload
 * test depends on its step order: private upload, public upload, clear, then upload again. The
 * startup test reads RoleEnvironment's non-public static Changing field by reflection and invokes
 * it directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.ServiceRuntime;
using WebRole1;
using Xunit;

namespace Tests
{
    public class WebRoleTests
    {
        private readonly Site site = new Site(8006);
        private const string Blobs = "http://127.0.0.1:10000/devstoreaccount1/";

        private string Upload(bool publicly)
        {
            // The Guid gives each upload a distinct blob name, so the second private upload cannot
            // collide with the first.
            string file = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(file, "blob");
            site.Get("About.aspx");
            if (publicly)
                site.PostFile(file, "permission", "on", "Save", "Save");
            else
                site.PostFile(file, "Save", "Save");
            // Only the file name is returned, because callers build the blob URL from the
            // container path plus this name.
            return Path.GetFileName(file);
        }

        private static bool AnswersWithoutKey(string uri)
        {
            // The client sends no credentials, so a success status means anonymous reads are
            // allowed; .Result blocks until the response arrives.
            return new HttpClient().GetAsync(uri).Result.IsSuccessStatusCode;
        }

        [Fact]
        public void UploadsListClearAndUploadAgain()
        {
            string privateName = Upload(false);
            Assert.Contains(Blobs + "private/" + privateName, site.Get("About.aspx"));
            // The private blob's URL is listed on the page, yet it must still refuse anonymous
            // reads.
            Assert.False(AnswersWithoutKey(Blobs + "private/" + privateName));

            string publicName = Upload(true);
            Assert.True(AnswersWithoutKey(Blobs + "public/" + publicName));

            // After Clear, the page lists no blob URLs, and the public blob no longer answers.
            Assert.DoesNotContain(Blobs, site.PostBack("Clear", "Clear"));
            Assert.False(AnswersWithoutKey(Blobs + "public/" + publicName));

            string again = Upload(false);
            Assert.Contains(Blobs + "private/" + again, site.Get("About.aspx"));
        }

        [Fact]
        public void DefaultShowsTheLocalStorageFolderWithWpc()
        {
            // Takes the text of the span whose id ends in myPath.
            string path = Regex.Match(site.Get("Default.aspx"), "<span id=\"[^\"]*myPath\">([^<]+)</span>").Groups[1].Value;
            Assert.True(Directory.Exists(Path.Combine(path, "WPC")));
        }

        [Fact]
        public void MasterPageShowsMenuAndLoginStatus()
        {
            string page = site.Get("About.aspx");
            Assert.Contains("href=\"Default.aspx\">Home", page);
            Assert.Contains("href=\"Account/Login.aspx\">Log In", page);
        }

        [Fact]
        public void StartRegistersThePublisherAndCancelsSettingChanges()
        {
            new WebRole().OnStart();
            Assert.NotNull(CloudStorageAccount.FromConfigurationSetting("StorageConnectionString"));

            var changing = (EventHandler<RoleEnvironmentChangingEventArgs>)typeof(RoleEnvironment)
                .GetField("Changing", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // A configuration-setting change passed to the handler is expected to set Cancel.
            var args = new RoleEnvironmentChangingEventArgs(new RoleEnvironmentChange[] { new RoleEnvironmentConfigurationSettingChange() });
            changing(null, args);
            Assert.True(args.Cancel);
        }
    }
}
