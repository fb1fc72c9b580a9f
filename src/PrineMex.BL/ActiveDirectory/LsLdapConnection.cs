/*
 * Opens an LdapConnection to a domain's DNS name and authenticates it, trying Kerberos, then NTLM,
 * then Negotiate. The first constructor walks a credential list, records the credential that
 * binds, and sorts failures into stop, skip and retry cases. The second constructor binds once
 * with a single credential and reports the result through ref parameters. Both route binding
 * through TryAuthentificationFor, which works on the shared _connection field. Dispose releases
 * that field and sets it to null, and the first constructor relies on the null to tell that no
 * credential succeeded.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Net;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using Logging = PrineMex.Utilities.Logging;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.ActiveDirectory
{
    public class LsLdapConnection : IDisposable
    {

        #region Fields
        private LdapConnection _connection;
        /// <summary>
        /// This is the order of bind attempts. Passing Anonymous as authTypeUsed tries all three
        /// entries; any other value tries only the entry equal to it.
        /// </summary>
        private readonly AuthType[] _authenticationTypes = { AuthType.Kerberos, AuthType.Ntlm, AuthType.Negotiate };
        #endregion

        #region Properties

        /// <summary>
        /// After the first constructor this can be a connection with no credential set if nothing
        /// bound; only Dispose makes it null.
        /// </summary>
        public LdapConnection Connection => _connection;
        #endregion

        #region Initialization

        /// <summary>
        /// Initialize a connection
        /// Pass the <see cref="Domain"/> object you want to connect to.
        /// The server is always the DNS name of the domain.
        /// </summary>
        /// <param name="lsDomain">Domain to connect to</param>
        public LsLdapConnection(Domain lsDomain, string domainNetbiosName, string domainDnsName, List<ICredential> credentials, List<ICredential> userList,
            IScanConfig scanConfig, LogSection logSection, ScanningErrorType scanningErrorType, 
            ref string error, ref NetworkCredential successCredential, ref string successCredentialDisplayName, bool interrupted = false, AuthType authTypeUsed = AuthType.Anonymous)
        {
            if (lsDomain == null)
            {
                throw new Exception("Could not create LsLdapConnection");
            }
            
            //Look for the first username/password combination that succeeds
            _connection = null;
            Exception exception = null;
            NetworkCredential credentialToTry;
            AuthType? authenticationSuccessType = null;
            // interrupted is a value parameter and never changes inside the loop, so when it is
            // true no credential is tried. Entries with an empty user name are skipped.
            foreach (var cred in credentials)
            {
                if (interrupted)
                {
                    break;//scanservice is turned off, exit scan cycle for faster shutdown
                }
                if (string.IsNullOrEmpty(cred.Username))
                {
                    continue;
                }

                Logging.Logging.LogSection(logSection, LogLevel.Debug, @"Trying credentials for domain:" + domainNetbiosName + @" (" + cred.DisplayName + @")");
                _connection = new LdapConnection(domainDnsName);
                // The domain object carries the credential being tried. Afterwards it keeps the
                // successful one, or it is cleared at the end if nothing bound.
                lsDomain.Username = cred.Username;
                lsDomain.Password = cred.Password;
                if (!string.IsNullOrEmpty(lsDomain.Username) && lsDomain.Username.Contains(@"\"))
                {
                    // For CORP\alice this builds a NetworkCredential with domain CORP and user
                    // name alice.
                    credentialToTry = CreateNetworkCredential(lsDomain);
                    _connection.Credential = credentialToTry;
                    exception = null;
                    TryAuthentificationFor(domainDnsName, cred.DisplayName, logSection, ref exception, ref authenticationSuccessType, authTypeUsed);   
                }
                else
                {
                    Logging.Logging.LogSection(logSection, LogLevel.Debug, @"Skipping credential for domain:" + domainNetbiosName +@" because its expecting credential user name \n Full Domain name ("+ lsDomain.DnsName + @") received credential for user:" + cred.DisplayName +@"  for current domain ignored");
                    Dispose();
                    continue;
                }
                // The exception is reset before each credential is tried and again on a successful
                // bind, so null here means this credential bound.
                if (exception == null)
                {
                    //We had success
                    successCredential = credentialToTry;
                    successCredentialDisplayName = cred.DisplayName;
                    Logging.Logging.LogSection(LogSection.ScanningAD, LogLevel.Debug, string.Format(@"Authentication {0} (NetBIOS)/ {1} (Domain) successful with method {2} using account {3}.", domainNetbiosName, lsDomain.DnsName, authenticationSuccessType, cred.DisplayName));
                    // Stores the working credential's ID against the domain's NetBIOS name in the
                    // credential manager.
                    scanConfig.CredentialManager.SetCorrectCredentialForDomain(lsDomain.NetbiosName, CredentialFamily.Domain, cred.ID);
                    break;
                }
                // Messages are matched in lower case. An unreachable domain or a referral stops
                // the whole loop, is logged to the database and is returned through error.
                if (exception.Message.ToLowerInvariant().Contains(@"the specified domain either does not exist or could not be contacted") ||
                    exception.Message.ToLowerInvariant().Contains(@"a referral was returned from the server"))
                {
                    DbLogging.LogToDB(scanningErrorType, lsDomain.DnsName + @": " + exception.Message, scanConfig.ThisServer);
                    error = exception.Message;
                    Dispose();
                    break;
                }
                if ((exception.Message.ToLowerInvariant().Contains(@"the user name or password is incorrect")) ||
                    (exception.Message.ToLowerInvariant().Contains(@"invalid credentials")))
                {
                    //Password fail, try next
                    if (!userList.Contains(cred))
                    {
                        // The credential is added only when it is not already in userList, so each
                        // rejected credential appears once before the loop moves on.
                        userList.Add(cred);
                    }
                    Dispose();
                }
                else //Exceptions we do not recognize
                {
                    // Any other failure ends the attempts for this domain after disposing the
                    // connection.
                    Logging.Logging.LogSection(logSection, LogLevel.Debug, exception, "Received unknown exception. Giving up on this domain");
                    Dispose();
                    break;
                }
            }

            //If all username/password combinations have failed, return an empty LdapConnection
            if (_connection == null)
            {
                // Reached when the loop disposed every attempt or tried none. The domain's
                // credentials are cleared and a connection with no credential set is created, so
                // Connection is not null after this constructor.
                lsDomain.Username = null;
                lsDomain.Password = null;
                _connection = new LdapConnection(domainDnsName);
            }
        }


        /// <summary>
        /// Binds once and does not throw when binding fails. It uses the given credential, else one
        /// built from the domain, else none, and returns the outcome through exception and
        /// authenticationSuccessType. An exception passed in stays set unless a bind succeeds.
        /// </summary>
        public LsLdapConnection(Domain lsDomain, string domainDnsName, NetworkCredential credential, string credentialName, LogSection logSection, 
            ref Exception exception, ref AuthType? authenticationSuccessType, AuthType authTypeUsed = AuthType.Anonymous)
        {
            var credentialToUse = credential ?? (lsDomain == null ? null : CreateNetworkCredential(lsDomain));
            // A null DNS name becomes an empty string for the LdapConnection constructor.
            _connection = new LdapConnection(domainDnsName ?? string.Empty);
            if (credentialToUse != null) {
                _connection.Credential = credentialToUse;
            }
            TryAuthentificationFor( domainDnsName, credentialName, logSection, ref exception, ref authenticationSuccessType, authTypeUsed);
        }

        private NetworkCredential CreateNetworkCredential(Domain lsDomain)
        {
            var credentialToTry = new NetworkCredential();
            // Without a domain or a user name, the credential has no user name or password.
            if (lsDomain == null || lsDomain.Username == null)
            {
                credentialToTry.UserName = null;
                credentialToTry.SecurePassword = null;
            }
            else if (lsDomain.Username.Contains(@"\"))
            {
                // The text before the first backslash becomes the domain, and the text after it,
                // up to any next backslash, becomes the user name.
                var parts = lsDomain.Username.Split('\\');
                credentialToTry.Domain = parts[0];
                credentialToTry.UserName = parts[1];
                credentialToTry.SecurePassword = lsDomain.Password;
            }
            else
            {
                credentialToTry.UserName = lsDomain.Username;
                credentialToTry.SecurePassword = lsDomain.Password;
            }
            return credentialToTry;
        }

        private void TryAuthentificationFor(string domainDnsName,
            string credentialName, LogSection logSection, 
            ref Exception exception, ref AuthType? authenticationSuccessType, AuthType authTypeUsed = AuthType.Anonymous)
        {
            foreach (var authType in _authenticationTypes)
            {
                // Anonymous here means try every method; it is not itself one of the methods used.
                if (authTypeUsed == AuthType.Anonymous || authType == authTypeUsed)
                {
                    _connection.AuthType = authType;
                    try
                    {
                        // Bind throws when authentication fails. Reaching the next lines means
                        // success, so the exception is cleared and the loop stops.
                        _connection.Bind();
                        //We are done
                        exception = null;
                        authenticationSuccessType = authType;
                    }
                    catch (Exception tryAex)
                    {
                        Logging.Logging.LogSection(logSection, LogLevel.Debug, tryAex,
                            string.Format(
                                "Still unable to authenticate {0} with method {1} using account {2}. Trying next authentication method.",
                                domainDnsName, authType, credentialName));
                        // Only the first failure is kept. With all methods tried, the reported
                        // exception comes from the Kerberos attempt, and that is the message the
                        // first constructor classifies.
                        if (exception == null)
                        {
                            exception = tryAex;
                        }
                        continue;
                    }
                    break;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Close the connection and dispose of the used ressources.
        /// </summary>
        public void Dispose()
        {
            if (_connection != null)
            {
                try
                {
                    // Exceptions from releasing the connection are logged and swallowed. The field
                    // is set to null either way, so calling Dispose again does nothing.
                    _connection.Dispose();
                }
                catch (Exception ex)
                {
                    Logging.Logging.DBG(@"DNF! LdapConnection.Close(): Suppressed unhandled exception: " + ex);
                }
                _connection = null;
            }
        }
        #endregion
    }
}
