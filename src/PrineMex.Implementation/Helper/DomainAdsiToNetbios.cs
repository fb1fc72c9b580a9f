/*
 * Keeps a process-wide, case-insensitive map from ADSI domain paths to NetBIOS names.
 * SetDomainAdsiToNetbios clears and refills it under the same lock that GetDomainNetBios reads
 * under, so a reader sees either the old contents or the new ones, never a partly filled map.
 */
using PrineMex.BL;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;

namespace PrineMex.Helper
{
    public static class DomainAdsiToNetbios
    {
        private static readonly Dictionary<string, string> _DomainAdsiToNetbios = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly object SyncRoot = new object();

        public static string GetDomainNetBios(string adsiPath)
        {
            if (! string.IsNullOrWhiteSpace(adsiPath)) {
                lock (SyncRoot) {
                    // An unknown path returns null, the same as a null or blank one.
                    return! _DomainAdsiToNetbios.ContainsKey(adsiPath) ? null : _DomainAdsiToNetbios[adsiPath];
                }
            }

            return null;
        }
        

        public static void SetDomainAdsiToNetbios(Dictionary<string, string> domainAdsiToNetbios)
        {
            lock (SyncRoot) {
                _DomainAdsiToNetbios.Clear();
                _DomainAdsiToNetbios.AddRange(domainAdsiToNetbios, true);
            }
        }

    }
}
