// Stands in for Rebex.Net.Ssh (Rebex components, paid): an SSH shell client, handing on to SSH.NET's SshClient.
// Connect reads the server's identification; Login opens the authenticated SSH.NET session.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Renci.SshNet;

namespace Rebex.Net
{
    public class Ssh : IDisposable
    {
        private SshClient _client;
        private int _serverPort;

        public ILogWriter LogWriter { get; set; }

        public SshSettings Settings { get; } = new SshSettings();

        /// <summary>Milliseconds for connecting, logging in and each command.</summary>
        public int Timeout { get; set; } = 60000;

        public SshSession Session { get; private set; }

        public string ServerName { get; private set; }

        public string UserName { get; private set; }

        public ConnectionState GetConnectionState()
        {
            return new ConnectionState(Session != null);
        }

        /// <summary>Opens a connection and reads the server's identification line.</summary>
        public void Connect(string serverName, int serverPort)
        {
            Disconnect();
            Log(LogLevel.Info, "Connecting to " + serverName + ":" + serverPort + ".");
            try
            {
                using (var tcp = new TcpClient())
                {
                    var pending = tcp.BeginConnect(serverName, serverPort, null, null);
                    if (!pending.AsyncWaitHandle.WaitOne(Timeout))
                        throw new TimeoutException("Timeout exceeded.");
                    tcp.EndConnect(pending);
                    tcp.ReceiveTimeout = Timeout;
                    Session = new SshSession(ReadIdentification(tcp.GetStream()));
                }
            }
            catch (Exception ex) when (!(ex is SshException))
            {
                throw new SshException(ex.Message, ex);
            }
            ServerName = serverName;
            _serverPort = serverPort;
            Log(LogLevel.Info, "Server: " + Session.ServerIdentification);
        }

        public void Login(string userName, string password)
        {
            var keyboard = new KeyboardInteractiveAuthenticationMethod(userName);
            keyboard.AuthenticationPrompt += (sender, e) =>
            {
                foreach (var prompt in e.Prompts)
                    prompt.Response = password;
            };
            Login(userName, new PasswordAuthenticationMethod(userName, password ?? string.Empty), keyboard);
        }

        public void Login(string userName, SshPrivateKey privateKey)
        {
            Login(userName, new PrivateKeyAuthenticationMethod(userName, privateKey.KeyFile));
        }

        /// <summary>Runs one command and returns what it wrote to standard output.</summary>
        public string RunCommand(string command)
        {
            if (_client == null || !_client.IsConnected)
                throw new SshException("Not logged in.", null);
            Log(LogLevel.Debug, "Command: " + command);
            try
            {
                using (var cmd = _client.CreateCommand(command))
                {
                    cmd.CommandTimeout = TimeSpan.FromMilliseconds(Timeout);
                    return cmd.Execute() ?? string.Empty;
                }
            }
            catch (Exception ex) when (!(ex is SshException))
            {
                throw new SshException(ex.Message, ex);
            }
        }

        public void Disconnect()
        {
            var client = _client;
            _client = null;
            Session = null;
            UserName = null;
            if (client == null)
                return;
            try
            {
                if (client.IsConnected)
                    client.Disconnect();
            }
            catch (Exception)
            {
                // The connection is dropped either way.
            }
            finally
            {
                client.Dispose();
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        private void Login(string userName, params AuthenticationMethod[] methods)
        {
            if (Session == null)
                throw new SshException("Not connected to the server.", null);
            var info = new ConnectionInfo(ServerName, _serverPort, userName, methods) { Timeout = TimeSpan.FromMilliseconds(Timeout) };
            var client = new SshClient(info);
            try
            {
                client.Connect();
            }
            catch (Exception ex)
            {
                client.Dispose();
                Log(LogLevel.Error, "Login failed: " + ex.Message);
                throw new SshException(ex.Message, ex);
            }
            _client?.Dispose();
            _client = client;
            UserName = userName;
            Log(LogLevel.Info, "Logged in as " + userName + ".");
        }

        private static string ReadIdentification(Stream stream)
        {
            // RFC 4253 4.2: the server may send other lines before the one that starts with "SSH-".
            for (var lines = 0; lines < 50; lines++)
            {
                var line = new StringBuilder();
                int b;
                while ((b = stream.ReadByte()) >= 0 && b != '\n')
                {
                    if (b != '\r')
                        line.Append((char)b);
                    if (line.Length > 255)
                        break;
                }
                if (line.ToString().StartsWith("SSH-", StringComparison.Ordinal))
                    return line.ToString();
                if (b < 0)
                    break;
            }
            throw new SshException("The server sent no SSH identification.", null);
        }

        private void Log(LogLevel level, string message)
        {
            LogWriter?.Write(level, GetType(), GetHashCode(), "SSH", message);
        }
    }
}
