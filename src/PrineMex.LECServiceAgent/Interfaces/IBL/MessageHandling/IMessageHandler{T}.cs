namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling
{
    /// <summary>
    /// A message handler for the entity type T.
    /// </summary>
    public interface IMessageHandler<T> : IMessageHandler
        where T : class
    {
    }
}
