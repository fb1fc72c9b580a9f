using Amazon.SQS;
using Amazon.SQS.Model;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Hands the commands received on the queue to their message handlers.
    /// </summary>
    public interface ILecCommandManager
    {
        void HandleSqsMessages(ReceiveMessageResponse sqsMessageResponse, string scanningServer, IAmazonSQS sqsClient, string queueUrl);

        void LogMessageAsJsonFileLocally(string logPath, string folderName, Message message);
    }
}
