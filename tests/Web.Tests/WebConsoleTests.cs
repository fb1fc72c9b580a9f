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
    public class WebConsoleTests
    {
        private static readonly string Root = FindRoot();
        private readonly CookieContainer _cookies = new CookieContainer();
        private int _webPort;

        [Fact]
        public void ServesUpgradeGateUntilTheDatabaseExistsThenTheConsolePages()
        {
            int sqlPort = FreePort();
            _webPort = FreePort();
            string run = Path.Combine(Path.GetTempPath(), "web-tests-" + _webPort);
            Directory.CreateDirectory(run);
            Process sql = Start("setsid", $"dotnet run --project \"{Root}/stubs/SqlServer\" -- --port {sqlPort} --database \"{run}/db.sqlite\"");
            Process service = null;
            Process web = Start("setsid", $"\"{Root}/scripts/start-web.sh\"",
                $"WEB_PORT={_webPort}", $"FASTCGI_PORT={FreePort()}", $"SQLSERVER_PORT={sqlPort}", $"WEB_RUN_DIR={run}", "WEB_CLIENT_FILES=0");
            try
            {
                // No database yet: global.asax holds every request on the upgrade page.
                string location = WaitFor("/login.aspx", out _);
                Assert.Contains("UpgradeInProgress.aspx?action=schema", location);
                Assert.Contains("Update in progress", Get("/UpgradeInProgress.aspx?action=schema", HttpStatusCode.OK));

                // The service creates the database and registers its machine as the scan server.
                service = Start("setsid", $"sh -c '\"{Root}/scripts/start-service.sh\" > \"{run}/service.log\" 2>&1'", $"SQLSERVER_PORT={sqlPort}");
                string login = null;
                HttpStatusCode status = 0;
                for (DateTime end = DateTime.UtcNow.AddMinutes(4); status != HttpStatusCode.OK && DateTime.UtcNow < end; Thread.Sleep(1000))
                {
                    login = Request("/login.aspx", null, out status, out _);
                }
                Assert.Equal(HttpStatusCode.OK, status);
                Assert.Contains("id=\"loginform\"", login);
                string validation = Regex.Match(login, "id=\"__EVENTVALIDATION\" value=\"([^\"]*)\"").Groups[1].Value;
                Request("/login.aspx", "__VIEWSTATE=&__EVENTVALIDATION=" + Uri.EscapeDataString(validation) + "&NameTextBox=&PasswordTextBox=&defaultuser=x", out status, out location);
                Assert.Equal(HttpStatusCode.Found, status);

                Assert.Contains("WidgetHandler.ashx", Get("/Default.aspx", HttpStatusCode.OK));
                Assert.Contains("id=\"colSerialnumber\"", Get("/Assets.aspx", HttpStatusCode.OK));
                string server = Environment.MachineName.ToLowerInvariant();
                string options = Get("/configuration/ServerOptions/Default.aspx?server=" + server, HttpStatusCode.OK);
                Assert.Contains("Server Options: " + server, options);
                Assert.Matches("<input type=\"text\" value=\"9524\" name=\"[^\"]*Listenport\"", options);
            }
            finally
            {
                Stop(web);
                if (service != null)
                {
                    Stop(service);
                }
                Stop(sql);
                Directory.Delete(run, true);
            }
        }

        // The answer once nginx and the application answer (the redirect's target for a redirect).
        private string WaitFor(string path, out HttpStatusCode status)
        {
            DateTime end = DateTime.UtcNow.AddMinutes(3);
            while (true)
            {
                try
                {
                    string body = Request(path, null, out status, out string location);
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

        private string Get(string path, HttpStatusCode expected)
        {
            string body = Request(path, null, out HttpStatusCode status, out _);
            Assert.True(expected == status, path + " answered " + status + ": " + body);
            return body;
        }

        private string Request(string path, string form, out HttpStatusCode status, out string location)
        {
            var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{_webPort}{path}");
            request.AllowAutoRedirect = false;
            request.CookieContainer = _cookies;
            request.Timeout = 120000;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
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

        private static Process Start(string file, string arguments, params string[] environment)
        {
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = Root };
            foreach (string variable in environment)
            {
                info.EnvironmentVariables[variable.Split('=')[0]] = variable.Substring(variable.IndexOf('=') + 1);
            }
            return Process.Start(info);
        }

        // Each process leads its own group (setsid): the group goes, children included.
        private static void Stop(Process process)
        {
            Process.Start("kill", "-TERM -- -" + process.Id).WaitForExit();
            process.WaitForExit(20000);
        }

        private static int FreePort()
        {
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
}
