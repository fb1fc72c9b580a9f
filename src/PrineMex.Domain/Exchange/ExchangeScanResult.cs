using System.Collections.Generic;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// The Exchange server found on an asset, and the errors met while scanning it.
    /// </summary>
    public class ExchangeScanResult
    {
        public string AssetUnique { get; set; }

        public ExchangeServer Server { get; set; }

        public List<string> ScanningTargetErrors { get; set; } = new List<string>();

        /// <summary>
        /// How long the scan took, in whole seconds.
        /// </summary>
        public int ScanTime { get; set; }
    }
}
