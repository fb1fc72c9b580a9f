/*
 * Starts and returns a background thread that runs the given delegate with its Threadinfo, named
 * by the asset's AssetUnique.
 */
using System.Net.NetworkInformation;
using System.Threading;

namespace PrineMex.Helper
{
	public class ThreadComputer
    {
        public delegate void Start(Threadinfo o);

		public static Thread CreateThread(Start s, Threadinfo arg)
		{
			ThreadStart ts = delegate()
			{
				s(arg);
			};
			Thread t = new Thread(ts);
			t.IsBackground = true;
            t.Name = arg.Asset.AssetUnique;
			t.Start();
			return t;
		}
	}
}
