namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// The owner kind of a VMware network row (tblVmwareNetwork.NetworkType): 1 marks the network
    /// devices of the host itself.
    /// </summary>
    public enum NetworkType
    {
        Host = 1
    }
}
