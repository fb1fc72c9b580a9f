/*
 * Loads a set of order numbers once, in the constructor, from an object that CommonDIT returns by
 * resource name. IsMatch then reports whether a given order string is one of those numbers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using PrineMex.Utilities;
using PrineMex.Utilities.Filters;

namespace PrineMex.BL.Licenses
{
    /// <summary>
    /// Decides if an order number is legacy and haz to be rejected
    /// </summary>
    public class LicenseBlackListChecker : IFilter<string>
    {
        private readonly HashSet<int> _blacklistedOrderNumbers = new HashSet<int>();

        public LicenseBlackListChecker()
        {
            object obj = CommonDIT.GetInstance().GetObject(@"PrineMex.Data.Blacklist80.txt");

            // If the lookup returns null, the set stays empty and IsMatch returns false for every
            // order.
            if (obj == null)
            {
                return;
            }

            using (var blacklistStream = new StringReader(obj.ToString()))
            {
                string line;
                // The text is read as one number per line. Lines that don't parse as an int are
                // skipped, and duplicates collapse in the HashSet.
                while ((line = blacklistStream.ReadLine()) != null)
                {
                    if (int.TryParse(line, out int result))
                    {
                        _blacklistedOrderNumbers.Add(result);
                    }
                }
            }
        }

        public bool IsMatch(string order)
        {
            // Null, empty or non-numeric orders never match. For example, "12a" fails TryParse, so
            // the result is false before the set is checked.
            return !string.IsNullOrEmpty(order) && int.TryParse(order, out int result) && _blacklistedOrderNumbers.Contains(result);
        }
    }
}
