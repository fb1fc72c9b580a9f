/*
 * Writes the closing summary of an LDAP domain scan to the database log and reports the outcome
 * back through the ref error string. A missing domain and any failure inside that logging go to
 * the debug log through LogError, which maps the scanning error type to a log section.
 */
using System;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using Logging = PrineMex.Utilities.Logging;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.ActiveDirectory
{
    public static class AdMethods
    {
        #region Methods

        /// <summary>
        /// Log information about the closing of a LDAP connection.
        /// </summary>
        /// <param name="lsDomain">the domain that was scanned</param>
        /// <param name="userList">the list of Usernames used by the connection</param>
        /// <param name="error">A error string containing the result of closing of the LDAP connection</param>
        public static void LdapScanConclusion(Domain lsDomain, List<ICredential> userList, ScanningErrorType scanningErrorType, IScanConfig scanConfig, ref string error)
        {
            try
            {
                // A null domain is only logged. The method still continues and builds a message
                // without the DNS or NetBIOS name.
                if (lsDomain == null)
                {
                    LogError(scanningErrorType, "Domain object was NULL", null);
                }

                var errormsg = lsDomain?.DnsName;
                if (!string.IsNullOrEmpty(lsDomain?.NetbiosName))
                {
                    errormsg += @" (" + lsDomain.NetbiosName;
                }

                // An empty or null user list takes priority over any incoming error and replaces
                // it with the credentials message. Otherwise a non-empty error is kept and
                // appended, and only when there is neither is the result set to Scan ok.
                if (userList.IsNullOrEmpty())
                {
                    errormsg += @") Credentials tried: " + string.Join(@", ", userList ?? new List<ICredential>());
                    error = @"Could not find valid credentials";
                }
                else if (!string.IsNullOrEmpty(error))
                {
                    errormsg += @") Error: " + error;
                }
                else
                {
                    errormsg += @") Scan ok";
                    error = @"Scan ok";
                }

                DbLogging.LogToDB(scanningErrorType, errormsg, scanConfig.ThisServer);
            }
            catch (Exception ex)
            {
                // Any exception while building or writing the message, such as a null scanConfig,
                // is caught here. The label stays AD for types other than the two mapped below.
                var typeName = "AD";
                switch (scanningErrorType)
                {
                    case ScanningErrorType.ActiveDirectory:
                        typeName = "AD";
                        break;
                    case ScanningErrorType.ADMappings:
                        typeName = "AD Mapping";
                        break;
                }
                LogError(scanningErrorType, "EXCEPTION: Could not determine the end of " + typeName + " LDAP scan.", ex);
            }
        }

        private static void LogError(ScanningErrorType type, string error, Exception ex)
        {
            // Types other than ActiveDirectory and ADMappings log under LogSection.Undefined, and
            // every entry is written at Debug level.
            LogSection logSection = LogSection.Undefined;
            switch (type)
            {
                case ScanningErrorType.ActiveDirectory:
                    logSection = LogSection.ScanningAD;
                    break;
                case ScanningErrorType.ADMappings:
                    logSection = LogSection.ScanningADMappings;
                    break;
            }

            Logging.Logging.LogSection(logSection, LogLevel.Debug, ex, error);
        }
        #endregion
    }
        
}
