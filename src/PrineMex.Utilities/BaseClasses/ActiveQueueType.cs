namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// The two lanes of a scan queue: prioritized items are taken before normal ones.
    /// </summary>
    public enum ActiveQueueType
    {
        Prio = 0,
        Normal = 1
    }
}
