/*
 * Shares links through the form of the site on port 8001 and reads Default.aspx back; a Guid in
 * each label keeps rows from other runs from matching.
 */
using System;
using Xunit;

namespace Tests
{
    public class LinkShareSiteTests
    {
        private readonly Site site = new Site(8001);

        private void Share(string label, string url)
        {
            site.Get("Default.aspx");
            site.PostBack("labelBox", label, "urlBox", url, "submitButton", "Share");
        }

        [Fact]
        public void SharedLinkIsListedNotYetValid()
        {
            string label = "link-" + Guid.NewGuid();
            Share(label, "http://127.0.0.1:8001/" + label);

            Assert.Contains("<a href=\"http://127.0.0.1:8001/" + label + "\">" + label + "</a> valid: False", site.Get("Default.aspx"));
        }

        [Fact]
        public void NewerLinkIsListedFirst()
        {
            string older = "older-" + Guid.NewGuid(), newer = "newer-" + Guid.NewGuid();
            Share(older, "http://127.0.0.1:8001/");
            Share(newer, "http://127.0.0.1:8001/");

            string page = site.Get("Default.aspx");
            // Passes only if the newer label is found before the older one: indexes 120 and 300
            // pass, while a missing newer label gives -1 and fails.
            Assert.InRange(page.IndexOf(newer), 0, page.IndexOf(older));
        }
    }
}
