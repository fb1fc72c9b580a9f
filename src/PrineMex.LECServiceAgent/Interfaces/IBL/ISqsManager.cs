using Amazon.SQS;
using Amazon.SQS.Model;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Reads and removes the cloud platform's commands on the installation's SQS queue.
    /// </summary>
    public interface ISqsManager : IJobManager
    {
        ReceiveMessageRequest CreateReceiveMessageRequest(string queueUrl);

        string GetQueueUrl(IAmazonSQS sqsClient, string queueName);

        ReceiveMessageResponse ReceiveMessagesFromSqsQueue(IAmazonSQS sqsClient, ReceiveMessageRequest receiveMessageRequest);

        DeleteMessageResponse DeleteSqsMessage(IAmazonSQS sqsClient, string queueUrl, string receiptHandle);

        DeleteQueueResponse DeleteQueue(IAmazonSQS sqsClient, string queueUrl);

        bool CheckIfQueueExists(IAmazonSQS sqsClient, string queueName);

        void CreateQueue(IAmazonSQS sqsClient, string queueName);
    }
}
