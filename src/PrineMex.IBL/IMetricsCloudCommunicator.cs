/*
 * Request/response calls that ask what to send, send results and fetch notifications.
 */
using PrineMex.Domain.Privacy;

namespace PrineMex.IBL {
    public interface IMetricsCloudCommunicator {
        WhatToSendResponse GetWhatToSend(WhatToSendRequest whatToSendRequest);
        HandleResultsReponse SendResults(HandleResultsRequest handleResultsRequest);
        GetNotificationsResponse GetNotifications(GetNotificationsRequest getNotificationsRequest);
    }
}
