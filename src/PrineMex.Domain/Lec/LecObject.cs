namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Base of every object the cloud-sync agent sends to the cloud platform (journal records,
    /// scanning queue and installation status messages, report definitions). The agent packs
    /// records of any of these kinds into one packet and tells them apart by their type.
    /// </summary>
    public abstract class LecObject
    {
    }
}
