namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Which disk of a virtual machine a data disk row is: the OS disk, an unmanaged (VHD) data
    /// disk or a managed data disk. Stored by name in DataDisk.DiskType.
    /// </summary>
    public enum DataDiskType
    {
        OperatingSystem,
        Unmanaged,
        Managed
    }
}
