/*
 * Holds one location's IP range, built from start and end address text, plus a description string
 * fixed at construction and returned by ToString for log messages.
 */
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.IpAddresses;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysIPLocationsCachedRow : ICachedData<int>
    {
        public int ID { get; private set; }
        private readonly IPInterval _ipRange;
        private readonly string _info;

        public TsysIPLocationsCachedRow(int id, string startIP, string endIP)
        {
            ID = id;
            _ipRange = new IPInterval(startIP, endIP);
            _info = "LocationID " + id.ToString() + " (" + startIP + " - " + endIP;
        }

        public bool In(string ip)
        {
            return _ipRange.In(ip);
        }

        public override string ToString()
        {
            return _info;
        }
    }
}
