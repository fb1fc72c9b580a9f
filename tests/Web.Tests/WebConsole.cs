using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The README's start, once for every test of the "web console" collection: the SQL Server stand-in on a fresh
    /// database, the web console (scripts/start-web.sh) and the service (scripts/start-service.sh), which creates the
    /// database; then a sign-in as the built-in admin.
    /// </summary>
    public sealed class WebConsole : IDisposable
    {
        public static readonly string Root = FindRoot();
        private readonly CookieContainer _cookies = new CookieContainer();
        private readonly Process _sql;
        private readonly Process _web;
        private readonly Process _service;

        public WebConsole()
        {
            SqlPort = FreePort();
            WebPort = FreePort();
            Run = Path.Combine(Path.GetTempPath(), "web-tests-" + WebPort);
            Directory.CreateDirectory(Run);
            _sql = Start($"dotnet run --project \"{Root}/stubs/SqlServer\" -- --port {SqlPort} --database \"{Run}/db.sqlite\"");
            _web = Start($"\"{Root}/scripts/start-web.sh\"",
                $"WEB_PORT={WebPort}", $"FASTCGI_PORT={FreePort()}", $"SQLSERVER_PORT={SqlPort}", $"WEB_RUN_DIR={Run}", "WEB_CLIENT_FILES=0");

            // No database yet: global.asax holds every request on the upgrade page.
            BeforeTheDatabase = WaitFor("/login.aspx");
            UpgradePage = Request("/UpgradeInProgress.aspx?action=schema", null, out _, out _);

            _service = Start($"sh -c '\"{Root}/scripts/start-service.sh\" > \"{Run}/service.log\" 2>&1'", $"SQLSERVER_PORT={SqlPort}");
            HttpStatusCode status = 0;
            for (DateTime end = DateTime.UtcNow.AddMinutes(4); status != HttpStatusCode.OK && DateTime.UtcNow < end; Thread.Sleep(1000))
            {
                LoginPage = Request("/login.aspx", null, out status, out _);
            }
            Assert.True(status == HttpStatusCode.OK, "login.aspx answered " + status + ": " + LoginPage);

            // As the upgrade page's script does until the service is ready: the console then takes the service's
            // credential key (its hash), which the service records once it has started.
            for (DateTime end = DateTime.UtcNow.AddMinutes(3); !ServiceLog.Contains("Service started successfully") && DateTime.UtcNow < end; Thread.Sleep(1000))
            {
            }
            Request("/UpgradeInProgress.aspx?action=checkready", null, out _, out _);
            string validation = Regex.Match(LoginPage, "id=\"__EVENTVALIDATION\" value=\"([^\"]*)\"").Groups[1].Value;
            Request("/login.aspx", "__VIEWSTATE=&__EVENTVALIDATION=" + Uri.EscapeDataString(validation) + "&NameTextBox=&PasswordTextBox=&defaultuser=x", out SignInStatus, out _);
        }

        public int SqlPort { get; }

        public int WebPort { get; }

        /// <summary>The folder of this run: the database, the web server's files and the service's log (service.log).</summary>
        public string Run { get; }

        /// <summary>Where /login.aspx sent the browser before the service had created the database.</summary>
        public string BeforeTheDatabase { get; }

        public string UpgradePage { get; }

        public string ServiceLog => File.Exists(Path.Combine(Run, "service.log")) ? File.ReadAllText(Path.Combine(Run, "service.log")) : "";

        public string LoginPage { get; }

        public readonly HttpStatusCode SignInStatus;

        /// <summary>A signed-in GET that must answer <paramref name="expected"/>; the page's body.</summary>
        public string Get(string path, HttpStatusCode expected = HttpStatusCode.OK)
        {
            string body = Request(path, null, out HttpStatusCode status, out _);
            Assert.True(expected == status, path + " answered " + status + ": " + body);
            return body;
        }

        /// <summary>A signed-in request: a POST of the url-encoded (or <paramref name="contentType"/>) <paramref name="form"/>, or a GET where it is null.</summary>
        public string Request(string path, string form, out HttpStatusCode status, out string location, string contentType = "application/x-www-form-urlencoded")
        {
            var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{WebPort}{path}");
            request.AllowAutoRedirect = false;
            request.CookieContainer = _cookies;
            request.Timeout = 120000;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                byte[] data = Encoding.UTF8.GetBytes(form);
                request.GetRequestStream().Write(data, 0, data.Length);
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
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                status = response.StatusCode;
                location = response.Headers["Location"];
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            Stop(_web);
            Stop(_service);
            Stop(_sql);
            Directory.Delete(Run, true);
        }

        // The answer once nginx and the application answer (the redirect's target for a redirect).
        private string WaitFor(string path)
        {
            DateTime end = DateTime.UtcNow.AddMinutes(3);
            while (true)
            {
                try
                {
                    string body = Request(path, null, out HttpStatusCode status, out string location);
                    if ((int)status < 502 || DateTime.UtcNow > end)
                    {
                        return status == HttpStatusCode.Found ? location : body;
                    }
                }
                catch (WebException) when (DateTime.UtcNow < end)
                {
                }
                Thread.Sleep(1000);
            }
        }

        // Each process leads its own group (setsid), so that the group goes, children included.
        private static Process Start(string arguments, params string[] environment)
        {
            var info = new ProcessStartInfo("setsid", arguments) { UseShellExecute = false, WorkingDirectory = Root };
            foreach (string variable in environment)
            {
                info.EnvironmentVariables[variable.Split('=')[0]] = variable.Substring(variable.IndexOf('=') + 1);
            }
            return Process.Start(info);
        }

        private static void Stop(Process process)
        {
            if (process == null)
            {
                return;
            }
            Process.Start("kill", "-TERM -- -" + process.Id).WaitForExit();
            process.WaitForExit(20000);
        }

        private static int _nextPort = int.TryParse(Environment.GetEnvironmentVariable("TEST_PORT_BASE"), out int port) ? port : 0;

        // A free port; the next one from TEST_PORT_BASE on when that is set (a range of ports one may use).
        private static int FreePort()
        {
            if (_nextPort > 0)
            {
                return _nextPort++;
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }
    }

    [CollectionDefinition("web console")]
    public class WebConsoleCollection : ICollectionFixture<WebConsole>
    {
    }
}
