/*
 * Contract for building a name-to-handler lookup and fetching handlers by message name.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling
{
	public interface ILecMessageHandlerDictionary
	{
		void CreateDictionary();

		IMessageHandler GetMessageHandler(string messageName);

		int NumberOfMessageHandler();
	}
}
