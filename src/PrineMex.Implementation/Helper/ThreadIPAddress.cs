/*
 * Starts and returns a background thread that runs the delegate with its IPThreadInfo, named
 * "SCAN_" plus the target's IPToPing.
 */
using System.Net.NetworkInformation;
using System.Threading;

namespace PrineMex.Helper
{
	public class ThreadIPAddress
    {
        public delegate void Start(IPThreadInfo o);

		public static Thread CreateThread(Start s, IPThreadInfo arg)
		{
			ThreadStart ts = delegate()
			{
				s(arg);
			};
			Thread t = new Thread(ts);
			t.IsBackground = true;
            t.Name = "SCAN_"+arg.NewScanIp.IPToPing;
			t.Start();
			return t;
		}
	}
}
