using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using PrineMex.DL.Infrastructure;
using PrineMex.Implementation.Tests;
using Xunit;

namespace PrineMex.Tests
{
    /// <summary>
    /// The service's exe, run as the README starts it, against the SQL Server stand-in.
    /// </summary>
    public sealed class ServiceTests : IDisposable
    {
        private readonly SqlServerStandIn _sql = new SqlServerStandIn();
        private readonly string _run = Path.Combine(Path.GetTempPath(), "prinemex-" + Guid.NewGuid());

        public void Dispose()
        {
            _sql.Dispose();
            Directory.Delete(_run, true);
        }

        [Fact]
        public void OnAnEmptyDatabaseTheServiceCreatesTheSchemaRegistersItselfRunsItsJobsAndStopsOnSigterm()
        {
            // The exe's folder with this database's connection strings (the exe and its config are copied, so that
            // Mono takes this folder for the program's own).
            var bin = Path.Combine(SqlServerStandIn.Root, "src/PrineMex/bin/Debug");
            Directory.CreateDirectory(_run);
            foreach (var file in Directory.GetFiles(bin))
            {
                var name = Path.GetFileName(file);
                if (name.StartsWith("PrineMex.exe"))
                    File.Copy(file, Path.Combine(_run, name));
                else if (name != "connectionStrings.config")
                    Process.Start("ln", $"-s \"{file}\" \"{Path.Combine(_run, name)}\"").WaitForExit();
            }
            var connection = DB.Instance.ConnectionString;
            File.WriteAllText(Path.Combine(_run, "connectionStrings.config"),
                $"<connectionStrings><add name=\"ralvorix\" connectionString=\"{connection}\" providerName=\"System.Data.SqlClient\" />" +
                $"<add name=\"EntityContainer\" connectionString=\"{connection}\" providerName=\"System.Data.SqlClient\" /></connectionStrings>");

            var log = Path.Combine(_run, "Logs", "PrineMex.log");
            RunService(log, () =>
            {
                Assert.Equal(295, Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT Schemaversion FROM TsysConfig")));
                Assert.Contains("Starting update: Populate Data", Read(log));
            });

            // The service registered this machine as a scan server; its options (here the listen port) hold on the
            // next start, which finds the schema and leaves it.
            var server = Environment.MachineName.ToLowerInvariant();
            var port = SqlServerStandIn.FreePort();
            Assert.Equal(1, DB.Instance.ExecuteNonQuery(_sql.Connection, "UPDATE AsServers SET Listenport = @port WHERE Servername = @server",
                DB.Instance.NewDBParameter("@port", port), DB.Instance.NewDBParameter("@server", server)));
            File.Delete(log);
            RunService(log, () =>
            {
                Assert.DoesNotContain("Starting update", Read(log));
                Assert.Contains($"Started {server} v", Read(log));
                Assert.Contains($"Port {port},", Read(log));
                var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}/");
                using (var response = (HttpWebResponse)request.GetResponse())
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            });
        }

        private void RunService(string log, Action whileRunning)
        {
            using (var service = Process.Start(new ProcessStartInfo("mono", "PrineMex.exe --console") { WorkingDirectory = _run, UseShellExecute = false, RedirectStandardOutput = true }))
            {
                service.OutputDataReceived += (sender, e) => { };
                service.BeginOutputReadLine();
                try
                {
                    Assert.True(SpinWait.SpinUntil(() => Read(log).Contains("Service started successfully") && Read(log).Contains("Job started: ConfigRefreshJob"), 45000), Read(log));
                    whileRunning();

                    Process.Start("kill", "-TERM " + service.Id).WaitForExit();
                    Assert.True(service.WaitForExit(30000));
                    Assert.Equal(0, service.ExitCode);
                    Assert.Contains("Service stopped", Read(log));
                }
                finally
                {
                    if (!service.HasExited)
                        service.Kill();
                }
            }
        }

        private static string Read(string file)
        {
            if (!File.Exists(file))
                return string.Empty;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
