using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using log4net;

namespace Ralvorix.PowerShell
{
    /// <summary>
    /// Runs PowerShell scripts on a remote host, trying the given credentials in turn.
    /// </summary>
    public class PsRunner
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PsRunner));

        /// <summary>
        /// The WinRM endpoint of the host (HTTP, port 5985, path /wsman).
        /// </summary>
        public static Uri GetRemoteShellUri(string fqdn)
        {
            return new UriBuilder(Uri.UriSchemeHttp, fqdn, 5985, "wsman").Uri;
        }

        /// <summary>
        /// Logs which endpoint will be opened and with which user names, before any connection is
        /// made.
        /// </summary>
        public void LogRemoteShellDetails(string fqdn, IList<SecureCredentials> credentials)
        {
            var users = credentials == null ? string.Empty : string.Join(", ", credentials.Select(c => c?.PlainUserName));
            Logger.Info($"Remote shell: host '{fqdn}', endpoint '{GetRemoteShellUri(fqdn)}', credentials: {users}.");
        }

        /// <summary>
        /// Opens a remote session with each credential in turn and runs the script in the first
        /// session that opens. The script's output comes back with Success when it wrote no error,
        /// else with ScriptFailed and the errors; ConnectionFailed with the last connection error
        /// when no credential opened a session.
        /// </summary>
        public PsScriptResult ConnectAndExecute(string fqdn, IList<SecureCredentials> credentials, string script)
        {
            var result = new PsScriptResult
            {
                Status = PsTaskStatus.ConnectionFailed,
                ErrorMessage = "No credentials given."
            };

            if (credentials == null)
            {
                return result;
            }

            foreach (var credential in credentials)
            {
                if (credential?.UserName == null || credential.Password == null)
                {
                    continue;
                }

                var connectionInfo = new WSManConnectionInfo(GetRemoteShellUri(fqdn), "http://schemas.microsoft.com/powershell/Microsoft.PowerShell",
                    new PSCredential(credential.PlainUserName, credential.Password));

                Runspace runspace;
                try
                {
                    runspace = RunspaceFactory.CreateRunspace(connectionInfo);
                    runspace.Open();
                }
                catch (Exception ex)
                {
                    Logger.Warn($"Remote shell: could not connect to '{fqdn}' as '{credential.PlainUserName}'.", ex);
                    result.ErrorMessage = ex.Message;
                    continue;
                }

                using (runspace)
                using (var powerShell = System.Management.Automation.PowerShell.Create())
                {
                    powerShell.Runspace = runspace;
                    powerShell.AddScript(script);
                    try
                    {
                        var output = powerShell.Invoke();
                        result.Items = output.Where(o => o != null).ToList();
                        if (powerShell.Streams.Error.Count > 0)
                        {
                            result.Status = PsTaskStatus.ScriptFailed;
                            result.ErrorMessage = string.Join(Environment.NewLine, powerShell.Streams.Error.Select(e => e.ToString()));
                        }
                        else
                        {
                            result.Status = PsTaskStatus.Success;
                            result.ErrorMessage = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Status = PsTaskStatus.ScriptFailed;
                        result.ErrorMessage = ex.Message;
                    }
                }

                return result;
            }

            return result;
        }
    }
}
