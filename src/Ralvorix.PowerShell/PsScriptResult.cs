using System.Collections.Generic;
using System.Management.Automation;

namespace Ralvorix.PowerShell
{
    /// <summary>
    /// The outcome of one remote script run: its status, the objects it wrote and, when it failed,
    /// the error text.
    /// </summary>
    public class PsScriptResult
    {
        public PsTaskStatus Status { get; set; }

        public List<PSObject> Items { get; set; } = new List<PSObject>();

        public string ErrorMessage { get; set; }
    }
}
