using PrineMex.LECServiceAgent.Domain.LecListener;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling
{
    /// <summary>
    /// Picks the message handler named by a command's entity type.
    /// </summary>
    public interface ILecMessageHandlerFactory
    {
        IMessageHandler GetMessageHandler(LecCommand command);
    }
}
