using PrineMex.Utilities.Helpers;

namespace PrineMex.BL
{
    /// <summary>
    /// Where the cloud functions the service reports to are, from the appSettings of its configuration file.
    /// </summary>
    internal static class AzureSettings
    {
        public static class LsServiceSettings
        {
            /// <summary>The base address of the metrics functions (LsServiceFunctionUrl).</summary>
            public static string FunctionUrl => Settings.Read("LsServiceFunctionUrl", string.Empty);

            public static string WhatToSendKey => Settings.Read("LsServiceWhatToSendKey", string.Empty);

            public static string HandleResultsKey => Settings.Read("LsServiceHandleResultsKey", string.Empty);

            public static string GetNotificationsKey => Settings.Read("LsServiceGetNotificationsKey", string.Empty);

            /// <summary>The public key (RSAKeyValue XML) the request keys are encrypted with.</summary>
            public static string RsaPublicKeyXml => Settings.Read("LsServiceRsaPublicKeyXml", string.Empty);
        }
    }
}
