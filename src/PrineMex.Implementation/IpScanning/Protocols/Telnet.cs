using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace PrineMex.IpScanning.Protocols
{
    /// <summary>
    /// Reads the greeting a device's telnet service shows.
    /// </summary>
    public static class Telnet
    {
        private const byte Iac = 255;

        /// <summary>
        /// The text the service sends within two seconds of connecting, without the telnet option
        /// negotiation (IAC sequences) and trimmed; empty when the port is closed or nothing comes.
        /// </summary>
        public static string GetTelnetBanner(string ipAddress, int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    if (!client.ConnectAsync(ipAddress, port).Wait(TimeSpan.FromSeconds(2)))
                    {
                        return string.Empty;
                    }

                    var stream = client.GetStream();
                    stream.ReadTimeout = 2000;
                    var text = new List<byte>();
                    var buffer = new byte[1024];
                    DateTime until = DateTime.UtcNow.AddSeconds(2);
                    while (DateTime.UtcNow < until && text.Count < 4096)
                    {
                        int read;
                        try
                        {
                            read = stream.Read(buffer, 0, buffer.Length);
                        }
                        catch (System.IO.IOException)
                        {
                            break;
                        }

                        if (read <= 0)
                        {
                            break;
                        }

                        for (int i = 0; i < read; i++)
                        {
                            if (buffer[i] == Iac && i + 1 < read)
                            {
                                // A command with an option byte (WILL/WONT/DO/DONT) takes three bytes.
                                i += buffer[i + 1] >= 251 && buffer[i + 1] <= 254 ? 2 : 1;
                                continue;
                            }

                            text.Add(buffer[i]);
                        }

                        if (!stream.DataAvailable)
                        {
                            break;
                        }
                    }

                    return Encoding.ASCII.GetString(text.ToArray()).Trim('\0', ' ', '\r', '\n');
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
