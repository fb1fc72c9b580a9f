using System.Collections.Generic;

namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// The SCCM server read from a scanning target, and the errors met while scanning it.
    /// </summary>
    public class SccmScanResult
    {
        public SccmServer SccmServer { get; set; }

        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
