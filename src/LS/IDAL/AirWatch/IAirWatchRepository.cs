namespace LS.IDAL.AirWatch
{
    /// <summary>
    /// The AirWatch devices of the inventory.
    /// </summary>
    public interface IAirWatchRepository
    {
    }
}
