using Rebex.Net;

namespace Ralvorix.Scanning.DataSource
{
    /// <summary>
    /// Runs the scan's commands on a host over a logged-in SSH session; with a sudo password,
    /// commands asked to run with sudo get it on standard input.
    /// </summary>
    public class SshDataSource : PrineMex.Utilities.DataSource.DataSource
    {
        private readonly string _sudo;
        private readonly Ssh _ssh;

        public SshDataSource(string sudo, string userName, string serverName, Ssh ssh)
        {
            _sudo = sudo;
            UserName = userName;
            ServerName = serverName;
            _ssh = ssh;
        }

        public string UserName { get; }

        public override string RunCommand(string command, bool useSudo)
        {
            if (useSudo && !string.IsNullOrEmpty(_sudo))
            {
                command = "echo '" + _sudo.Replace("'", "'\\''") + "' | sudo -S -p '' " + command;
            }

            return _ssh.RunCommand(command);
        }
    }
}
