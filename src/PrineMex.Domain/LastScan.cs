using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by LastScanMap.
    /// </summary>
    public class LastScan
    {
        public int AssetID { get; set; }

        public int CFGcode { get; set; }

        public DateTime Lasttime { get; set; }

        public decimal Scantime { get; set; }
    }
}
