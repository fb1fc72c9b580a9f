/*
 * Picks the message handler for a LecCommand by matching its EntityType against the simple class
 * names of the injected handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL;

public class LecMessageHandlerFactory : ILecMessageHandlerFactory
{
    #region Constructors

    public LecMessageHandlerFactory(IEnumerable<IMessageHandler> messageHandlers)
    {
        // Keys are class names without namespace; two handlers with the same class name make
        // ToDictionary throw here.
        _messageHandlers = messageHandlers.ToDictionary(x => x.GetType().Name, x => x);
    }

    #endregion

    #region Public methods

    public IMessageHandler GetMessageHandler(LecCommand command)
    {
        if (command == null)
        {
            throw new ArgumentNullException(nameof(command));
        }

        if (!command.IsCorrectMessageFormat)
        {
            throw new ArgumentException("Command Entity type is incorrect. Message should be in this format: [TYPE]MessageHandler.");
        }

        // The lookup is exact and case-sensitive: an EntityType of FooMessageHandler picks the
        // instance whose class is FooMessageHandler, and no match throws NotImplementedException
        // carrying the entity type.
        if (_messageHandlers.TryGetValue(command.EntityType, out IMessageHandler handler))
        {
            return handler;
        }

        throw new NotImplementedException(command.EntityType);
    }

    #endregion

    #region Private Variables

    private readonly IDictionary<string, IMessageHandler> _messageHandlers;

    #endregion
}
