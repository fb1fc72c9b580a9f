/*
 * Builds, once per process in the static constructor, a map from enterprise numbers to
 * organisation names, parsed from the embedded "VendorOid" text resource. TryGetValue only reads
 * that map afterwards. A failure while loading is logged, and the map keeps whatever was added
 * before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.Logging;

namespace PrineMex.Helper
{
    /// <summary>
    /// From http://www.iana.org/assignments/enterprise-numbers
    /// </summary>
    public static class VenderOids
    {
        private static readonly Dictionary<int, string> _VendorOid;
        static VenderOids()
        {
            _VendorOid = new Dictionary<int, string>();
            try {
                string txtVendorData;
                var dataObject = OrderKeys.GetResourceManager().GetObject("VendorOid");
                if (dataObject != null) {
                    txtVendorData = dataObject.ToString();

                    bool isFirst = true;
                    int lastPriId = 0;

                    // Skips the first 15 lines. An unindented integer line adds that number with
                    // an empty name, and each following line indented by exactly two spaces sets
                    // the name of the last added number. Later such lines overwrite earlier ones.
                    foreach (string line in txtVendorData.Split('\n').Skip(15)) {
                        // Only checks and logs whether the first parsed line is a number; parsing
                        // continues either way.
                        if (isFirst) {
                            if (!int.TryParse(line, out var _)) {
                                Logging.DBG("First vendor oid was not a decimal");
                            }
                            isFirst = false;
                        }
                        if (!string.IsNullOrWhiteSpace(line)) {
                            if (line.Length > 0 &&
                                line[0] != ' ' && int.TryParse(line, out var priId)) {
                                // A repeated number is not re-added and does not move lastPriId,
                                // so the indented lines after it rename the previously added
                                // number. Names seen before any number go to key 0.
                                if (!_VendorOid.ContainsKey(priId)) {
                                    _VendorOid.Add(priId, string.Empty);
                                    lastPriId = priId;
                                }
                            }
                            else if (line.Length > 3 &&
                                line[0] == ' ' && line[1] == ' ' && line[2] != ' ') {
                                    // This exact line is stored as "IBM".
                                    if (line.Trim() == "IBM (https://w3.ibm.com/standards)") {
                                        _VendorOid[lastPriId] = "IBM";
                                    }
                                    else {
                                        _VendorOid[lastPriId] = line.Trim();
                                    }
                                }
                        }
                    }
                }
                Logging.Info($"{_VendorOid.Count} vendor oid's loaded");
            }
            catch (Exception ex) {
                Logging.Info(ex, "Error during load vendor oids");
            }

        }

        /// <summary>
        /// Returns false for an unknown number; a known number can yield an empty name when no
        /// indented line followed it.
        /// </summary>
        public static bool TryGetValue(int vendorCode, out string vendor)
        {
            return _VendorOid.TryGetValue(vendorCode, out vendor);
        }
    }
}
