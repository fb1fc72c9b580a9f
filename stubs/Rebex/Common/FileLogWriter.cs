// Stands in for Rebex.FileLogWriter (Rebex components, paid): appends a client's log lines to a file.
using System;
using System.Globalization;
using System.IO;

namespace Rebex
{
    public class FileLogWriter : ILogWriter
    {
        private readonly object _sync = new object();

        public FileLogWriter(string path, LogLevel level)
        {
            Path = path;
            Level = level;
        }

        public string Path { get; }

        public LogLevel Level { get; set; }

        public void Write(LogLevel level, Type objectType, int objectId, string area, string message)
        {
            if (level < Level || Level == LogLevel.Off)
                return;
            var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}({3}) {4}: {5}{6}",
                DateTime.Now, level, objectType?.Name, objectId, area, message, Environment.NewLine);
            lock (_sync)
                File.AppendAllText(Path, line);
        }

        public void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
        {
            Write(level, objectType, objectId, area, message + " " + BitConverter.ToString(buffer ?? new byte[0], offset, buffer == null ? 0 : length));
        }
    }
}
