using Rebex.Net;

namespace Ralvorix.Scanning.SSH
{
    /// <summary>
    /// Creates the SSH clients of the scans, all with the same settings.
    /// </summary>
    public class SshHelper
    {
        /// <summary>Seconds an SSH connection or command may take.</summary>
        public int TimeoutSeconds { get; set; } = 60;

        public Ssh CreateNewSsh()
        {
            return new Ssh { Timeout = TimeoutSeconds * 1000 };
        }
    }
}
