using System.Collections.Generic;

namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Organizations read from Office 365, the scan errors to save, and the errors to show on the
    /// scanning target.
    /// </summary>
    public class Office365ScanResult
    {
        public List<Office365Organization> Organizations { get; set; } = new List<Office365Organization>();

        public List<Error> Errors { get; set; } = new List<Error>();

        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
