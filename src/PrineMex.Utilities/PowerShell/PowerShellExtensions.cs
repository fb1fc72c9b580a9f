using System;
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace PrineMex.Utilities.PowerShell
{
    /// <summary>
    /// Runs a pipeline with a time limit.
    /// </summary>
    public static class PowerShellExtensions
    {
        /// <summary>
        /// Runs the pipeline in the background and waits at most timeoutInSeconds for it; past that
        /// the pipeline is stopped and a TimeoutException naming the action is thrown.
        /// </summary>
        public static Collection<PSObject> InvokeAsync(this IPowerShell powerShell, int timeoutInSeconds, string action)
        {
            var asyncResult = powerShell.BeginInvoke();
            if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeoutInSeconds)))
            {
                powerShell.Stop();
                throw new TimeoutException($"{action}: no answer within {timeoutInSeconds} seconds.");
            }

            return new Collection<PSObject>(powerShell.EndInvoke(asyncResult));
        }
    }
}
