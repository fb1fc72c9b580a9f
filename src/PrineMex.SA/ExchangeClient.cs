/*
 * Scans a Microsoft Exchange host over PowerShell remoting and turns the output into an
 * ExchangeServer with mailboxes, users, groups, licenses and ActiveSync devices, held in an
 * ExchangeScanResult. ScanAndParseExchange walks the supplied credentials, builds a fresh PsRunner
 * and secure credential list for each, and calls the ScanAndParse stages in a fixed order,
 * stopping at the first credential that yields server details. Every stage runs a script through
 * Connect, which splits the flat PowerShell output into named sections, and falls back to other
 * scripts when the expected section is missing or empty. The private Parse helpers copy PSObject
 * properties onto domain objects and link them by name or identity. Errors collect in the shared
 * ScanningTargetErrors list and are written to the ScanExchange log section.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using Ralvorix.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;
using PrineMex.ISA;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.SA
{
    /// <summary>
    /// Callers use GetExchangeServerFqdns to find server names and ScanAndParseExchange to
    /// inventory one host; every remote call goes through a PsRunner that is either passed in or
    /// created per credential.
    /// </summary>
    public class ExchangeClient : PowershellClient, IExchangeClient
    {

        /// <summary>
        /// Cached Type objects for the domain classes; each parser hands the matching one to
        /// SetPropertiesFromPsObject together with the object being filled.
        /// </summary>
        private static readonly Type ExchangeUserType = typeof(ExchangeUser);
        private static readonly Type ExchangeGroupType = typeof(ExchangeGroup);
        private static readonly Type ExchangeMailboxType = typeof(ExchangeMailbox);
        private static readonly Type ExchangeMailboxStatisticsType = typeof(ExchangeMailboxStatistics);
        private static readonly Type ExchangeLicenseType = typeof(ExchangeLicense);
        private static readonly Type ExchangeActiveSyncDeviceType = typeof(ExchangeActiveSyncDevice);

        /// <summary>
        /// Get Exchange Server Target
        /// </summary>
        public List<string> GetExchangeServerFqdns(Asset asset, List<SystemCredential> credentials)
        {
            // Finds a reachable remote shell endpoint first. The name it returns, not asset.FQDN,
            // is the target of every later call in this method.
            var fqdn = GetValidRemoteShellFqdn(asset, credentials);

            var fqdns = new List<string>();
            // A null endpoint means no credential got a successful answer from the probe script.
            // The method then returns null rather than an empty list, so callers can tell an
            // unreachable host from one that has no servers.
            if (fqdn == null)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Exchange Scan: Aborting scanning, remote management (WinRM) is not enabled.");
                return null;
            }

            // Set only after a successful ExchangeServersScript run; it decides between returning
            // the list, which may be empty, and returning null.
            var responded = false;

            // Credentials are tried in order, and the loop ends at the first one whose script
            // succeeds, so later credentials are never used once one works.
            foreach (var sc in credentials)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Exchange Scan: Test credential \"" + sc.Name + "\" on computer with FQDN : \"" + fqdn + "\".");

                // Entries without both a username and a password are skipped before any connection
                // is made.
                if (string.IsNullOrEmpty(sc.Username) || string.IsNullOrEmpty(sc.Password))
                {
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                        "Exchange Scan: Invalid or missing credentials type and/or username/password. Ignorning.");
                    continue;
                }

                // A new runner for each credential keeps every attempt separate from the previous
                // failed one.
                var psRunner = new PsRunner();

                var secureCredentials = new List<SecureCredentials>
                {
                    new SecureCredentials(sc.Username.StringToSecureString(), sc.Password.StringToSecureString())
                };

                try
                {
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                        "Exchange Scan: Checking Exchange Server via remote shell for server: " + asset.FQDN + ".");

                    psRunner.LogRemoteShellDetails(fqdn, secureCredentials);
                    var log = psRunner.ConnectAndExecute(fqdn, secureCredentials, Scripts.ExchangeServersScript);
                    
                    // A null result, or any result whose status is not Success, falls through to
                    // the failure log below and then to the next credential.
                    if (log != null && log.Status.Equals(PsTaskStatus.Success))
                    {
                        responded = true;
                        // ReSharper disable once LoopCanBeConvertedToQuery
                        foreach (var serverEntry in log.Items)
                        {
                            // Each returned item is expected to carry a Name member; items without
                            // one, or with a null value, are ignored.
                            var serverFqdn = serverEntry.Members?.FirstOrDefault(p => p.Name.Equals("Name"))?.Value;
                            // Duplicates are dropped case-insensitively, so 'EX01' and 'ex01'
                            // yield one entry, and the first spelling seen is kept.
                            if (serverFqdn != null && !fqdns.Contains(serverFqdn.ToString(), StringComparer.InvariantCultureIgnoreCase))
                            {
                                fqdns.Add(serverFqdn.ToString());
                            }
                        }

                        // Stops after the first successful credential and returns the names
                        // collected so far.
                        break;
                    }

                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                        "Exchange Scan: Connecting to Exchange failed, error message: " + log?.ErrorMessage);
                }
                catch (Exception e)
                {
                    // Exceptions from connecting or executing are logged and the next credential
                    // is tried; they never leave this method.
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, e,
                        "Error when connecting remote shell to host of FQDN: " + fqdn + ".");
                }
            }

            if (responded)
            {
                return fqdns;
            }
            else
            {
                return null;
            }
        }

        public void GetThrottlingPolicy(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeScanResult result)
        {
            // 'secureCredentials?.Count > 0' is false for both a null list and an empty one, so
            // both return here before secureCredentials[0] is read.
            if (!(secureCredentials?.Count > 0))
                return;

            // The {{USER}} placeholder in the script text is replaced with the plain username of
            // the first credential only; any further credentials are passed for the connection but
            // not substituted.
            var options = Scripts.ExchangeThrottlingPolicyScript.Replace("{{USER}}", secureCredentials[0].PlainUserName);

            var log = psRunner.ConnectAndExecute(targetFqdn, secureCredentials, options);

            if (log != null && log.Status == PsTaskStatus.Success)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: I got a positive response from RPS using credential: \"" + secureCredentials[0].PlainUserName + "\" on host with FQDN: \"" + targetFqdn + "\".");
                foreach (var item in log.Items)
                {
                    foreach (PSPropertyInfo p in item.Properties)
                    {
                        // Property names are matched by case-insensitive substring, so any name
                        // that merely contains one of these words, such as any name containing
                        // 'Message', is logged too.
                        if (p.Name.IndexOf("RecipientsPerMinute", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                            p.Name.IndexOf("Message", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                            p.Name.IndexOf("SendGridUPN", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                            p.Name.IndexOf("IncomingRate", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                            p.Name.IndexOf("MessageRate", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                            p.Name.IndexOf("PowerShellMaxConcurrency", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                            p.Name.IndexOf("AntispamAgentsEnabled", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            // These lines go to the SERVICE log section, not to ScanExchange like
                            // the rest of the class.
                            Logging.LogSection(LogSection.SERVICE, LogLevel.WARNING, string.Format("Throttling Policy: '{0}'  = '{1}'", p.Name, p.Value));
                        }
                    }
                }
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Negative response from RPS using credential: \"" + secureCredentials[0].PlainUserName + "\" on host with FQDN: \"" + targetFqdn + "\".");
            }
        }


        /// <summary>
        /// Runs the details script and turns its ExchangeServer section into one ExchangeServer.
        /// Returns null when the section is missing or empty, or when parsing yields no name. Needs
        /// at least one credential, because the failure log reads the first one.
        /// </summary>
        public ExchangeServer ScanAndParseExchangeServer(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeScanResult result)
        {
            // Connect records its own failures in result and returns an empty dictionary, so the
            // key check below covers both a failed run and a run that lacks this section.
            var dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeDetailsScript, result);

            if (dict.ContainsKey("ExchangeServer") && dict["ExchangeServer"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: Exchange Server details fetched.");
                var server = ParseServerDetailsObject(targetFqdn, dict["ExchangeServer"]);


                // Drops the section's PSObject references once the server has been built from
                // them.
                dict.Clear();

                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: Parsed " + (server == null ? "no" : "an") + " Exchange Server details object from target " + targetFqdn + ".");
                return server;
            }

            Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                "Scan Exchange: No usable Exchange Server details found on target: " + targetFqdn + " using credential: " + secureCredentials[0].PlainUserName + ".");

            return null;
        }

        /// <summary>
        /// Fills server.Mailboxes, then enriches the mailboxes with detail rows, journal recipients
        /// and OWA/ActiveSync flags. Several script variants are tried in turn, and the first one
        /// whose mailbox section is non-empty is used.
        /// </summary>
        public void ScanAndParseMailboxes(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result)
        {
            var dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeMailboxesScript, result);
            // The first script must yield both the mailbox list and the 'Exchange Mailbox' detail
            // section; if either is missing or empty, the second script is run.
            if (!dict.ContainsKey("Scripts.ExchangeMailboxesScript") || dict["Scripts.ExchangeMailboxesScript"].Count <= 0 ||
                !dict.ContainsKey("Exchange Mailbox") || dict["Exchange Mailbox"].Count <= 0)
            {
                dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeMailboxesScript2, result);
                // From here on only the mailbox list section is checked, so a fallback script that
                // returns mailboxes without the detail section is accepted.
                if (!dict.ContainsKey("Scripts.ExchangeMailboxesScript") || dict["Scripts.ExchangeMailboxesScript"].Count <= 0)
                {
                    dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeMb7MailboxesScript, result);
                    if (!dict.ContainsKey("Scripts.ExchangeMailboxesScript") || dict["Scripts.ExchangeMailboxesScript"].Count <= 0)
                    {
                        dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeMbl7MailboxesScript, result);
                    }
                }
            }
            // Mailboxes are parsed only from the dictionary of whichever script ran last.
            if (dict.ContainsKey("Scripts.ExchangeMailboxesScript") && dict["Scripts.ExchangeMailboxesScript"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Exchange Mailboxes fetched. Parsing details.");
                // Replaces any list already on server; the parser leaves out mailboxes that have
                // no Database value.
                server.Mailboxes = ParseMailboxObjects(dict["Scripts.ExchangeMailboxesScript"], server.Id);
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    string.Format("Scan Exchange: Parsed {0} items from {1} list.", server.Mailboxes.Count, "Scripts.ExchangeMailboxesScript"));
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: No mailboxes found on target: " + targetFqdn + " using credential: " +
                    secureCredentials[0].PlainUserName + ".");
            }

            // Detail rows are attached to the mailboxes parsed above by Identity, so this step
            // must follow the list parse.
            if (dict.ContainsKey("Exchange Mailbox") && dict["Exchange Mailbox"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Exchange Mailboxes details fetched. Parsing details.");

                ParseMailboxDetailObjects(dict["Exchange Mailbox"], server.Mailboxes);

            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: No mailbox details found on target: " + targetFqdn + " using credential: " +
                    secureCredentials[0].PlainUserName + ".");
            }

            // The mailbox dictionary is no longer needed; the statistics calls below fill their
            // own dictionaries.
            dict.Clear();
            // Primary statistics script. If its 'MB7ExchangeMailboxStatisticsScript' section is
            // absent or empty, MailboxStatisticsScript is tried as the only fallback.
            var dictStatistics = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeMailboxStatisticsScript, result);
            if (!dictStatistics.ContainsKey("MB7ExchangeMailboxStatisticsScript") ||
                dictStatistics["MB7ExchangeMailboxStatisticsScript"].Count <= 0)
            {
                dictStatistics = Connect(psRunner, targetFqdn, secureCredentials, Scripts.MailboxStatisticsScript,
                    result);
            }

            // Always run, whichever statistics script succeeded; its section supplies the rows
            // that map databases to journal recipients.
            var dictMailboxSize = Connect(psRunner, targetFqdn, secureCredentials,
                Scripts.AllMailboxStatisticsScript,
                result);
            // Both sections must be non-empty. If either is missing, no mailbox gets a journal
            // recipient or an OWA/ActiveSync flag.
            if (dictStatistics.ContainsKey("MB7ExchangeMailboxStatisticsScript") &&
                dictStatistics["MB7ExchangeMailboxStatisticsScript"].Count > 0 &&
                dictMailboxSize.ContainsKey("AllMailboxStatisticsScript") &&
                dictMailboxSize["AllMailboxStatisticsScript"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Exchange Mailboxes Statistics details fetched. Parsing details.");
                // Argument order matters: the AllMailboxStatisticsScript rows are matched against
                // mailbox databases, and the MB7 rows against mailbox identities.
                ParseOWAActiveSyncDetailObjects(dictMailboxSize["AllMailboxStatisticsScript"],
                    dictStatistics["MB7ExchangeMailboxStatisticsScript"],
                    server.Mailboxes);
                dictStatistics.Clear();
                dictMailboxSize.Clear();
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Exchange Mailboxes Statistics details finished.");
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: No mailbox statistics details found on target: " + targetFqdn +
                    " using credential: " + secureCredentials[0].PlainUserName + ".");
            }
        }


        /// <summary>
        /// Fills server.Users from the 'Exchange User' section. Must run before groups and
        /// licenses, which look users up by name.
        /// </summary>
        public void ScanAndParseUsers(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result)
        {
            var dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeUsersScript, result);
            if (!dict.ContainsKey("Exchange User") || dict["Exchange User"].Count <= 0)
            {
                // The directory entry script is tried only when the first script returns no
                // 'Exchange User' rows; its rows are read under the same section name.
                dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeDirectoryEntry, result);
            }
            if (dict.ContainsKey("Exchange User") && dict["Exchange User"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: Exchange Users details fetched");

                // Replaces server.Users; the parser drops rows that yield no Name.
                server.Users = ParseUserObjects(dict["Exchange User"], server.Id);

                dict.Clear();

                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, string.Format("Scan Exchange: Parsed {0} items from {1} list.", server.Users.Count, "Exchange User"));
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: No users found on target: " + targetFqdn + " using credential: " + secureCredentials[0].PlainUserName + ".");
            }
        }

        /// <summary>
        /// Fills server.Groups from the 'Exchange Group' section, with one fallback script.
        /// Membership is resolved against server.Users, so users should already be parsed.
        /// </summary>
        public void ScanAndParseGroups(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result)
        {
            var dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeGroupsScript, result);

            if (!dict.ContainsKey("Exchange Group") || dict["Exchange Group"].Count <= 0)
            {
                // Runs only when the first script gave no group rows; a failed first run counts
                // the same, because Connect then returns an empty dictionary.
                dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeGroupsScript2, result);
            }

            if (dict.ContainsKey("Exchange Group") && dict["Exchange Group"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: Exchange Groups details fetched. Parsing.");

                // Passing server.Users lets member names be linked to user objects; names that
                // match no user can still be linked to other groups.
                server.Groups = ParseGroupObjects(dict["Exchange Group"], server.Users, server.Id);

                dict.Clear();

                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, string.Format("Scan Exchange: Parsed {0} items from {1} list.", server.Groups.Count, "Exchange Group"));
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: No groups found on target: " + targetFqdn + " using credential: " + secureCredentials[0].PlainUserName + ".");
            }
        }

        /// <summary>
        /// Fills server.Licenses from the 'Exchange License' section; there is no fallback script.
        /// </summary>
        public void ScanAndParseLicenses(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result)
        {
            var dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeLicensesScript, result);

            if (dict.ContainsKey("Exchange License") && dict["Exchange License"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Exchange Licenses details fetched. Parsing.");


                // The 'Exchange License Detail' section is read without a key check. If a run
                // returns licenses but no detail section, the indexer throws KeyNotFoundException,
                // and ScanAndParseExchange catches it and records it as a license error.
                server.Licenses = ParseLicensesObjects(dict["Exchange License Detail"], dict["Exchange License"],
                    server.Users, server.Id);

                dict.Clear();

                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    string.Format("Scan Exchange: Parsed {0} items from {1} list.", server.Licenses.Count, "Exchange License Detail"));
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: No licenses found on target: " + targetFqdn + " using credential: " +
                    secureCredentials[0].PlainUserName + ".");
            }
        }

        /// <summary>
        /// Fills server.ActiveSyncDevices, trying four device scripts in turn until one yields a
        /// non-empty 'Exchange Active Sync Device' section.
        /// </summary>
        public void ScanAndParseMobileDevices(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result)
        {

            var dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeActiveSyncDevicesScript, result);
            if (!dict.ContainsKey("Exchange Active Sync Device") || dict["Exchange Active Sync Device"].Count <= 0)
            {
                // Each fallback runs only when the previous script gave no device rows; a failed
                // run counts the same, since Connect then returns an empty dictionary.
                dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.ExchangeActiveSyncDevicesWithNotificationEmailScript, result);
                if (!dict.ContainsKey("Exchange Active Sync Device") || dict["Exchange Active Sync Device"].Count <= 0)
                {
                    dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.MbExchangeActiveSyncDevicesScript, result);
                    if (!dict.ContainsKey("Exchange Active Sync Device") || dict["Exchange Active Sync Device"].Count <= 0)
                    {
                        dict = Connect(psRunner, targetFqdn, secureCredentials, Scripts.MblExchangeActiveSyncDevicesScript, result);
                    }
                }
            }
            if (dict.ContainsKey("Exchange Active Sync Device") && dict["Exchange Active Sync Device"].Count > 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: Exchange ActiveSyncDevices details fetched.");

                // Replaces server.ActiveSyncDevices; the parser drops rows that yield no Guid.
                server.ActiveSyncDevices = ParseActiveSyncDeviceObject(dict["Exchange Active Sync Device"], server.Id);

                dict.Clear();

                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, string.Format("Scan Exchange: Parsed {0} items from {1} list.", server.ActiveSyncDevices.Count, "Exchange Active Sync Device"));
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, "Scan Exchange: No licenses found on target: " + targetFqdn + " using credential: " + secureCredentials[0].PlainUserName + ".");
            }
        }



        /// <summary>
        /// Inventories one host. Tries each usable credential until the server details script
        /// succeeds, then runs every stage with that credential and stores the server in the
        /// result. Always returns a result, with any errors and the elapsed whole seconds recorded
        /// on it.
        /// </summary>
        public ExchangeScanResult ScanAndParseExchange(string assetFqdn, List<SystemCredential> credentials)
        {
            var stopWatch = Stopwatch.StartNew();
            var exchangeResult = new ExchangeScanResult();

            // An empty list returns at once with a single target error; ScanTime is not set on
            // this path.
            if (credentials.Count == 0)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Aborting scanning. No credentials" + assetFqdn + "\".");
                // Return default result on invalid Credentials
                exchangeResult.ScanningTargetErrors.Add("No credentials for the scanning target");
                return exchangeResult;
            }

            // Becomes true only when a server object was parsed; it decides whether the generic
            // connection error is added at the end.
            var responded = false;


            foreach (var sc in credentials)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Test credential \"" + sc.Name + "\" on computer with FQDN : \"" + assetFqdn + "\".");


                if (string.IsNullOrEmpty(sc.Username) || string.IsNullOrEmpty(sc.Password))
                {
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                        "Scan Exchange: Invalid or missing credentials type and/or username/password. Ignorning.");
                    continue;
                }

                // Each credential gets its own runner, which every stage below shares for that
                // credential.
                var psRunner = new PsRunner();

                // The credential is wrapped as SecureString values for each attempt; these are
                // disposed below after a successful scan.
                var secureCredentials = new List<SecureCredentials>
                {
                    new SecureCredentials(sc.Username.StringToSecureString(), sc.Password.StringToSecureString())
                };
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Scan Exchange: Checking Exchange Server via remote shell for server: " + assetFqdn + ".");


                psRunner.LogRemoteShellDetails(assetFqdn, secureCredentials);

                try
                {
                    // Get Exchange details
                    var server = ScanAndParseExchangeServer(assetFqdn, secureCredentials, psRunner, exchangeResult);

                    // A null server means the details section was missing or had no name. The loop
                    // then moves on to the next credential without running the other stages.
                    if (server != null)
                    {
                        try
                        {
                            // Stages run in this order because groups and licenses resolve names
                            // against server.Users. Each stage sits in its own try, so a failing
                            // stage only adds an error entry and the remaining stages still run.
                            ScanAndParseMailboxes(assetFqdn, secureCredentials, psRunner, server, exchangeResult);
                        }
                        catch (Exception e)
                        {
                            LogMessage(e, "Error when trying to detect Exchange Mailboxes on target: " + assetFqdn + ".", result: exchangeResult);
                        }

                        try
                        {
                            // Must come before groups and licenses, which read server.Users.
                            ScanAndParseUsers(assetFqdn, secureCredentials, psRunner, server, exchangeResult);
                        }
                        catch (Exception e)
                        {
                            LogMessage(e, "Error when trying to detect Exchange Users on target: " + assetFqdn + ".", result: exchangeResult);
                        }

                        try
                        {
                            ScanAndParseGroups(assetFqdn, secureCredentials, psRunner, server, exchangeResult);
                        }
                        catch (Exception e)
                        {
                            LogMessage(e, "Error when trying to detect Exchange Groups on target: " + assetFqdn + ".", result: exchangeResult);
                        }

                        try
                        {
                            ScanAndParseLicenses(assetFqdn, secureCredentials, psRunner, server, exchangeResult);
                        }
                        catch (Exception e)
                        {
                            LogMessage(e, "Error when trying to detect Exchange Licenses on target: " + assetFqdn + ".", result: exchangeResult);
                        }

                        try
                        {
                            ScanAndParseMobileDevices(assetFqdn, secureCredentials, psRunner, server, exchangeResult);
                        }
                        catch (Exception e)
                        {
                            LogMessage(e, "Error when trying to detect Exchange Licenses on target: " + assetFqdn + ".", result: exchangeResult);
                        }

                        // ensure clear credentials are clear in memeory

                        secureCredentials.ForEach(e => e.Dispose());

                        // clear the scanning target error as we have a successfull scan
                        exchangeResult.ScanningTargetErrors.Clear();

                        // Server is set only here, so a result without a server always carries at
                        // least one target error.
                        exchangeResult.Server = server;


                        responded = true;

                        Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                            "Scan Exchange: Exchange Server succesfully detected using credential \"" + sc.Username + "\" on computer with FQDN : \"" + assetFqdn + "\".");

                        // Stops after the first credential that produced a server; the remaining
                        // credentials are not tried.
                        break;
                    }
                }
                catch (Exception e)
                {
                    // Failures while fetching server details land here and are recorded, and the
                    // loop continues with the next credential.
                    LogMessage(e, "Error when connecting remote shell to host of FQDN: " + assetFqdn + ".", result: exchangeResult);
                }
            }


            // Also reached when every credential was skipped for lacking a username or password.
            if (!responded)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Credentials incorrect or could not connect");

                // set scanning target error
                exchangeResult.ScanningTargetErrors.Add("Credentials incorrect or could not connect");
            }

            stopWatch.Stop();
            // Integer division truncates to whole seconds: 2,999 ms gives 2, and 999 ms gives 0.
            var time = (int)(stopWatch.ElapsedMilliseconds / 1000);
            Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, string.Format("Scan Exchange: Time in seconds for scanning host {1} is {0}", time, assetFqdn));
            exchangeResult.ScanTime = time;
            return exchangeResult;
        }

        #region private functions

        /// <summary>
        /// Runs a script and splits its flat output into named sections. A row carrying an
        /// IsObjectName property starts a section named by its Value property, and every following
        /// row belongs to that section until the next header. Keys compare case-insensitively. On a
        /// null result or a non-success status, the error is added to result.ScanningTargetErrors
        /// and an empty dictionary is returned.
        /// </summary>
        private static Dictionary<string, List<PSObject>> Connect(PsRunner psRunner, string targetFqdn, IList<SecureCredentials> secureCredentials, string options, ExchangeScanResult result)
        {
            var returnValue = new Dictionary<string, List<PSObject>>(StringComparer.InvariantCultureIgnoreCase);

            // determine first line of Options command:
            var sr = new StringReader(options);
            // Only the first line of the script text is used, to name the command in log and error
            // messages.
            var firstLine = sr.ReadLine();

            var log = psRunner.ConnectAndExecute(targetFqdn, secureCredentials, options);


            if (log == null)
            {
                result.ScanningTargetErrors.Add("Unknown error when invoking command: " + targetFqdn + " for command: " + firstLine + ".");
                return returnValue;
            }
            if (log.Status == PsTaskStatus.Success)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    string.Format("Scan Exchange: Invoke commmand on host: {0} result: {1} found {2} items.", targetFqdn, firstLine, log.Items.Count));

                // Stays null until the first header, so rows that arrive before any header are
                // discarded.
                List<PSObject> current = null;
                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (var row in log.Items)
                {
                    // Header rows are recognised by the exact, case-sensitive property name
                    // IsObjectName.
                    if (row.Properties.Any(e => e.Name.Equals("IsObjectName")))
                    {
                        // this is the new header line
                        // Set a new List<PSObject> as current
                        // Get the name by casting e.Value cast to a string, then store it in doctionary as new current
                        var value = row.Properties.First(e => e.Name.Equals("Value")).Value;
                        // A header whose Value is null still starts a new list but is not added to
                        // the dictionary, so the rows under it are dropped.
                        current = new List<PSObject>();
                        if (value != null)
                        {
                            var header = value.ToString();

                            // Dictionary.Add throws ArgumentException when the same header,
                            // ignoring case, appears twice in one output; the exception leaves
                            // Connect and is handled by the caller.
                            returnValue.Add(header, current);
                        }
                    }
                    else
                    {
                        // This is not the header, continue adding the row to the current list
                        current?.Add(row);
                    }
                }
            }
            else
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    string.Format("Scan Exchange: Scan failed with status {0}, error was: {1}.", log.Status, log.ErrorMessage));
                // set scanning target error
                result.ScanningTargetErrors.Add(string.Format("Scan failed with status {0}, error was: {1}.", log.Status, log.ErrorMessage));
            }

            return returnValue;
        }

        /// <summary>
        /// Selects one server row and copies its properties onto a new ExchangeServer. Returns null
        /// for an empty target name, an empty list, or a result without Name.
        /// </summary>
        private static ExchangeServer ParseServerDetailsObject(string targetFqdn, IReadOnlyList<PSObject> dicList)
        {
            if (string.IsNullOrEmpty(targetFqdn))
                return null;

            if (dicList.Count <= 0)
                return null;

            // Sometimes Microsoft makes the output return more than one object, which kills this parser. The correct server should be selected:
            PSObject serverObject = null;
            // With several rows, a row is chosen when the lowercased target contains its FQDN. The
            // loop does not stop at a match, so the last matching row wins: target
            // 'ex02.corp.local' with rows 'ex01.corp.local' and 'ex02.corp.local' picks the
            // second.
            if (dicList.Count > 1)
            {
                foreach (var candidate in dicList)
                {
                    if (candidate.Properties[@"FQDN"]?.Value != null)
                    {
                        if (targetFqdn.ToLowerInvariant().Contains(candidate.Properties[@"FQDN"].Value.ToString().ToLowerInvariant()))
                        {
                            serverObject = candidate;
                        }
                    }
                }
            }

            // If the loop above fails to find the server, take the first one.
            if (serverObject == null)
            {
                // Used when there is only one row or when no row's FQDN matched.
                serverObject = dicList[0];
            }

            var server = new ExchangeServer();
            try
            {
                // A failure while copying is logged without a result, so it adds no target error;
                // the partly filled server is still checked by name below.
                SetPropertiesFromPsObject(server, serverObject, new[] { "Walk", "GetType" });
            }
            catch (Exception e)
            {
                LogMessage(e, "Error parsing the Exchange Server details object.");
            }

            // Name is the acceptance test: a server without one is treated as not found.
            return string.IsNullOrEmpty(server.Name) ? null : server;
        }

        /// <summary>
        /// Builds one ExchangeUser per row and keeps only rows that yield a Name. A row that throws
        /// is logged and skipped, and the remaining rows are still parsed.
        /// </summary>
        private static List<ExchangeUser> ParseUserObjects(IEnumerable<PSObject> dicList, int serverId)
        {
            var returnValue = new List<ExchangeUser>();
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var userObject in dicList)
            {
                try
                {
                    // GroupMembers starts empty so that group parsing can append links to it.
                    var user = new ExchangeUser { GroupMembers = new List<ExchangeGroupMember>() };
                    SetPropertiesFromPsObject(user, userObject, new[] { "Walk" }, ExchangeUserType);


                    if (!string.IsNullOrEmpty(user.Name))
                    {
                        user.ServerId = serverId;
                        returnValue.Add(user);
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange user details objects.");
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Works in two passes: the first creates every named group, and the second links members,
        /// so a member group listed after its parent can still be found.
        /// </summary>
        private static List<ExchangeGroup> ParseGroupObjects(IReadOnlyCollection<PSObject> dicList, IReadOnlyCollection<ExchangeUser> users, int serverId)
        {
            var returnValue = new List<ExchangeGroup>();
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var groupObject in dicList)
            {
                try
                {
                    // Both member lists start empty; the second pass appends to them.
                    var group = new ExchangeGroup { GroupMembers = new List<ExchangeGroupMember>(), ChildGroupMembers = new List<ExchangeGroupMember>() };
                    SetPropertiesFromPsObject(group, groupObject, new[] { "Walk" }, ExchangeGroupType);


                    // Groups without a Name are dropped, so member rows that name them later find
                    // nothing.
                    if (!string.IsNullOrEmpty(group.Name))
                    {
                        group.ServerId = serverId;
                        returnValue.Add(group);
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange group details objects.");
                }

            }
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var groupObject in dicList)
            {
                // ParseGroupMemberObjects catches its own exceptions, so one bad row does not stop
                // the rest.
                ParseGroupMemberObjects(groupObject, returnValue, users);
            }

            return returnValue;
        }

        /// <summary>
        /// Links the members of one group row. The group is found by its Name value,
        /// case-insensitively. Each member name is matched first against users and then against
        /// groups, and names that match neither are ignored.
        /// </summary>
        private static void ParseGroupMemberObjects(PSObject groupObject, IReadOnlyCollection<ExchangeGroup> groups, IReadOnlyCollection<ExchangeUser> users)
        {
            try
            {
                // Members are searched by name case-insensitively here, unlike Connect's header
                // test.
                var prop = groupObject.Members.FirstOrDefault(e => string.Equals(e.Name, "Name", StringComparison.InvariantCultureIgnoreCase));
                if (prop?.Value == null)
                    return;

                var name = prop.Value.ToString();

                // If two groups share a name, the first one in the list receives the members.
                var group = groups.FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.InvariantCultureIgnoreCase));
                if (group == null)
                    return;

                var groupMembers = groupObject.Members.FirstOrDefault(e => string.Equals(e.Name, "GroupMembers", StringComparison.InvariantCultureIgnoreCase));
                if (groupMembers?.Value == null)
                    return;

                // GroupMembers must wrap an ArrayList; any other shape throws InvalidCastException
                // before any member is added, and the error is logged.
                foreach (var gm in ((System.Collections.ArrayList)((PSObject)groupMembers.Value).BaseObject))
                {
                    // A fresh ExchangeGroupMember is created for every name. When the name
                    // matches, the same instance goes to both sides, so the user or child group
                    // and the parent share one link; for an unmatched name it stays unused.
                    var groupMember = new ExchangeGroupMember();
                    var user = users.FirstOrDefault(e => string.Equals(e.Name, gm?.ToString(), StringComparison.InvariantCultureIgnoreCase));
                    if (user != null)
                    {
                        user.GroupMembers.Add(groupMember);
                        group.GroupMembers.Add(groupMember);
                    }
                    else
                    {
                        var childGroup = groups.FirstOrDefault(e => string.Equals(e.Name, gm?.ToString(), StringComparison.InvariantCultureIgnoreCase));

                        if (childGroup != null)
                        {
                            // A nested group records the link in its own ChildGroupMembers, while
                            // the parent sees it in GroupMembers just as it sees a user.
                            childGroup.ChildGroupMembers.Add(groupMember);
                            group.GroupMembers.Add(groupMember);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LogMessage(e, "Error parsing one of the Exchange group member details objects.");
            }
        }

        /// <summary>
        /// Builds mailboxes from list rows. Only mailboxes with a Database value are kept, and each
        /// gets its SMTP addresses from the EmailAddresses text.
        /// </summary>
        private static List<ExchangeMailbox> ParseMailboxObjects(IEnumerable<PSObject> dicList, int serverId)
        {
            var returnValue = new List<ExchangeMailbox>();
            foreach (var mailboxObject in dicList)
            {
                try
                {
                    var mb = new ExchangeMailbox
                    {
                        Statistics = new List<ExchangeMailboxStatistics>(),
                        Addresses = new List<ExchangeMailboxAddress>()
                    };
                    SetPropertiesFromPsObject(mb, mailboxObject, new[] { "Walk" }, ExchangeMailboxType);


                    var prop = mailboxObject.Members.FirstOrDefault(e => string.Equals(e.Name, "EmailAddresses", StringComparison.InvariantCultureIgnoreCase));
                    if (prop?.Value != null)
                    {
                        var smtpAddresses = prop.Value.ToString();
                        if (!string.IsNullOrEmpty(smtpAddresses))
                        {
                            foreach (var addr in smtpAddresses.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                // Splitting on every ':' keeps, as the address, only the text
                                // between the prefix and the next colon.
                                var value = addr.Split(':');
                                // smtp is the primary email address
                                if (value.Length > 1 &&
                                    string.Equals(value[0], "smtp", StringComparison.InvariantCultureIgnoreCase) &&
                                    mb.Addresses.All(a => a.Address != value[1]))
                                {
                                    // Duplicates are found with an ordinal comparison, so
                                    // addresses that differ only in case are both kept.
                                    mb.Addresses.Add(new ExchangeMailboxAddress { Address = value[1] });
                                }
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(mb.DisplayName))
                    {
                        // Mailboxes without a display name get this fixed label rather than
                        // staying empty.
                        mb.DisplayName = "Connection Mailbox";
                    }

                    // Database is the acceptance test: rows without it are dropped even when other
                    // fields were filled.
                    if (!string.IsNullOrEmpty(mb.Database))
                    {
                        mb.ServerId = serverId;
                        returnValue.Add(mb);
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange mailboxes details objects.");
                }

            }
            return returnValue;
        }

        /// <summary>
        /// Turns each detail row into an ExchangeMailboxStatistics and appends it to the mailbox
        /// with the same Identity; rows with no matching mailbox are dropped.
        /// </summary>
        private static void ParseMailboxDetailObjects(IEnumerable<PSObject> dicList, IReadOnlyCollection<ExchangeMailbox> mailboxes)
        {
            foreach (var statisticsObject in dicList)
            {
                try
                {
                    var statistics = new ExchangeMailboxStatistics();

                    // MailboxStatistics is named in the list handed to SetPropertiesFromPsObject
                    // and is read by hand below to get the byte count.
                    SetPropertiesFromPsObject(statistics, statisticsObject, new[] { "Walk", "IMAP", "MailboxStatistics" }, ExchangeMailboxStatisticsType);

                    // get size of mailbox
                    var sizeObject = statisticsObject.Members.FirstOrDefault(e => string.Equals(e.Name, "MailboxStatistics", StringComparison.InvariantCultureIgnoreCase));
                    if (sizeObject?.Value != null)
                    {
                        // eg: "133.7 MB (140,202,059 bytes)"
                        var name = sizeObject.Value.ToString();
                        // For '133.7 MB (140,202,059 bytes)', '(' sits at index 9 and the text
                        // after it is '140,202,059 bytes)'. The part before its first space is
                        // '140,202,059', and removing the commas gives a TotalBytes of 140202059.
                        if (!string.IsNullOrEmpty(name) && name.Length > 3)
                        {
                            int parenthesesLocationLeft = name.IndexOf('(');
                            int parenthesesLocationRight = name.IndexOf(')');
                            // Needs '(' after the first character and before ')'; otherwise
                            // TotalBytes is left unset.
                            if ((parenthesesLocationLeft > 0) && (parenthesesLocationRight > 0) && (parenthesesLocationLeft < parenthesesLocationRight))
                            {
                                string sizeItem = name.Substring(parenthesesLocationLeft + 1);
                                if (sizeItem.IndexOf(' ') > 0)
                                {
                                    // long.Parse throws on text that is not a plain number once
                                    // commas and quotes are removed; the row is then logged and no
                                    // statistics are attached for it.
                                    statistics.TotalBytes = long.Parse(sizeItem.Substring(0, sizeItem.IndexOf(' ')).Replace(",", string.Empty).Replace("\"", string.Empty));
                                }
                            }
                        }
                    }

                    // Identity is compared with ordinal string equality, and only the first
                    // matching mailbox receives the entry.
                    mailboxes.FirstOrDefault(m => m.Identity == statistics.Identity)?.Statistics.Add(statistics);
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange mailbox details objects.");
                }

            }
        }

        /// <summary>
        /// Builds licenses and, for those whose UnitLabel is 'Mailbox', also resolves licensed
        /// users from the detail rows. A license is kept only when ProductName, UnitLabel and
        /// LicenseName are all non-empty.
        /// </summary>
        private static List<ExchangeLicense> ParseLicensesObjects(IEnumerable<PSObject> dictList, IReadOnlyCollection<PSObject> dictListDetails, IReadOnlyCollection<ExchangeUser> users, int serverId)
        {
            var returnValue = new List<ExchangeLicense>();
            foreach (var licenseObject in dictList)
            {
                try
                {
                    var license = new ExchangeLicense { Users = new List<ExchangeUser>() };
                    SetPropertiesFromPsObject(license, licenseObject, new[] { "Walk" }, ExchangeLicenseType);


                    // Only mailbox-unit licenses get users; every other license keeps the empty
                    // list set above.
                    if (string.Equals(license.UnitLabel, "Mailbox", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ParseExchangeLicenseDetailObjects(dictListDetails, license, users);
                    }

                    if (!string.IsNullOrEmpty(license.ProductName) && !string.IsNullOrEmpty(license.UnitLabel) &&
                        !string.IsNullOrEmpty(license.LicenseName))
                    {
                        license.ServerId = serverId;
                        returnValue.Add(license);
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange licenses details objects.");
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Replaces license.Users with the users named in detail rows whose Walk value is
        /// 'UserListDescription'. Names are matched case-insensitively against the parsed users,
        /// and unknown names are skipped. Every mailbox license reads the same detail rows, so all
        /// such licenses end up with the same user list.
        /// </summary>
        private static void ParseExchangeLicenseDetailObjects(IEnumerable<PSObject> dictList, ExchangeLicense license, IReadOnlyCollection<ExchangeUser> users)
        {
            // first filter list to only user objects
            var dictUsers = dictList.Where(e => string.Equals(string.Format("{0}", e.Properties[@"Walk"]?.Value), "UserListDescription", StringComparison.InvariantCultureIgnoreCase)).ToList();

            var licensedUsers = new List<ExchangeUser>();
            foreach (var userObject in dictUsers)
            {
                try
                {
                    var userName = userObject.Members.FirstOrDefault(e => string.Equals(e.Name, "UserName", StringComparison.InvariantCultureIgnoreCase));
                    if (userName?.Value == null)
                        continue;

                    var name = userName.Value.ToString();
                    if (string.IsNullOrEmpty(name))
                        continue;

                    var user = users.FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.InvariantCultureIgnoreCase));
                    if (user != null)
                    {
                        // A user named in two rows is added twice; the list is not de-duplicated.
                        licensedUsers.Add(user);
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange licenses details objects.");
                }
            }

            license.Users = licensedUsers;
        }

        /// <summary>
        /// dictDatabases maps databases to journal recipients. dictMailboxFlags carries the per-mailbox OWA and
        /// ActiveSync flags.
        /// </summary>
        private static void ParseOWAActiveSyncDetailObjects(
            IEnumerable<PSObject> dictDatabases,
            IEnumerable<PSObject> dictMailboxFlags,
            IReadOnlyCollection<ExchangeMailbox> mailboxes)
        {
            // fill in all journal recipients:
            foreach (var row in dictDatabases)
            {
                // Rows missing PrimarySmtpAddress or Identity, or with empty values, are skipped.
                try
                {
                    var name = row.Members.FirstOrDefault(e => string.Equals(e.Name, "PrimarySmtpAddress", StringComparison.InvariantCultureIgnoreCase));
                    if (name?.Value == null)
                        continue;

                    var nameValue = name.Value.ToString();
                    if (string.IsNullOrEmpty(nameValue))
                        continue;

                    var identity = row.Members.FirstOrDefault(e => string.Equals(e.Name, "Identity", StringComparison.InvariantCultureIgnoreCase));
                    if (identity?.Value == null)
                        continue;

                    var identityValue = identity.Value.ToString();
                    if (string.IsNullOrEmpty(identityValue))
                        continue;

                    // Identity here holds a database name. Every mailbox on that database,
                    // compared case-insensitively, gets the row's address as JournalRecipient, and
                    // a later row for the same database overwrites it.
                    foreach (var mailbox in mailboxes.Where(m => string.Equals(m.Database, identityValue, StringComparison.InvariantCultureIgnoreCase)).ToList())
                    {
                        mailbox.JournalRecipient = nameValue;
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange mailbox OWA and ActiveSync details objects.");
                }
            }

            // fill in all OWA and ActiveSync Enabled:
            foreach (var row in dictMailboxFlags)
            {
                try
                {
                    var identity = row.Members.FirstOrDefault(e => string.Equals(e.Name, "Identity", StringComparison.InvariantCultureIgnoreCase));
                    if (identity?.Value == null || string.IsNullOrEmpty(identity.Value.ToString()))
                        continue;

                    var owaEnabled = row.Members.FirstOrDefault(e => string.Equals(e.Name, "OWAEnabled", StringComparison.InvariantCultureIgnoreCase));
                    var activeSyncEnabled = row.Members.FirstOrDefault(e => string.Equals(e.Name, "ActiveSyncEnabled", StringComparison.InvariantCultureIgnoreCase));

                    // A row with neither flag is skipped; a row with one flag updates only that
                    // flag.
                    if (owaEnabled?.Value == null && activeSyncEnabled?.Value == null)
                        continue;

                    var owa = owaEnabled?.Value == null ? null : owaEnabled.Value.ToString();
                    var activeSync = activeSyncEnabled?.Value == null ? null : activeSyncEnabled.Value.ToString();

                    // Unlike the database match above, mailbox identity is compared ordinally, so
                    // case must agree.
                    var matchingMailboxes = mailboxes.Where(m => m.Identity == identity.Value.ToString()).ToList();
                    if (!string.IsNullOrEmpty(owa))
                    {
                        foreach (var mailbox in matchingMailboxes)
                        {
                            // bool.Parse accepts 'True' or 'False' in any case and throws on other
                            // text, and the row is then logged. If OWAEnabled parsed but
                            // ActiveSyncEnabled throws, the OWA values already set remain.
                            mailbox.OWAEnabled = bool.Parse(owa);
                        }
                    }
                    if (!string.IsNullOrEmpty(activeSync))
                    {
                        foreach (var mailbox in matchingMailboxes)
                        {
                            mailbox.ActiveSyncEnabled = bool.Parse(activeSync);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange mailbox OWA and ActiveSync details objects.");
                }
            }
        }

        /// <summary>
        /// Builds ActiveSync devices and keeps only rows that yield a Guid.
        /// </summary>
        private static List<ExchangeActiveSyncDevice> ParseActiveSyncDeviceObject(IEnumerable<PSObject> dictList, int serverId)
        {
            var returnValue = new List<ExchangeActiveSyncDevice>();
            foreach (var deviceObject in dictList)
            {
                try
                {
                    var active = new ExchangeActiveSyncDevice();
                    SetPropertiesFromPsObject(active, deviceObject, new[] { "Walk" }, ExchangeActiveSyncDeviceType);

                    if (!string.IsNullOrEmpty(active.Identity))
                    {
                        // Mailbox is the text before the first backslash of Identity, so
                        // 'user1\devices\phone' gives 'user1'; without a backslash the whole
                        // Identity is used.
                        active.Mailbox = active.Identity.Split('\\')[0];
                    }
                    if (active.Guid.HasValue)
                    {
                        if (string.IsNullOrEmpty(active.DeviceFriendlyName))
                        {
                            // Falls back to Name when the device has no friendly name.
                            active.DeviceFriendlyName = active.Name;
                        }
                        active.ServerId = serverId;
                        returnValue.Add(active);
                    }
                }
                catch (Exception e)
                {
                    LogMessage(e, "Error parsing one of the Exchange ActiveSync device details objects.");
                }

            }
            return returnValue;
        }
        /// <summary>
        /// Records messageToLog in result, when one is given, before the exception text is
        /// appended. The result therefore holds only the short context, while the log line also
        /// carries the exception and inner exception messages joined by '; ', e.g. 'Error X' with
        /// exception 'Timeout' logs 'Error X; Timeout'.
        /// </summary>
        public static void LogMessage(Exception e, String messageToLog, ExchangeScanResult result=null, LogLevel logLevel = LogLevel.ERROR)
        {
            result?.ScanningTargetErrors.Add(messageToLog);
            if (e.Message != null)
            {
                messageToLog = messageToLog + "; " + e.Message;
            }
            if (e.InnerException?.Message != null)
            {
                messageToLog = messageToLog + "; " + e.InnerException.Message;
            }

            Logging.LogSection(LogSection.ScanExchange, logLevel, messageToLog);
        }
        /// <summary>
        /// Probes each usable credential against asset.FQDN. Returns the first item of the first
        /// successful run as the endpoint name, or null when no credential succeeds.
        /// </summary>
        private string GetValidRemoteShellFqdn(Asset asset, List<SystemCredential> credentials)
        {
            PsRunner psRunner;
            List<SecureCredentials> secureCredentials;
            string fqdn = null;
            foreach (var sc in credentials)
            {
                Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                    "Exchange Scan: Test credential \"" + sc.Name + "\" on computer with FQDN : \"" + asset.FQDN + "\".");

                if (string.IsNullOrEmpty(sc.Username) || string.IsNullOrEmpty(sc.Password))
                {
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                        "Exchange Scan: Invalid or missing credentials type and/or username/password. Ignorning.");
                    continue;
                }

                psRunner = new PsRunner();

                secureCredentials = new List<SecureCredentials>
                {
                    new SecureCredentials(sc.Username.StringToSecureString(), sc.Password.StringToSecureString())
                };

                try
                {
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                        "Exchange Scan: Checking Exchange Server via remote shell for server: " + asset.FQDN + ".");

                    psRunner.LogRemoteShellDetails(asset.FQDN, secureCredentials);
                    PsScriptResult log;
                    // The 'ralvorix-run-script' app setting must equal 'true' exactly,
                    // case-sensitive, to select ExchangeCheckTestScript; any other value or a
                    // missing key uses KeepWinRMAlive.
                    if (System.Configuration.ConfigurationManager.AppSettings["ralvorix-run-script"] != null && System.Configuration.ConfigurationManager.AppSettings["ralvorix-run-script"] == "true")
                    {
                        log = psRunner.ConnectAndExecute(asset.FQDN, secureCredentials, Scripts.ExchangeCheckTestScript);
                    }
                    else
                    {
                        log = psRunner.ConnectAndExecute(asset.FQDN, secureCredentials, Scripts.KeepWinRMAlive);
                    }

                    if (log != null)
                    {
                        if (log.Status.Equals(PsTaskStatus.Success))
                        {
                            // First throws InvalidOperationException on an empty Items list; the
                            // catch below handles it and the next credential is tried. The
                            // endpoint is whatever the first item's ToString returns.
                            fqdn = log.Items?.First()?.ToString();

                            return fqdn;
                        }
                    }


                    // Reached on a null result or a non-success status; with a null result the
                    // message simply ends after the colon.
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING,
                        "Exchange Scan: Connecting to Exchange failed, error message: " + log?.ErrorMessage);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.ScanExchange, LogLevel.WARNING, e,
                        "Error when connecting remote shell to host of FQDN: " + asset.FQDN + ".");
                }
            }

            // Every credential was skipped, failed, or threw.
            return null;
        }

        #endregion
    }
}
