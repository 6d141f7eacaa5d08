using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Tests
{
    // A browser's part: keeps cookies, and posts a page back with its hidden fields and the fields given, each
    // named by its full name or by its last part (UserName for ctl00$MainContent$LoginUser$UserName).
    public class Site
    {
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        private readonly string root;
        private string page = "";

        public Site(int port)
        {
            root = "http://127.0.0.1:" + port + "/";
        }

        public Uri Location { get; private set; }

        public string Get(string path)
        {
            return Read(client.GetAsync(root + path));
        }

        // Posts the page last read back to its own address.
        public string PostBack(params string[] fieldsAndValues)
        {
            return PostFile(null, fieldsAndValues);
        }

        // The same, with a file in the page's file field.
        public string PostFile(string file, params string[] fieldsAndValues)
        {
            var names = Regex.Matches(page, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            var fields = new Dictionary<string, string>();
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                fields[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                fields[names.FirstOrDefault(name => name.EndsWith("$" + fieldsAndValues[i])) ?? fieldsAndValues[i]] = fieldsAndValues[i + 1];

            var content = new MultipartFormDataContent();
            foreach (var field in fields)
                content.Add(new StringContent(field.Value), field.Key);
            if (file != null)
                content.Add(new ByteArrayContent(File.ReadAllBytes(file)), names.First(name => name.EndsWith("$flUpload")), Path.GetFileName(file));
            return Read(client.PostAsync(Location, content));
        }

        private string Read(System.Threading.Tasks.Task<HttpResponseMessage> request)
        {
            HttpResponseMessage response = request.Result;
            Location = response.RequestMessage.RequestUri;
            return page = response.Content.ReadAsStringAsync().Result;
        }

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "LinkShare.slnx")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        // Runs one of the project's programs under mono, as its users do.
        public static Process Start(string program, string arguments, string workingDirectory)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, program) + "\" " + arguments)
            {
                WorkingDirectory = workingDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            return Process.Start(info);
        }
    }
}
