using System;
using System.Net;
using System.Threading;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;

namespace PrineMex.LECServiceAgent.Utilities
{
    /// <summary>
    /// Repeats cloud calls that failed, with a pause between the attempts.
    /// </summary>
    public static class RetryHelper
    {
        /// <summary>
        /// Runs the call until it reports success, at most numberOfRetries + 1 times. An exception
        /// counts as a failure too, but the one of the last attempt is passed on. Returns the last
        /// result.
        /// </summary>
        public static T RetryGraphQlOperationCallOnFalseAndError<T>(int numberOfRetries, TimeSpan pause, Func<T> operation, string operationName)
            where T : ILecRequest
        {
            for (int attempt = 0; ; attempt++)
            {
                bool lastAttempt = attempt >= numberOfRetries;
                try
                {
                    T result = operation();
                    if ((result != null && result.RequestResult) || lastAttempt)
                    {
                        return result;
                    }

                    Log($"{operationName} did not succeed (attempt {attempt + 1}), retrying.", null);
                }
                catch (Exception ex) when (!lastAttempt)
                {
                    Log($"{operationName} failed (attempt {attempt + 1}), retrying.", ex);
                }

                Thread.Sleep(pause);
            }
        }

        /// <summary>
        /// Runs the check; when it fails because the cloud refused the credentials (HTTP 401 or
        /// 403), new dynamic credentials are requested and the check is tried again, at most
        /// numberOfRetries more times. Any other error, or refused credentials on the last attempt,
        /// gives false.
        /// </summary>
        public static bool RetryBoolOperationCallUponAuthorizationException(int numberOfRetries, ICloudApiManager cloudApiManager,
            CloudConfiguration cloudConfiguration, TimeSpan pause, Func<bool> operation, string operationName)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return operation();
                }
                catch (Exception ex) when (IsAuthorizationError(ex) && attempt < numberOfRetries)
                {
                    Log($"{operationName} was not authorized (attempt {attempt + 1}), requesting new credentials.", ex);
                    cloudApiManager.RequestNewDynamicCredentials(cloudConfiguration);
                    Thread.Sleep(pause);
                }
                catch (Exception ex)
                {
                    Log($"{operationName} failed.", ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs the action until it does not throw, at most numberOfRetries + 1 times; the
        /// exception of the last attempt is passed on.
        /// </summary>
        public static void RetryVoidOperationCallUponException(int numberOfRetries, TimeSpan pause, Action operation, string operationName)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    operation();
                    return;
                }
                catch (Exception ex) when (attempt < numberOfRetries)
                {
                    Log($"{operationName} failed (attempt {attempt + 1}), retrying.", ex);
                }

                Thread.Sleep(pause);
            }
        }

        private static bool IsAuthorizationError(Exception exception)
        {
            Exception innermost = exception.GetInnermostException();
            if (innermost is UnauthorizedAccessException)
            {
                return true;
            }

            var status = ((innermost as WebException)?.Response as HttpWebResponse)?.StatusCode;
            return status == HttpStatusCode.Unauthorized || status == HttpStatusCode.Forbidden;
        }

        private static void Log(string message, Exception exception)
        {
            Logging.LogSection(LogSection.Lec, LogLevel.Warning, exception, message);
        }
    }
}
