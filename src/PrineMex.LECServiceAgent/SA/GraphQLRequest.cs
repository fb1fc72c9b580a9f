/*
 * Builds GraphQL operation text as plain strings for installation, license token, dynamic
 * credential and initial-push calls. Each static method returns a verbatim string literal. Methods
 * that take text splice it between double quotes after passing it through Escape, and boolean
 * arguments are written as the bare words true or false. No variables object is produced, so every
 * value is written into the document text itself. The class holds no state and its constructor
 * does nothing.
 */
using System;

namespace PrineMex.LECServiceAgent.SA
{
    public class GraphQlRequest
    {
        public GraphQlRequest()
        {

        }

        /// <summary>
        /// Doubles backslashes before escaping quotes. In the other order, the backslash added for
        /// each quote would be doubled too. For example, say "hi" becomes say \"hi\", and C:\x
        /// becomes C:\\x. A null input returns null, and string concatenation then writes nothing
        /// between the quotes.
        /// </summary>
        private static string Escape(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        public static string ReadInstallation()
        {
            // Takes no arguments, so the same constant text is returned on every call.
            return @"
                query{
                    myInstallation{
                        installationId
                        teamClaims
                        workerServiceGraphQLEndpoint
                        loggingQueueUrl
                        credentials {
                            code
                        }
                        complianceWorkerServiceGraphQLEndpoint
                    }
                }
            ";
        }

        public static string UpdateInstallation(string fqdn)
        {
            // In a verbatim literal a doubled quote stands for one quote character. The triple
            // quotes therefore end the literal and leave one quote in the output, so the escaped
            // fqdn sits inside a GraphQL string.
            return @"
                mutation UpdateInstallation {
		            updateInstallation(input: {
                        fqdn: """ + Escape(fqdn) + @"""
                    }) {
                        isSuccess
                    }
	            }
            ";
        }

        public static string UnsyncInstallation()
        {
            return @"
                mutation UnsyncInstallation {
		            unsyncInstallation {
                        isSuccess
                    }
	            }
            ";
        }

        public static string ResyncInstallation()
        {
            return @"
                mutation ResyncInstallation {
		            resyncInstallation {
                        isSuccess
                    }
	            }
            ";
        }

        public static string UnlinkInstallation(bool removeData)
        {
            // GraphQL booleans are lowercase keywords, and bool.ToString would give True or False,
            // so the flag is spelled out by hand.
            string removeDataFlag = removeData ? "true" : "false";
            return @"
                mutation UnlinkInstallation {
		            unlinkInstallation(input: {
                        removeData : " + removeDataFlag + @"
                    }) {
                        isSuccess
                    }
	            }
            ";
        }

        public static string GetLicenseToken(string siteId, string installationId, bool isRefresh)
        {
            string isRefreshFlag = isRefresh ? "true" : "false";
            // The argument list is assembled from several literals. With isRefresh true, the last
            // piece reads isRefresh: true){ before the selection set.
            return @"
                query licenseServerToken{
		            licenseServerToken(siteId:""" + Escape(siteId) + "\"" +
	                                          "installationId: \"" + Escape(installationId) + "\" " +
	                                          "isRefresh: " + isRefreshFlag + @"){
			            licenseToken
			            licenseSignature
			            errorCode
			            errorMessage
			            lastSuccessfulConnection
		            }
	            }
            ";
        }

        public static string RetrieveDynamicCredentials()
        {
            return @"
                query DynamicCredentials{
		            retrieveDynamicCredentials{
			            name
			            username
			            password
			            description
			            domain
			            customUsernamePasswordDescription
		            }
	            }
            ";
        }

        public static string NewDynamicCredentialsAvailable()
        {
            // This is a subscription rather than a query or mutation, and the field has no
            // selection set, so it returns a leaf value.
            return @"
                subscription NewDynamicCredentialsAvailable{
    	            newDynamicCredentialsAvailable
                }
            ";
        }

        public static string GetInitialPushProgress(string initialPushId)
        {
            // The inline fragment selects fields only when the returned object is an
            // InitialPushProgressPhase, and __typename makes the response report which type came
            // back.
            return @"
                    query {
                      initialPushProgress(initialPushId: """ + Escape(initialPushId) + @"""){
                        ... on InitialPushProgressPhase {
                          __typename
                          errorMessage
                          isError
                          isFinished
                          isSuccess
                          lastUpdated
                          order
                          phase
                        }
                      }
                    }
                ";
        }
    }
}
