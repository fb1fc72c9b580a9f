using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace PrineMex.Utilities.PowerShell
{
    /// <summary>
    /// <see cref="IPowerShell"/> over System.Management.Automation.PowerShell, in a runspace of its
    /// own that is opened on creation and closed on dispose.
    /// </summary>
    public sealed class PowerShell : IPowerShell
    {
        private readonly System.Management.Automation.PowerShell _powerShell;

        private PowerShell(System.Management.Automation.PowerShell powerShell)
        {
            _powerShell = powerShell;
        }

        public static IPowerShell Create()
        {
            var runspace = RunspaceFactory.CreateRunspace();
            runspace.Open();
            var powerShell = System.Management.Automation.PowerShell.Create();
            powerShell.Runspace = runspace;
            return new PowerShell(powerShell);
        }

        public PSCommand Commands => _powerShell.Commands;

        public PSDataStreams Streams => _powerShell.Streams;

        public Runspace Runspace => _powerShell.Runspace;

        public IPowerShell AddScript(string script)
        {
            _powerShell.AddScript(script);
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            return _powerShell.Invoke();
        }

        public IAsyncResult BeginInvoke()
        {
            return _powerShell.BeginInvoke();
        }

        public PSDataCollection<PSObject> EndInvoke(IAsyncResult asyncResult)
        {
            return _powerShell.EndInvoke(asyncResult);
        }

        public void Stop()
        {
            _powerShell.Stop();
        }

        public void Dispose()
        {
            var runspace = _powerShell.Runspace;
            _powerShell.Dispose();
            runspace?.Dispose();
        }
    }
}
