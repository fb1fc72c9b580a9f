using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using PrineMex.BL.Helper;
using PrineMex.BL.Licenses.Counters;
using PrineMex.BL.Licenses.LicenseFactories.TrialStart;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.License.TrialStart;
using Xunit;

// Both test classes point the static DB.Instance at their own database stand-in, so they must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The trial and scan server rules of the licence, joined as LicenseCacheBuilder joins them, on the service's
    /// schema in the SQL Server stand-in.
    /// </summary>
    public sealed class LicenseTests : IDisposable
    {
        private readonly Process _server;
        private readonly IDbConnection _conn;
        private readonly string _database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public LicenseTests()
        {
            string root = Root();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(root, "stubs/SqlServer/bin/Debug/SqlServer.dll")}\" --port {port} --database \"{_database}\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            _server.StandardOutput.ReadLine();

            DB.Instance.IsSqlServer = true;
            DB.Instance.ConnectionString = $"Data Source=127.0.0.1,{port};Initial Catalog=ralvorix;User ID=sa;Password=x";
            _conn = DB.Instance.NewDbConnection(DB.Instance.ConnectionString);
            DB.Instance.OpenConn(_conn);
            foreach (string name in new[] { "tables", "views", "procedures", "populatedata" })
                foreach (string batch in Regex.Split(File.ReadAllText(Path.Combine(root, "src/PrineMex.Implementation/Resources", name + ".sql")), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (batch.Trim().Length > 0)
                        DB.Instance.ExecuteNonQuery(_conn, batch);
        }

        private static string Root([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../.."));
        }

        public void Dispose()
        {
            _conn.Dispose();
            _server.Kill();
            _server.WaitForExit();
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(_database) + "*"))
                File.Delete(file);
        }

        [Fact]
        public void ATrialWhoseFirstScanIsOlderThanItsTwentyDaysIsExpiredAndOpensNoFeatures()
        {
            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO Tassets (ID, AssetUnique, firstSeen) VALUES (1, 'WORKGROUP\\PC1\\1', @firstSeen)",
                DB.Instance.NewDBParameter("@firstSeen", DateTime.UtcNow.AddDays(-30)));

            RalvorixLicense trial = Trial().Build(_conn);

            Assert.Equal(LicenseStatus.Expired, trial.Status);
            Assert.False(trial.HasAccessToFeatures());
        }

        [Fact]
        public void AnInstallWithoutLicenceKeyIsOverItsLimitWithASecondScanServer()
        {
            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO tsysASServers (Servername) VALUES ('SCAN1')");
            Assert.False(Trial().Build(_conn).IsOverScanServerLimit(_conn));

            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO tsysASServers (Servername) VALUES ('SCAN2')");
            Assert.True(Trial().Build(_conn).IsOverScanServerLimit(_conn));
        }

        private static TrialLicenseFactory Trial()
        {
            var trialStart = new EarliestTrialStartLookup(new FirstScanTrialStartLookup(new SqlRepository()), new FirstTicketTrialStartLookup(new SqlRepository()));
            return new TrialLicenseFactory(trialStart, new DateTimeService(DB.Instance), 20, new LicensedAssetCounter(), new ScanServerCounter());
        }
    }
}
