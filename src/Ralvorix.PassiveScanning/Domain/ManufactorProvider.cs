/*
 * Builds two lookup tables once, in the constructor, from text resources. One maps six-character
 * MAC prefixes to manufacturer names and the other maps integer enterprise numbers to vendor
 * names. The public methods only read these dictionaries, so their content is fixed for the life
 * of the instance. Both builders catch every exception, so a malformed resource leaves a table
 * empty or holding only the entries parsed before the failure.
 */
using System.Collections.Generic;
using System.Linq;

using Ralvorix.PassiveScanning.Tools;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class to obtain information on manufacturers
    /// </summary>
    public class ManufactorProvider : IManufactorProvider
    {
        private readonly Dictionary<string, string> _macManufacturer;

        private readonly Dictionary<int, string> _enterpriseNumberVendor;

        public ManufactorProvider()
        {
            _macManufacturer = ConstructionMacManufacturerDictionary();
            _enterpriseNumberVendor = ConstructEnterpriseNumberVendorDictionary();
        }

        /// <summary>
        /// Returns null, not an empty table, when the resource is absent. Lines at indices 0 to 14
        /// are skipped, and the line at index 15 must parse as an integer or parsing stops with an
        /// empty table.
        /// </summary>
        private static Dictionary<int, string> ConstructEnterpriseNumberVendorDictionary()
        {
            Dictionary<int, string> vendors = new Dictionary<int, string>();
            try
            {
                object ro = Resources2.GetResourceManager().GetObject(StringDecryptor.Decrypt(-264973075));
                if (ro != null)
                {
                    int lineNumber = 0;
                    int vendorCode = 0;
                    string[] lines = ro.ToString().Split(new char[]
                    {
                        '\n'
                    });
                    foreach (string l in lines)
                    {
                        if (lineNumber < 15)
                        {
                            lineNumber++;
                            continue;
                        }

                        if (lineNumber == 15 && !int.TryParse(l, out _))
                        {
                            return vendors;
                        }

                        if (!string.IsNullOrWhiteSpace(l))
                        {
                            // A line that parses as an integer and does not start with a space
                            // opens a new entry with an empty name. A repeated code is ignored and
                            // does not change the current code.
                            if (l.Length > 0 && l[0] != ' ' && int.TryParse(l, out int testVendorCode))
                            {
                                if (!vendors.ContainsKey(testVendorCode))
                                {
                                    vendors.Add(testVendorCode, string.Empty);
                                    vendorCode = testVendorCode;
                                }
                            }
                            else if (l.Length <= 4 || !l.StartsWith(StringDecryptor.Decrypt(-264973067)))
                            {
                                if (l.Length > 2 && l.StartsWith(StringDecryptor.Decrypt(-264973106)))
                                {
                                    // Each name line is assigned to the most recent code, so a
                                    // later name line for the same code overwrites an earlier one.
                                    // A code with no name line stays mapped to an empty string.
                                    vendors[vendorCode] = l.Trim();
                                }
                            }
                        }

                        lineNumber++;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch { }

            return vendors;
        }

        private static Dictionary<string, string> ConstructionMacManufacturerDictionary()
        {
            Dictionary<string, string> manufacturers = new Dictionary<string, string>();
            try
            {
                object ro = Resources2.GetResourceManager().GetObject(StringDecryptor.Decrypt(-264973095));
                if (ro != null)
                {
                    string resourceText = ro.ToString();
                    // Text before offset 323 is never parsed, and a shorter resource makes
                    // Substring throw, which leaves the table empty.
                    resourceText = resourceText.Substring(323, resourceText.Length - 323);
                    string[] metaSearchLines = resourceText.Split('\n');

                    foreach (string t in metaSearchLines)
                    {
                        if (!string.IsNullOrWhiteSpace(t) && !t.StartsWith(StringDecryptor.Decrypt(-264973144))
                                                          && t.Substring(2, 1) != StringDecryptor.Decrypt(-264973147))
                        {
                            // The first six characters form the key, so a non-blank line shorter
                            // than six characters throws and ends parsing for all remaining lines.
                            if (manufacturers.ContainsKey(t.Substring(0, 6)))
                            {
                                string storedName = string.Empty;
                                // For a duplicate prefix, the name is replaced only when the
                                // stored one is non-blank and not longer than the new one. For a
                                // stored "Ab" and a new "Abc", 2 <= 3, so "Abc" wins; equal
                                // lengths let the later line win.
                                if (manufacturers.TryGetValue(t.Substring(0, 6), out storedName)
                                    && !string.IsNullOrWhiteSpace(storedName)
                                    && storedName.Length <= t.Split('\t').Last().Trim().Length)
                                {
                                    manufacturers.Remove(t.Substring(0, 6));
                                    manufacturers.Add(t.Substring(0, 6), t.Split('\t').Last().Trim());
                                }
                            }
                            else
                            {
                                manufacturers.Add(t.Substring(0, 6), t.Split('\t').Last().Trim());
                            }
                        }
                    }
                }
            }
            catch { }

            return manufacturers;
        }

        /// <summary>
        /// Tries to obtain manufacturer from a MAC address.
        /// </summary>
        /// <param name="mac">The MAC address to obtain the manufacturer for.</param>
        /// <returns>The manufacturer or an empty string if not found</returns>
        public string GetManufacturerFromMacAddress(string mac)
        {
            string manufacturer = string.Empty;
            if (!string.IsNullOrEmpty(mac))
            {
                try
                {
                    // Only the first six characters left after removing the separator text are
                    // looked up, and keys compare ordinally, so letter case must match the
                    // resource.
                    mac = MyStrings.Left(mac.Replace(StringDecryptor.Decrypt(-264973123), string.Empty), 6);
                    _macManufacturer.TryGetValue(mac, out manufacturer);
                }
                catch { }
            }

            // TryGetValue sets manufacturer to null on a miss, so the coalesce turns a miss into
            // an empty string.
            return manufacturer ?? string.Empty;
        }

        public bool TryGetEnterpriseNumberVendor(int vendorCode, out string vendor)
        {
            return _enterpriseNumberVendor.TryGetValue(vendorCode, out vendor);
        }
    }
}
