namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// The scanning server that holds the cloud link is the master, every other one a worker.
    /// </summary>
    public enum ScanServerRole
    {
        Master = 0,
        Worker = 1
    }
}
