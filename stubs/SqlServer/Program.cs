// SQL Server stand-in: a small TDS server on 127.0.0.1 that the service and the web console reach through
// System.Data.SqlClient. Each session's T-SQL is rewritten to SQLite and run in one database file.
// Settings: --port N (or SQLSERVER_PORT, default 1433), --database PATH (or SQLSERVER_DATABASE, default SqlServer.db);
// SQLSERVER_TRACE=1 logs each SQLite statement and error to stderr, TDS_TRACE=1 each packet sent (hex).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = int.Parse(Setting(args, "--port", "SQLSERVER_PORT") ?? "1433");
            string database = Path.GetFullPath(Setting(args, "--database", "SQLSERVER_DATABASE") ?? "SqlServer.db");
            using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = database, Pooling = false }.ToString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "PRAGMA journal_mode = WAL;";
                    command.ExecuteNonQuery();
                }
                Catalog.CreateStore(connection);
            }
            Executor.Trace = Environment.GetEnvironmentVariable("SQLSERVER_TRACE") == "1";
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, database file {database}");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new TdsSession(client, database);
                new Thread(session.Run) { IsBackground = true, Name = "tds-session" }.Start();
            }
        }

        static string Setting(string[] args, string option, string variable)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i].Equals(option, StringComparison.OrdinalIgnoreCase))
                {
                    return args[i + 1];
                }
            }
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
