namespace PrineMex.Utilities.EventAggregator
{
    /// <summary>
    /// The service's event hub as the container registers it; no component publishes or subscribes through it yet.
    /// </summary>
    public interface IEventAggregator
    {
    }
}
