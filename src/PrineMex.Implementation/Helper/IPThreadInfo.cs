/*
 * Carries the IP target plus a numeric id and name for one scan thread;
 * ThreadIPAddress.CreateThread names its thread from NewScanIp.
 */
namespace PrineMex.Helper
{
    public class IPThreadInfo
    {
        public global::PrineMex.Utilities.BaseClasses.IpAddressToScan NewScanIp;
        public int Threadid;
        public string Threadname;

        public IPThreadInfo()
        {
        }

        public string GetThreadId()
        {
            // Zero-pads to three digits: 7 gives "007", 42 gives "042", and 1234 stays "1234".
            switch (Threadid.ToString().Length) {
                case 1:
                    return "00" + Threadid.ToString();
                case 2:
                    return "0" + Threadid.ToString();
                default:
                    return Threadid.ToString();
            }
        }
    }
}
