using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace PrineMex.Utilities.PowerShell
{
    /// <summary>
    /// A local PowerShell pipeline with its own runspace: the commands to run, the output and error
    /// streams, and the runspace whose variables the scripts read.
    /// </summary>
    public interface IPowerShell : IDisposable
    {
        PSCommand Commands { get; }

        PSDataStreams Streams { get; }

        Runspace Runspace { get; }

        IPowerShell AddScript(string script);

        Collection<PSObject> Invoke();

        IAsyncResult BeginInvoke();

        PSDataCollection<PSObject> EndInvoke(IAsyncResult asyncResult);

        void Stop();
    }
}
