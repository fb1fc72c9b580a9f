// Part of the Rebex stand-in (Rebex components, paid): hands MailKit's protocol log to a Rebex ILogWriter.
using System;
using System.Text;
using MailKit;

namespace Rebex.Net
{
    internal sealed class ProtocolLogWriter : IProtocolLogger
    {
        private readonly ILogWriter _writer;
        private readonly Type _owner;
        private readonly int _id;

        public ProtocolLogWriter(ILogWriter writer, object owner)
        {
            _writer = writer;
            _owner = owner.GetType();
            _id = owner.GetHashCode();
        }

        public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

        public void LogConnect(Uri uri)
        {
            _writer.Write(LogLevel.Info, _owner, _id, "Info", "Connecting to " + uri);
        }

        public void LogClient(byte[] buffer, int offset, int count)
        {
            _writer.Write(LogLevel.Debug, _owner, _id, "Command", Encoding.UTF8.GetString(buffer, offset, count).TrimEnd());
        }

        public void LogServer(byte[] buffer, int offset, int count)
        {
            _writer.Write(LogLevel.Debug, _owner, _id, "Response", Encoding.UTF8.GetString(buffer, offset, count).TrimEnd());
        }

        public void Dispose()
        {
        }
    }
}
