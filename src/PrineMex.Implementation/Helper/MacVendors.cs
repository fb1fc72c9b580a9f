/*
 * Builds, once per process in the static constructor, a map from the first six characters of a MAC
 * address to a vendor name, parsed from the embedded "MacVendors" text resource. TryGetValue only
 * reads that map afterwards. A failure while loading is logged, and the map keeps whatever was
 * added before the failure.
 */
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Helper
{
    using PrineMex = global::PrineMex;
    /// <summary>
    /// http://standards-oui.ieee.org/oui.txt
    /// </summary>
    public static class MacVendors
    {
        private static readonly Dictionary<string, string> _MacVendor;
        static MacVendors()
        {
            _MacVendor = new Dictionary<string, string>();
            try {
                string txtMacVendorData;
                var dataObject = OrderKeys.GetResourceManager().GetObject("MacVendors");
                if (dataObject != null) {
                    txtMacVendorData = dataObject.ToString();
                    // Drops a fixed 323-character lead-in before splitting into lines. A resource
                    // shorter than that throws, which is caught below and leaves the map empty.
                    txtMacVendorData = txtMacVendorData.Substring(323, txtMacVendorData.Length - 323);

                    foreach (string line in txtMacVendorData.Split('\n')) {
                        // Keeps lines that are not blank, do not start with four tabs, and whose
                        // third character is not '-'. The key is the first six characters and the
                        // name is the trimmed text after the last tab. A non-blank line under
                        // three characters throws and ends loading through the catch.
                        if (!string.IsNullOrWhiteSpace(line) &&
                            ! line.StartsWith("\t\t\t\t") &&
                            line.Substring(2, 1) != "-") {
                            // On a repeated key, the new name wins only if it is at least as long
                            // as the old one. For example, "Acme" is replaced by "Acme Corp" but
                            // not the reverse, and a blank old name is never replaced.
                            if (_MacVendor.ContainsKey(line.Substring(0, 6))) {
                                string oldCompanyName = string.Empty;
                                _MacVendor.TryGetValue(line.Substring(0, 6), out oldCompanyName);
                                if (!string.IsNullOrWhiteSpace(oldCompanyName) &&
                                    oldCompanyName.Length <= line.Split('\t').Last().Trim().Length) {
                                    _MacVendor.Remove(line.Substring(0, 6));
                                    _MacVendor.Add(line.Substring(0, 6), line.Split('\t').Last().Trim());
                                }
                            }
                            else {
                                _MacVendor.Add(line.Substring(0, 6), line.Split('\t').Last().Trim());
                            }
                        }
                    }
                }
                PrineMex.Utilities.Logging.Logging.Info(string.Format("{0} vendor mac's loaded", _MacVendor.Count));
            }
            catch (Exception ex) {
                PrineMex.Utilities.Logging.Logging.Info(ex, "Error during load mac vendors");
            }

        }

        /// <summary>
        /// First 6 hex digits of mac
        /// </summary>
        public static bool TryGetValue(string mac, out string vendor)
        {
            // The lookup is exact and case-sensitive, so the caller must pass the six-character
            // prefix in the same case and format as the resource.
            return _MacVendor.TryGetValue(mac, out vendor);
        }
    }
}
