using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The service's schema (tables, views, procedures, data, in the order the schema upgrade runs them) in a
    /// SQL Server stand-in of its own, with DB.Instance pointed at it and a connection open on it.
    /// </summary>
    public sealed class ServiceDatabase : IDisposable
    {
        private readonly Process _server;
        private readonly string _database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public ServiceDatabase()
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
            Connection = DB.Instance.NewDbConnection(DB.Instance.ConnectionString);
            DB.Instance.OpenConn(Connection);
            foreach (string name in new[] { "tables", "views", "procedures", "populatedata" })
                foreach (string batch in Regex.Split(File.ReadAllText(Path.Combine(root, "src/PrineMex.Implementation/Resources", name + ".sql")), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (batch.Trim().Length > 0)
                        DB.Instance.ExecuteNonQuery(Connection, batch);
        }

        public IDbConnection Connection { get; }

        private static string Root([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../.."));
        }

        public void Dispose()
        {
            Connection.Dispose();
            _server.Kill();
            _server.WaitForExit();
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(_database) + "*"))
                File.Delete(file);
        }
    }
}
