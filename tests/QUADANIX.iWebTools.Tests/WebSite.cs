/*
 * Runs the example site for the web tests. It copies the example's bin folder and Default.aspx
 * into a new folder, adds Live.aspx and rewrites Web.config for the local MySQL database and the
 * web port. It then writes the tag file, starts ATWebPort.exe under mono and serve-web.sh under
 * bash, and waits until both pages answer 200. A test class uses one instance as its fixture, and
 * Dispose stops both processes and drops the database. Browser keeps cookies and the hidden fields
 * of the last full page, so a test gets a page before posting back to it. Its static helpers read
 * names, tags, attributes and colours out of HTML with regular expressions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using MySql.Data.MySqlClient;

namespace QUADANIX.Tests
{
    /// <summary>
    /// The example site served as a user serves it (scripts/serve-web.sh, the web port stand-in on a tag file), from a
    /// copy whose web.config points at this machine's services, with one more page that hosts the controls that 005's
    /// pages host (iLabel, iInput, iLogout) the way they do.
    /// </summary>
    public class WebSite : IDisposable
    {
        /// <summary>
        /// FastCgiPort and HttpPort go to serve-web.sh. WebPortPort goes to ATWebPort and into
        /// Web.config's client endpoint.
        /// </summary>
        public readonly int FastCgiPort, HttpPort, WebPortPort;
        public readonly string Database;
        public readonly string Folder, TagFile;
        /// <summary>
        /// Both processes are started in the constructor. The log collects their output and error
        /// lines, which are reported if the site fails to start.
        /// </summary>
        private readonly Process webPort, server;
        private readonly StringBuilder log = new StringBuilder();

        /// <summary>
        /// Page_Load hands the page's controls to the driver setup on each request. UpdateRate 500
        /// becomes the timer interval that a test looks for in the rendered script.
        /// </summary>
        private const string LivePage = @"<%@ Page Language=""C#"" %>
<%@ Register Assembly=""AjaxControlToolkit"" Namespace=""AjaxControlToolkit"" TagPrefix=""asp"" %>
<%@ Register Assembly=""QUADANIX.iWebTools"" Namespace=""QUADANIX.iWebTools"" TagPrefix=""cc1"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e)
    {
        new SelviVo.SetDriver().SetDriverForiWebTools(Page.Controls, new System.Collections.Generic.List<Control>(), new SelviVo.iDriverWeb());
    }
</script>
<html><body><form id=""form1"" runat=""server"">
<asp:ToolkitScriptManager ID=""ToolkitScriptManager1"" runat=""server"" />
<cc1:iLogout ID=""iLogout1"" runat=""server"" />
<cc1:iUpdatePanel ID=""iUpdatePanel1"" runat=""server"" UpdateRate=""500""><ContentTemplate>
<cc1:iLabel ID=""iLabel1"" runat=""server"" WebTagName=""NewChannelNewDevice.Level"" />
<cc1:iInput ID=""iInput1"" runat=""server"" WebTagName=""NewChannelNewDevice.Setpoint"" Text=""Write"" />
</ContentTemplate></cc1:iUpdatePanel>
</form></body></html>";

        /// <summary>
        /// The ports and database that WebToolsTests gets through the parameterless constructor.
        /// </summary>
        public WebSite() : this(18163, 18164, 18165, "t016_quadanix")
        {
        }

        /// <summary>The site on other ports and another database, for another fixture.</summary>
        protected WebSite(int fastCgiPort, int httpPort, int webPortPort, string database)
        {
            FastCgiPort = fastCgiPort;
            HttpPort = httpPort;
            WebPortPort = webPortPort;
            Database = database;
            // Dropping first lets the site start without rows left by an earlier run under the
            // same name.
            Execute("drop database if exists " + Database);
            Folder = TestSupport.NewFolder();
            TagFile = Path.Combine(Folder, "Tag_file.XML");
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "QUADANIX.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            string example = Path.Combine(root, "examples", "iWebTools");
            Directory.CreateDirectory(Path.Combine(Folder, "bin"));
            foreach (string file in Directory.GetFiles(Path.Combine(example, "bin")))
                File.Copy(file, Path.Combine(Folder, "bin", Path.GetFileName(file)));
            File.Copy(Path.Combine(example, "Default.aspx"), Path.Combine(Folder, "Default.aspx"));
            File.WriteAllText(Path.Combine(Folder, "Live.aspx"), LivePage);

            // The example's Web.config is only read; the edited copy is saved into the new folder.
            var config = new XmlDocument();
            config.Load(Path.Combine(example, "Web.config"));
            // Sets the value of an existing appSettings entry; a missing key makes the cast yield
            // null and the call throw.
            void AppSetting(string key, string value) =>
                ((XmlElement)config.SelectSingleNode($"//appSettings/add[@key='{key}']")).SetAttribute("value", value);
            AppSetting("mySQLServerName", TestSupport.Setting("MYSQL_HOST", "127.0.0.1"));
            AppSetting("DatabaseName", Database);
            AppSetting("User", TestSupport.Setting("MYSQL_USER", "root"));
            AppSetting("Password", TestSupport.Setting("MYSQL_PASSWORD", "quadanix"));
            ((XmlElement)config.SelectSingleNode("//client/endpoint")).SetAttribute("address", $"http://127.0.0.1:{WebPortPort}/");
            config.Save(Path.Combine(Folder, "Web.config"));

            // Written before ATWebPort starts, so it serves these values from its first read.
            SetTags("Motor=0", "Level=42.5", "Setpoint=10");
            webPort = Start("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATWebPort.exe")}\" {WebPortPort} \"{TagFile}\"");
            server = Start("bash", $"\"{Path.Combine(root, "scripts", "serve-web.sh")}\" \"{Folder}\" {FastCgiPort} {HttpPort}");
            // Polls both pages with fresh browsers for up to 120000 ms. On timeout, Dispose stops
            // whatever started and the collected output is thrown.
            if (!TestSupport.WaitUntil(() => NewBrowser().Get("Default.aspx").Status == 200 && NewBrowser().Get("Live.aspx").Status == 200, 120000))
            {
                Dispose();
                throw new Exception("The site did not start:\n" + log);
            }
        }

        public Browser NewBrowser() => new Browser($"http://127.0.0.1:{HttpPort}/");

        /// <summary>Writes the tag file of task NewChannelNewDevice; each tag is "Name=Value" or "Name=Value=Status".</summary>
        public void SetTags(params string[] tags)
        {
            // Each call rewrites the whole file. For example, "Level=42.5" gives <Tag
            // TagName="Level" Value="42.5"/>, and "Motor=7=Bad" also adds Status="Bad". Values go
            // in as they stand.
            string xml = "<Root><Task><TaskName Value=\"NewChannelNewDevice\"/><Description Value=\"\"/>" +
                string.Concat(tags.Select(t => t.Split('=')).Select(t =>
                    $"<Tag TagName=\"{t[0]}\" Value=\"{t[1]}\"" + (t.Length > 2 ? $" Status=\"{t[2]}\"" : "") + "/>")) +
                "</Task></Root>";
            File.WriteAllText(TagFile, xml);
        }

        /// <summary>The value of a tag in the tag file.</summary>
        public string TagValue(string tag)
        {
            var doc = new XmlDocument();
            doc.LoadXml(File.ReadAllText(TagFile));
            // Rereads the file on each call, so it sees values the web port has written; an
            // unknown tag makes the cast yield null and GetAttribute throw.
            return ((XmlElement)doc.SelectSingleNode($"//Tag[@TagName='{tag}']")).GetAttribute("Value");
        }

        public static void Execute(string sql, params (string name, object value)[] parameters)
        {
            using (var connection = new MySqlConnection(TestSupport.MySqlConnectionString()))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs in the site folder. Output and error lines both go to the shared log under a lock,
        /// because the handlers run on other threads. Reading begins only after Start.
        /// </summary>
        private Process Start(string program, string arguments)
        {
            var process = new Process
            {
                StartInfo = new ProcessStartInfo(program, arguments)
                {
                    WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                },
            };
            process.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            process.ErrorDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        public void Dispose()
        {
            // serve-web.sh stops its two servers on SIGTERM.
            if (server != null && !server.HasExited) Process.Start("kill", "-TERM " + server.Id).WaitForExit();
            server?.WaitForExit(10000);
            if (webPort != null && !webPort.HasExited) webPort.Kill();
            Execute("drop database if exists " + Database);
        }
    }

    /// <summary>A browser's part in a WebForms page: cookies, the form's fields, postbacks and async postbacks.</summary>
    public class Browser
    {
        public class Response
        {
            /// <summary>
            /// Holds error statuses too, because Send keeps the response of a failed request.
            /// </summary>
            public int Status;
            public string Location, Body, ContentType;
            public byte[] Bytes;
        }

        private readonly string root;
        private readonly CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// Replaced after each get and after each full postback whose page has hidden fields; Post
        /// sends it along with the given fields.
        /// </summary>
        private Dictionary<string, string> hidden = new Dictionary<string, string>();

        public Browser(string root)
        {
            this.root = root;
        }

        /// <summary>
        /// Fields of null mark a get; Send then sends no body and always refreshes the hidden
        /// fields.
        /// </summary>
        public Response Get(string page) => Send(page, null, false);

        /// <summary>A postback of the last page got, with its hidden fields and the given ones.</summary>
        public Response Post(string page, params (string name, string value)[] fields) => Send(page, fields, false);

        /// <summary>An async postback, as the page's ScriptManager sends it for a control in an update panel.</summary>
        public Response AsyncPost(string page, string panel, string control, params (string name, string value)[] fields) =>
            Send(page, fields.Concat(new[] { ("ToolkitScriptManager1", panel + "|" + control), ("__ASYNCPOST", "true") }).ToArray(), true);

        /// <summary>The tick of the timer of an iUpdatePanel.</summary>
        public Response Tick(string page, string panel) =>
            AsyncPost(page, panel, panel + "_Timer", ("__EVENTTARGET", panel + "_Timer"), ("__EVENTARGUMENT", ""));

        /// <summary>
        /// Builds a request on the shared cookie container, so a login or a role carries over from
        /// one page to the next.
        /// </summary>
        private Response Send(string page, (string name, string value)[] fields, bool async)
        {
            var request = (HttpWebRequest)WebRequest.Create(root + page);
            request.CookieContainer = cookies;
            // Redirects are not followed, so tests can check the 302 and its Location.
            request.AllowAutoRedirect = false;
            request.Timeout = 60000;
            if (fields != null)
            {
                var form = new Dictionary<string, string>(hidden);
                // A given field overrides a hidden one of the same name; the form is then
                // URL-encoded as UTF-8.
                foreach (var (name, value) in fields) form[name] = value;
                byte[] body = Encoding.UTF8.GetBytes(string.Join("&", form.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // Marks a partial render, so the server answers in the delta format, with parts
                // such as "|updatePanel|iUpdatePanel1|".
                if (async) request.Headers["X-MicrosoftAjax"] = "Delta=true";
                using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var bytes = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(bytes);
                var result = new Response
                {
                    Status = (int)response.StatusCode, Location = response.Headers["Location"], ContentType = response.ContentType,
                    Bytes = bytes.ToArray(), Body = Encoding.UTF8.GetString(bytes.ToArray()),
                };
                // A page got or posted back (not a file, not an async postback) gives the fields of the next postback.
                var found = Regex.Matches(result.Body, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"");
                // A get always replaces the hidden fields. A full postback replaces them only when
                // the page has some, and an async postback never does, so later posts reuse the
                // last full page's fields. The pattern needs the attributes in the order type,
                // name, id, value.
                if (fields == null || (!async && found.Count > 0))
                    hidden = found.Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
                return result;
            }
        }

        /// <summary>The name of the first input of a type (text, password, submit, select) inside a control.</summary>
        public static string InputName(string body, string control, string type) =>
            Regex.Match(body, type == "select" ? $"<select name=\"({control}\\$[^\"]+)\"" : $"<input[^>]* type=\"{type}\" name=\"({control}\\$[^\"]+)\"").Groups[1].Value;

        /// <summary>The opening tag of the element with this id.</summary>
        public static string Element(string body, string id) => Regex.Match(body, $"<[^<>]* id=\"{id}\"[^<>]*>").Value;

        /// <summary>
        /// The leading space keeps, for example, "value" from matching the end of a longer
        /// attribute name; the result is empty when the attribute is absent.
        /// </summary>
        public static string Attribute(string element, string name) => Regex.Match(element, $" {name}=\"([^\"]*)\"").Groups[1].Value;

        /// <summary>
        /// Takes the text after "background-color:" up to a ';' or a quote; the result is empty for
        /// an element with no such style.
        /// </summary>
        public static string BackColor(string element) => Regex.Match(element, "background-color:([^;\"]*)").Groups[1].Value;
    }
}
