/*
 * Tracks scan progress per target. A scan is started with a priority, type and IP, then updated or
 * deleted. ProcessScanQueue reports through its out parameter whether it was interrupted, and
 * IpProcessList exposes the IP list.
 */
using System.Collections.Generic;

namespace PrineMex.IBL {
    using PrineMex.Domain;

    public interface IScanProgress {
        List<string> IpProcessList {
            get;
        }

        void NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress);

        void UpdateScan(string target, ScanProgressType scanType);

        void DeleteScan(string target);

        void ProcessScanQueue(out bool interrupted);
    }
}
