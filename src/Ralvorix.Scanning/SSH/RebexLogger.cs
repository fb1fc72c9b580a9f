using System;
using PrineMex.Utilities.Logging;
using RebexLevel = Rebex.LogLevel;

namespace Ralvorix.Scanning.SSH
{
    /// <summary>
    /// Writes the SSH client's log lines to a section of the service log, with the asset they are
    /// about.
    /// </summary>
    public class RebexLogger : Rebex.ILogWriter
    {
        private readonly IAsset _asset;
        private readonly LogSection _section;

        public RebexLogger(IAsset asset, LogSection section)
        {
            _asset = asset;
            _section = section;
        }

        public RebexLevel Level { get; set; } = RebexLevel.Debug;

        public void Write(RebexLevel level, Type objectType, int objectId, string area, string message)
        {
            if (level >= Level)
            {
                Logging.LogSection(_section, ToLogLevel(level), _asset, area + ": " + message);
            }
        }

        public void Write(RebexLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
        {
            Write(level, objectType, objectId, area, message + " (" + length + " bytes)");
        }

        private static LogLevel ToLogLevel(RebexLevel level)
        {
            switch (level)
            {
                case RebexLevel.Error:
                    return LogLevel.Error;
                case RebexLevel.Info:
                    return LogLevel.Info;
                default:
                    return LogLevel.Debug;
            }
        }
    }
}
