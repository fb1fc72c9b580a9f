/*
 * Runs the ServerQuery WMI query against a management scope and yields each result's non-blank CN
 * value as a site code.
 */
using PrineMex.ISA;
using PrineMex.Domain;
using System.Collections.Generic;
using System.Management;

namespace PrineMex.SA
{
    public partial class SccmServiceAgent : ISccmServiceAgent
    {
        static IEnumerable<string> EnumerateSiteCodes(ManagementScope scope)
        {
            // As an iterator, the query runs only once enumeration starts, and the searcher is
            // disposed when enumeration ends or is abandoned.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, ServerQuery))
            {
                ManagementObjectCollection results = searcher.Get();
                foreach (ManagementBaseObject result in results)
                {
                    var SasName = ReadProperty<string>(result, "CN");

                    // Null, empty or whitespace-only values are skipped.
                    if (!string.IsNullOrWhiteSpace(SasName))
                        yield return SasName;

                }
            }
        }
    }
}
