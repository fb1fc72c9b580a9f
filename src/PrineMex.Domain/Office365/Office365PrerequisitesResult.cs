using System.Collections.Generic;

namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Outcome of the check that the scan server can run the Office 365 PowerShell modules.
    /// </summary>
    public class Office365PrerequisitesResult
    {
        public bool Success { get; set; }

        public List<string> Errors { get; set; } = new List<string>();
    }
}
