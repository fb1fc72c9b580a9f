using System;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One scan file received from an agent or a push scan, waiting to be processed.
    /// </summary>
    public class LSScanInfo
    {
        public string AssetUnique { get; set; }

        public Guid AssetId { get; set; }

        public string DecompressedData { get; set; }

        public bool FromLsAgent { get; set; }

        public DateTime ScanDate { get; set; }

        /// <summary>
        /// The computer's key as the Windows scan file names it (its ComputerUnique element's
        /// value attribute), entities decoded; null when the file has none.
        /// </summary>
        public string GetComputerUniqueFromXML()
        {
            var match = System.Text.RegularExpressions.Regex.Match(DecompressedData ?? string.Empty,
                "<ComputerUnique\\s+value=\"([^\"]*)\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return match.Success ? System.Net.WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }
    }
}
