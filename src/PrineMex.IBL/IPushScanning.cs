/*
 * Push scanning entry points: PushIt, fallback file handling, and ProcessScanXml, which takes a
 * scan XML string with its scan info. The filename parameter defaults to an empty string.
 */
using System.Timers;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using EntityFramework.Toolkit;

namespace PrineMex.IBL {
    public interface IPushScanning {
        void PushIt();

        void GetScanFallBackFile();

        void ScanFallBack();

        void ProcessScanXml(string xmlString, LSScanInfo info, string filename = "");
    }
}
