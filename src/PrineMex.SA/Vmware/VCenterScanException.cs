using System;

namespace PrineMex.SA.Vmware
{
    /// <summary>
    /// A vCenter or ESXi scan that failed, either while connecting and logging in or while reading
    /// the inventory.
    /// </summary>
    public class VCenterScanException : Exception
    {
        private VCenterScanException(string message)
            : base(message)
        {
        }

        public static VCenterScanException FailedToConnect(string reason)
        {
            return new VCenterScanException("Could not connect to the vCenter/ESXi host: " + reason);
        }

        public static VCenterScanException FailedToScan(string reason)
        {
            return new VCenterScanException("Could not scan the vCenter/ESXi host: " + reason);
        }
    }
}
