namespace LS.Enums
{
    /// <summary>
    /// Icons of the VMware network kinds.
    /// </summary>
    public static class vCenterNetworkTypeMethods
    {
        public static string GetIcon(vCenterNetworkType networkType)
        {
            return networkType == vCenterNetworkType.DistributedSwitch ? "networkdev.png" : "network16.png";
        }
    }
}
