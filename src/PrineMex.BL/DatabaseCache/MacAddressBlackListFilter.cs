using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Filter that filters out a mac address if it's on blacklist
    /// </summary>
    public class MacAddressBlackListFilter : IFilter<string>
    {
        private readonly ILogger _logger;
        private readonly ITsysMacBlacklistCache _macBlacklist;

        /// <summary>
        /// Constructor to setup the dependencies
        /// </summary>
        /// <param name="logger">The logger to use</param>
        /// <param name="macBlacklist">The mac blacklist to use as cache for blacklist mac addresses</param>
        public MacAddressBlackListFilter(ILogger logger, ITsysMacBlacklistCache macBlacklist)
        {
            _logger = logger;
            _macBlacklist = macBlacklist;
        }

        /// <summary>
        /// Method that checks if any of the mac addresses in the given list match with a blacklisted mac address.
        /// </summary>
        /// <param name="macAddresses">The list of mac addresses to check</param>
        /// <returns>True if any one of them is blacklisted, otherwise false</returns>
        /// <remarks>Use this method for checking if an device should be ignored when presented with its known mac addresses</remarks>
        public bool IsMatch(List<string> macAddresses)
        {
            var match = false;

            // An empty list never matches, so the result is false; a null list throws here.
            foreach (var mac in macAddresses)
            {
                // The scan stops at the first blacklisted address, so later entries are never
                // checked or logged.
                if (IsMatch(mac))
                {
                    match = true;
                    break;
                }
            }

            return match;
        }
        
        /// <summary>
        /// Method that checks if the given string is on the blacklist. 
        /// This contains the implementation for all the builtin special mac addresses that we blacklist
        /// </summary>
        /// <param name="mac">The string to check</param>
        /// <returns>True if it's on the blacklist, otherwise false</returns>
        public bool IsMatch(string mac)
        {
            var match = false;
            var reason = string.Empty;

            // Null, empty or whitespace input counts as blacklisted, so Filter drops it instead of
            // passing it on.
            if (string.IsNullOrWhiteSpace(mac))
            {
                match = true;
            }
            else
            {
                // Upper-casing first lets the fixed prefix and exact checks below work regardless
                // of input case.
                mac = mac.ToUpperInvariant();
                if (mac.StartsWith("828") || mac.StartsWith("92F") || mac.StartsWith("D28"))
                {
                    match = true;
                }
                else if (mac == "2EA8976" || mac == "002EA8976" || mac == "025EC8976")
                {
                    match = true;
                }
                else if (mac.StartsWith("B641B1F"))
                {
                    // Characters 9 and 10 are read as a hex byte, so a value under 11 characters
                    // throws here, and non-hex characters throw a FormatException.
                    var macVaryingByte = Convert.ToUInt32("0x" + mac.Substring(9, 2), 16);

                    // For example, characters "8F" give 143 and match, while "90" gives 144 and
                    // falls through to the exact-value checks.
                    if (macVaryingByte < 0x90) // 144
                    {
                        match = true;
                    }
                    else if (mac == "B6512BF0" || mac == "B6513BF0" || mac == "B6514A50" || mac == "B6515A50")
                    {
                        match = true;
                    }
                }
                else if (mac.StartsWith("B0260E"))
                {
                    match = true;
                }
                else if (mac.EndsWith("001249") || mac.EndsWith("025664") || mac.EndsWith("8B1331"))
                {
                    match = true;
                }
                else if (mac.StartsWith("D065CA"))
                {
                    match = true;
                }
                else if ("4280EF3C567890ABCDEF123456789".Contains(mac))
                {
                    match = true;
                }
                else if (mac.StartsWith("F4"))
                {
                    match = true;
                }
                else
                {
                    // The stored regex rows are consulted only when none of the built-in rules
                    // above matched.
                    foreach (var row in _macBlacklist.GetData())
                    {
                        // Each row pattern is matched case-insensitively against the upper-cased
                        // value; an invalid pattern throws here and aborts the check.
                        if (Regex.IsMatch(mac, row.Regex, RegexOptions.IgnoreCase))
                        {
                            reason = $"Does match <tsysmacblacklist>{row} based on Regex";
                            match = true;
                            break;
                        }
                    }
                }
            }

            // Log the match reason in debug to prevent spamming the log info
            if (match)
            {
                // Only the regex branch sets a reason, so built-in matches log the address alone.
                _logger.Log(LogLevel.Debug, "Matched with blacklist: " + mac + (string.IsNullOrWhiteSpace(reason) ? string.Empty : reason));
            }
            
            return match;
        }
        
        /// <summary>
        /// Method that filters out the string if it's on the blacklist
        /// </summary>
        /// <param name="macAddress">macAddress to filter</param>
        /// <returns>null if the item should be filtered out, otherwise the given item</returns>
        public string Filter(string macAddress)
        {
            // Returning null is the signal that this address should be dropped.
            return IsMatch(macAddress) == true ? null : macAddress;
        }
    }
}
