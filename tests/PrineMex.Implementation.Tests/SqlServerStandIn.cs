using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using PrineMex.DL.Infrastructure;

namespace PrineMex.Implementation.Tests
{
    /// <summary>
    /// An empty database in the SQL Server stand-in (stubs/SqlServer) on a free port, with DB.Instance pointed at it.
    /// </summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        private readonly Process _server;
        private readonly string _database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public SqlServerStandIn()
        {
            var port = FreePort();
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(Root, "stubs/SqlServer/bin/Debug/SqlServer.dll")}\" --port {port} --database \"{_database}\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            _server.StandardOutput.ReadLine();

            DB.Instance.IsSqlServer = true;
            DB.Instance.ConnectionString = $"Data Source=127.0.0.1,{port};Initial Catalog=ralvorix;User ID=sa;Password=x";
            Connection = DB.Instance.NewDbConnection(DB.Instance.ConnectionString);
            DB.Instance.OpenConn(Connection);
        }

        /// <summary>
        /// Runs the service's schema (tables, views, procedures, data) split on GO lines, in the order the schema
        /// upgrade runs them.
        /// </summary>
        public SqlServerStandIn LoadSchema()
        {
            foreach (var name in new[] { "tables", "views", "procedures", "populatedata" })
                foreach (var batch in Regex.Split(File.ReadAllText(Path.Combine(Root, "src/PrineMex.Implementation/Resources", name + ".sql")), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (batch.Trim().Length > 0)
                        DB.Instance.ExecuteNonQuery(Connection, batch);
            return this;
        }

        private static int _nextPort = int.TryParse(Environment.GetEnvironmentVariable("TEST_PORT_BASE"), out int port) ? port : 0;

        // A free port; the next one from TEST_PORT_BASE on when that is set (a range of ports one may use).
        public static int FreePort()
        {
            if (_nextPort > 0)
                return _nextPort++;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string Root => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(ThisFile()), "../.."));

        public IDbConnection Connection { get; }

        private static string ThisFile([CallerFilePath] string file = "") => file;

        public void Dispose()
        {
            Connection.Dispose();
            _server.Kill();
            _server.WaitForExit();
            foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(_database) + "*"))
                File.Delete(file);
        }
    }
}
