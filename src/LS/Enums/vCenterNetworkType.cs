namespace LS.Enums
{
    /// <summary>
    /// The kind of a VMware network (alvdvs.DvType).
    /// </summary>
    public enum vCenterNetworkType
    {
        StandardSwitch = 0,
        DistributedSwitch = 1
    }
}
