/*
 * Brings up a web application for tests and drives it over HTTP. Site rebuilds a MySQL database
 * from the application's schema with two accounts, copies the binaries, pages and data files into
 * a fresh folder, and rewrites the copied Web.config to use that database and a local endpoint. It
 * then starts a tag-file program under mono and a serving script under bash, and polls until the
 * start page answers 200. Browser acts as a WebForms client: it keeps cookies, remembers the
 * hidden fields of the last full HTML page and replays them on each postback or async postback.
 * Dispose stops both processes and drops the database.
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
    /// The SelviVo site served as the README serves it (scripts/serve-web.sh, the web port stand-in on its tag file), from
    /// a copy whose Web.config points at the test ports and at the database t005_selvivo (schema.sql, two accounts).
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// Fixed local ports: FastCgiPort and HttpPort go to the serving script, Browser targets
        /// HttpPort, and the copied config's client endpoint and the tag-file program share
        /// WebPortPort.
        /// </summary>
        public const int FastCgiPort = 18053, HttpPort = 18054, WebPortPort = 18055;
        /// <summary>
        /// The constructor and Dispose both drop this database, so any data already in it is lost.
        /// </summary>
        public const string Database = "t005_selvivo";
        /// <summary>
        /// Folder is the working copy of the site; TagFile is the copied tag file inside it, which
        /// is handed to the tag-file program and read and written by SetTags and TagValue.
        /// </summary>
        public readonly string Folder, TagFile;
        /// <summary>
        /// Kept so that Dispose can stop them.
        /// </summary>
        private readonly Process webPort, server;
        /// <summary>
        /// Holds the stdout and stderr lines of both child processes. Output callbacks run on other
        /// threads, so appends take a lock. The text goes into the exception if startup times out.
        /// </summary>
        private readonly StringBuilder log = new StringBuilder();

        public Site()
        {
            // The loop climbs from the test binaries' folder to the one holding the solution file.
            // TrimEnd is needed because BaseDirectory ends in a slash: for "/repo/tests/bin/",
            // GetDirectoryName alone gives "/repo/tests/bin", the same folder again, while the
            // trimmed path gives "/repo/tests".
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "QUADANIX.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            string site = Path.Combine(root, "005_SelviVo");
            // Connects with no database selected, because the target may not exist yet. Dropping
            // first gives each run an empty database.
            Execute(null, $"DROP DATABASE IF EXISTS {Database}; CREATE DATABASE {Database}");
            // The whole schema script is sent as one command, so this relies on the connector
            // accepting several statements at once, as the previous call does too.
            Execute(Database, File.ReadAllText(Path.Combine(site, "schema.sql")));
            // Seeds the two accounts that LoggedIn expects, one per role.
            Execute(Database, "INSERT INTO useraccount (Username, Password, Role) VALUES ('admin', 'admin123', 'Admin'), ('op', 'op123', 'Operator')");

            // Each Site gets a new temp folder, so copies left from earlier runs never mix in.
            Folder = TestSupport.NewFolder();
            TagFile = Path.Combine(Folder, "Tag_file.XML");
            Directory.CreateDirectory(Path.Combine(Folder, "bin"));
            foreach (string file in Directory.GetFiles(Path.Combine(site, "bin")))
                File.Copy(file, Path.Combine(Folder, "bin", Path.GetFileName(file)));
            // Only top-level .aspx pages and two named data files are copied. Web.config is not
            // copied here; it is rewritten below.
            foreach (string file in Directory.GetFiles(site, "*.aspx").Concat(new[] { "REPORT.xlsx", "Tag_file.XML" }.Select(f => Path.Combine(site, f))))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            // The config is loaded from the source and saved only into the copy, so the
            // application's own file stays unchanged.
            var config = new XmlDocument();
            config.Load(Path.Combine(site, "Web.config"));
            ((XmlElement)config.SelectSingleNode("//connectionStrings/add[@name='MySQL_Method']")).SetAttribute("connectionString", TestSupport.MySqlConnectionString(Database));
            ((XmlElement)config.SelectSingleNode("//client/endpoint")).SetAttribute("address", $"http://127.0.0.1:{WebPortPort}/");
            config.Save(Path.Combine(Folder, "Web.config"));

            // The tag-file program's executable is taken from the test binaries' folder, not from
            // Folder. It gets the port and the copied tag file.
            webPort = Start("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATWebPort.exe")}\" {WebPortPort} \"{TagFile}\"");
            // Dispose relies on this script stopping its servers when it receives SIGTERM.
            server = Start("bash", $"\"{Path.Combine(root, "scripts", "serve-web.sh")}\" \"{Folder}\" {FastCgiPort} {HttpPort}");
            // Every ~100 ms a fresh Browser requests the start page, for up to two minutes.
            // WaitUntil swallows exceptions such as a refused connection while the server is still
            // starting.
            if (!TestSupport.WaitUntil(() => NewBrowser().Get("Default.aspx").Status == 200, 120000))
            {
                // A constructor that throws leaves no object for the caller to dispose, so the
                // processes and database are cleaned up here before throwing.
                Dispose();
                throw new Exception("The site did not start:\n" + log);
            }
        }

        /// <summary>
        /// Each call gets its own cookies and hidden-field state, which amounts to a separate
        /// session.
        /// </summary>
        public Browser NewBrowser() => new Browser($"http://127.0.0.1:{HttpPort}/");

        /// <summary>A browser logged in with an account of the database (admin/Admin or op/Operator).</summary>
        public Browser LoggedIn(string user, string password, string role)
        {
            var browser = NewBrowser();
            // The GET loads the login page first, so that its hidden fields (such as the WebForms
            // view state) are replayed by the Post.
            browser.Get("Default.aspx");
            var response = browser.Post("Default.aspx", ("TextBox1", user), ("TextBox2", password), ("DropDownList1", role), ("Button1", "Login"));
            // Success is judged only by a 302 redirect. Any other status puts the returned body
            // into the error.
            if (response.Status != 302) throw new Exception("Login failed: " + response.Body);
            return browser;
        }

        private XmlElement Tag(XmlDocument doc, string name)
        {
            string[] parts = name.Split('.');
            // The name is "Task.Tag". parts[0] picks the child of Root whose TaskName Value
            // matches, and parts[1] matches either TagName or InternalTagName. For example,
            // "Plant.Level" gives task Plant and tag Level. A name without a dot throws on
            // parts[1], and anything after a second dot is ignored. When nothing matches the
            // result is null, so callers fail with a NullReferenceException.
            return (XmlElement)doc.SelectSingleNode($"/Root/*[TaskName/@Value='{parts[0]}']/Tag[@TagName='{parts[1]}' or @InternalTagName='{parts[1]}']");
        }

        /// <summary>Sets tags ("Task.Tag") in the tag file, as another program would.</summary>
        public void SetTags(params (string name, string value)[] tags)
        {
            // The whole file is loaded, edited and saved once, so all the given tags land in a
            // single write. An unknown tag throws before anything is saved.
            var doc = new XmlDocument();
            doc.Load(TagFile);
            foreach (var (name, value) in tags) Tag(doc, name).SetAttribute("Value", value);
            doc.Save(TagFile);
        }

        /// <summary>
        /// Reads the tag's current Value from disk, following the same name rules and failures as
        /// SetTags.
        /// </summary>
        public string TagValue(string name)
        {
            var doc = new XmlDocument();
            doc.LoadXml(File.ReadAllText(TagFile));
            return Tag(doc, name).GetAttribute("Value");
        }

        /// <summary>
        /// Static, so the constructor, Dispose and tests can all use it. A null database connects
        /// without selecting one. Parameters are added by name with AddWithValue. Result rows are
        /// discarded, and SQL errors throw.
        /// </summary>
        public static void Execute(string database, string sql, params (string name, object value)[] parameters)
        {
            using (var connection = new MySqlConnection(TestSupport.MySqlConnectionString(database)))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Both output streams are read asynchronously into log, so the child is never left waiting
        /// on a full pipe. Folder must be assigned before this is called, because it becomes the
        /// working directory.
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
            // e.Data is null when a stream closes; AppendLine then adds only a line break.
            process.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            process.ErrorDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            process.Start();
            // The asynchronous reads can begin only after Start.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        public void Dispose()
        {
            // serve-web.sh stops its two servers on SIGTERM.
            if (server != null && !server.HasExited) Process.Start("kill", "-TERM " + server.Id).WaitForExit();
            // Waits up to ten seconds for the script to exit after the signal; the result is not
            // checked.
            server?.WaitForExit(10000);
            if (webPort != null && !webPort.HasExited) webPort.Kill();
            // The database is dropped after the processes are stopped.
            Execute(null, "DROP DATABASE IF EXISTS " + Database);
        }
    }

    /// <summary>A browser's part in a WebForms page: cookies, the form's fields, postbacks and async postbacks.</summary>
    public class Browser
    {
        /// <summary>
        /// The raw result of one request. Its helpers pull pieces out of Body with regular
        /// expressions that expect the attribute order WebForms emits. A failed match yields an
        /// empty string, because Groups[1] of a failed Match is empty. Text only matches elements
        /// whose content has no nested tags.
        /// </summary>
        public class Response
        {
            public int Status;
            /// <summary>
            /// Location is the redirect target, or null when the header is absent.
            /// </summary>
            public string Location, Body, ContentType;
            /// <summary>
            /// Bytes keeps the raw body for non-text responses such as downloaded files; Body is
            /// the same bytes decoded as UTF-8.
            /// </summary>
            public byte[] Bytes;

            /// <summary>The text of the element with this id (a label, a cell...).</summary>
            public string Text(string id) => HttpUtility.HtmlDecode(Regex.Match(Body, $" id=\"{id}\"[^>]*>([^<]*)<").Groups[1].Value);

            /// <summary>The value of the input with this name.</summary>
            public string Value(string name) => HttpUtility.HtmlDecode(Regex.Match(Body, $"<input[^>]*value=\"([^\"]*)\"[^>]* name=\"{Regex.Escape(name)}\"").Groups[1].Value);

            /// <summary>The messages of the alerts that the page starts with.</summary>
            public string[] Alerts => Regex.Matches(Body, @"alert\('([^']*)'\)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

            /// <summary>The rows of a grid, each as its cells' texts joined by "|".</summary>
            public string[] Rows(string id) =>
                Regex.Matches(Regex.Match(Body, $"<table[^>]* id=\"{id}\".*?</table>", RegexOptions.Singleline).Value, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                    .Select(row => string.Join("|", Regex.Matches(row.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>").Cast<Match>().Select(c => HttpUtility.HtmlDecode(c.Groups[1].Value)))).ToArray();
        }

        /// <summary>
        /// Base URL ending in "/"; page names are appended to it directly.
        /// </summary>
        private readonly string root;
        /// <summary>
        /// Shared by every request, so the session cookie set at login carries over.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// The hidden inputs of the last full HTML page. They are replaced wholesale on each such
        /// page and sent under the explicit fields on every postback.
        /// </summary>
        private Dictionary<string, string> hidden = new Dictionary<string, string>();

        public Browser(string root)
        {
            this.root = root;
        }

        /// <summary>
        /// Sends no fields, which makes it a plain GET that carries no hidden fields.
        /// </summary>
        public Response Get(string page) => Send(page, null, false);

        /// <summary>A postback of the last page shown, with its hidden fields and the given ones.</summary>
        public Response Post(string page, params (string name, string value)[] fields) => Send(page, fields, false);

        /// <summary>An async postback, as the page's ScriptManager sends it for a control in an update panel.</summary>
        public Response AsyncPost(string page, string scriptManager, string panel, string control, params (string name, string value)[] fields) =>
            Send(page, fields.Concat(new[] { (scriptManager, panel + "|" + control), ("__ASYNCPOST", "true") }).ToArray(), true);

        /// <summary>The tick of the timer of an iUpdatePanel of a page whose ScriptManager is ToolkitScriptManager1.</summary>
        public Response Tick(string page, string panel) =>
            AsyncPost(page, "ToolkitScriptManager1", panel, panel + "_Timer", ("__EVENTTARGET", panel + "_Timer"), ("__EVENTARGUMENT", ""));

        private Response Send(string page, (string name, string value)[] fields, bool async)
        {
            var request = (HttpWebRequest)WebRequest.Create(root + page);
            request.CookieContainer = cookies;
            // Redirects are not followed, so callers can see the 302 and its Location, as LoggedIn
            // does.
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            if (fields != null)
            {
                // Starts from the remembered hidden fields and lets the given fields override any
                // of the same name. For example, a Tick's __EVENTTARGET replaces the one from the
                // page.
                var form = new Dictionary<string, string>(hidden);
                foreach (var (name, value) in fields) form[name] = value;
                // The body is URL-encoded name=value pairs joined by "&".
                byte[] body = Encoding.UTF8.GetBytes(string.Join("&", form.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // This header asks the server for a partial-update delta instead of a full page.
                if (async) request.Headers["X-MicrosoftAjax"] = "Delta=true";
                using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                // HttpWebRequest throws WebException for error statuses. The response inside it is
                // used instead, so 4xx and 5xx replies come back as a Response. Failures with no
                // response, such as timeouts, still throw.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var content = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(content);
                var result = new Response
                {
                    Status = (int)response.StatusCode, Location = response.Headers["Location"], ContentType = response.ContentType,
                    Bytes = content.ToArray(), Body = Encoding.UTF8.GetString(content.ToArray()),
                };
                // Only full HTML pages with status 200 refresh the hidden fields. Async deltas,
                // redirects and errors keep the previous set, so the next postback still carries
                // the last page's state. The regex expects the attributes in the order type, name,
                // id, value.
                if (!async && result.Status == 200 && result.ContentType.StartsWith("text/html"))
                    hidden = Regex.Matches(result.Body, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"")
                        .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
                return result;
            }
        }
    }
}
