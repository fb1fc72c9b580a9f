using System.Collections.Generic;
using Amazon.SQS;
using Amazon.SQS.Model;
using PrineMex.LECServiceAgent.Interfaces.IBL;

namespace PrineMex.LECServiceAgent.BL;

/// <summary>
/// Manager class used for SQS manipulation
/// </summary>
public class SqsManager : ISqsManager
{
    /// <summary>
    /// Fourteen days in seconds (14 × 86400 = 1209600). SQS takes attribute values as strings.
    /// </summary>
    private const string MessageRetentionPeriodInSeconds = "1209600";

    private bool _isEnabled;

    private bool _isJobExecuted;

    public bool IsEnabled
    {
        get => _isEnabled;
        set => _isEnabled = value;
    }

    public bool IsJobExecuted
    {
        get => _isJobExecuted;
        set => _isJobExecuted = value;
    }

    /// <summary>
    /// Create receive message requests from SQS queue
    ///
    /// Split from receiveMessageFromSqsQueue method due to unit testing since ReceiveMessageRequest doesn't expose necessary properties
    /// </summary>
    /// <param name="queueUrl">Queue URL</param>
    /// <returns>ReceiveMessageRequest - Used as a form to receive messages from SQS Queue</returns>
    public ReceiveMessageRequest CreateReceiveMessageRequest(string queueUrl)
    {
        return new ReceiveMessageRequest
        {
            QueueUrl = queueUrl,
            WaitTimeSeconds = 5,
            MaxNumberOfMessages = 10
        };
    }

    /// <summary>
    /// Get url for queue
    /// </summary>
    /// <param name="sqsClient">SQS client used for SQS manipulation</param>
    /// <param name="queueName">Queue name to get url for</param>
    /// <returns>string - Queue URL</returns>
    public string GetQueueUrl(IAmazonSQS sqsClient, string queueName)
    {
        // Blocks on the async call with .Result; failures surface as an AggregateException, not as
        // QueueDoesNotExistException.
        return sqsClient.GetQueueUrlAsync(queueName).Result.QueueUrl;
    }

    /// <summary>
    /// Receive messages from SQS queue 
    /// </summary>
    /// <param name="sqsClient">SQS client used for SQS manipulation</param>
    /// <param name="receiveMessageRequest"> Input object used to receive messages from SQS queue</param>
    /// <returns>ReceiveMessageResponse - Messages received from the SQS queue</returns>
    public ReceiveMessageResponse ReceiveMessagesFromSqsQueue(IAmazonSQS sqsClient, ReceiveMessageRequest receiveMessageRequest)
    {
        // Receiving does not remove messages; each one must be deleted with its receipt handle or
        // it comes back after the visibility timeout.
        return sqsClient.ReceiveMessage(receiveMessageRequest);
    }

    /// <summary>
    /// Delete SQS message
    /// </summary>
    /// <param name="sqsClient">SQS client used for SQS manipulation</param>
    /// <param name="queueUrl">Queue URL to delete message from</param>
    /// <param name="receiptHandle">Identifier which message to delete</param>
    /// <returns>DeleteMessageResponse - Delete status if Delete request succeeded </returns>
    public DeleteMessageResponse DeleteSqsMessage(IAmazonSQS sqsClient, string queueUrl, string receiptHandle)
    {
        var deleteRequest = new DeleteMessageRequest
        {
            QueueUrl = queueUrl,
            ReceiptHandle = receiptHandle
        };
        return sqsClient.DeleteMessage(deleteRequest);
    }

    /// <summary>
    /// Delete SQS queue
    /// </summary>
    /// <param name="sqsClient">SQS client used for SQS manipulation</param>
    /// <param name="queueUrl">Queue URL to delete</param>
    /// <returns>DeleteQueueResponse - Delete status if Delete request succeeded </returns>
    public DeleteQueueResponse DeleteQueue(IAmazonSQS sqsClient, string queueUrl)
    {          
        return sqsClient.DeleteQueue(queueUrl);
    }

    /// <summary>
    /// Check if queue exists
    /// </summary>
    /// <param name="sqsClient">SQS client used for SQS manipulation</param>
    /// <param name="queueName">Queue name to check</param>
    /// <returns>bool - True if SQS queue exists, otherwise false</returns>
    public bool CheckIfQueueExists(IAmazonSQS sqsClient, string queueName)
    {
        var getQueueUrlRequest = new GetQueueUrlRequest(queueName);

        try
        {
            // Only QueueDoesNotExistException means "absent"; any other SQS or network error
            // propagates to the caller.
            sqsClient.GetQueueUrl(getQueueUrlRequest);
        }
        catch (QueueDoesNotExistException)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Create SQS queue
    /// </summary>
    /// <param name="sqsClient">SQS client used for SQS manipulation</param>
    /// <param name="queueName">Queue name to create</param>
    public void CreateQueue(IAmazonSQS sqsClient, string queueName)
    {
        var createQueueRequest = new CreateQueueRequest(queueName)
        {
            Attributes = new Dictionary<string, string>
            {
                {"MessageRetentionPeriod", MessageRetentionPeriodInSeconds}
            }
        };
        // No existence check is made here; callers check with CheckIfQueueExists first.
        sqsClient.CreateQueue(createQueueRequest);
    }
}
