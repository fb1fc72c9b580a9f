/*
 * Keeps the process-wide mail settings as static, individually locked properties and refreshes
 * them from the database in UpdateConfig. That call rebuilds the account lists, retesting accounts
 * that carry a recorded error, and loads general and email settings, the domain, blacklist and
 * attachment filters and the special rules. It then runs the ticket-closing pass, which writes
 * notes and history and queues reminder mails for MailSender. The IMAP, POP3, EWS and SMTP test
 * helpers store failures through LogEmailError in the error dictionaries and the account table,
 * and the next UpdateConfig reads them. SpecialRule objects apply matching actions to tickets, and
 * AutoAssignTicket picks an agent after AssignExclusions has filtered the candidates.
 */
using Ralvorix.Scanning;
using PrineMex.BL.Credentials;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Rebex;
using Rebex.Mail;
using Rebex.Mime;
using Rebex.Mime.Headers;
using Rebex.Net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using Logging = PrineMex.Utilities.Logging.Logging;
using LogLevel = PrineMex.Utilities.Logging.LogLevel;

namespace PrineMex.BL.Mailing
{
    public partial class MailConfig
	{
		/// <summary>
		/// Guards UpdateConfig only. The readonly field holds one boxed bool, and that single
		/// reference serves as the monitor object like any other object.
		/// </summary>
		private static readonly object _lockUpdateConfig = false;

		/// <summary>
		/// Each setting below pairs a backing field with its own lock object, so reading or writing
		/// one value never waits on another. A lock only makes a single read or write atomic. A
		/// caller that reads several properties in a row can still get values from two different
		/// UpdateConfig runs.
		/// </summary>
		private static readonly object _lockServerNameChanged = new object();
		private static bool _serverNameChanged = false;

		/// <summary>
		/// UpdateConfig reads this twice. The check before the account loop sees the value stored
		/// by the previous call. The later check sees the value just read from adminSettings. So a
		/// change between runs can make one call load accounts but skip the rest, or the reverse.
		/// </summary>
		public static bool ServerNameChanged
		{
			get { lock (_lockServerNameChanged) return _serverNameChanged; }
			private set { lock (_lockServerNameChanged) _serverNameChanged = value; }
		}

		private static readonly object _lockClientsAddEmail = new object();
		private static bool _clientsAddEmail = false;

		/// <summary>
		/// Loaded from the adminSettings column optionsLogin, not from a column with this name.
		/// </summary>
		public static bool ClientsAddEmail
		{
			get { lock (_lockClientsAddEmail) return _clientsAddEmail; }
			private set { lock (_lockClientsAddEmail) _clientsAddEmail = value; }
		}

		private static readonly object _lockUseCustomFolder = new object();
		private static bool _useCustomFolder = false;

		/// <summary>
		/// When true, UpdateConfig takes AttachmentsFolder, FolderLogin and FolderPass from
		/// adminSettings. The closing mails then map that folder with these credentials before
		/// adding attachments.
		/// </summary>
		public static bool UseCustomFolder
		{
			get { lock (_lockUseCustomFolder) return _useCustomFolder; }
			private set { lock (_lockUseCustomFolder) _useCustomFolder = value; }
		}

		private static readonly object _lockFolderLogin = new object();
		private static string _folderLogin = string.Empty;

		public static string FolderLogin
		{
			get { lock (_lockFolderLogin) return _folderLogin; }
			private set { lock (_lockFolderLogin) _folderLogin = value; }
		}

		private static readonly object _lockFolderPass = new object();
		private static SecureString _folderPass;

		/// <summary>
		/// Replaced only when the stored key id matches the scan configuration's current credential
		/// hash. Otherwise the value from an earlier run, or null, stays in place.
		/// </summary>
		public static SecureString FolderPass
		{
			get { lock (_lockFolderPass) return _folderPass; }
			private set { lock (_lockFolderPass) _folderPass = value; }
		}

		private static readonly object _lockRejectUnknownId = new object();
		private static bool _rejectUnknownId = false;

		public static bool RejectUnknownId
		{
			get { lock (_lockRejectUnknownId) return _rejectUnknownId; }
			private set { lock (_lockRejectUnknownId) _rejectUnknownId = value; }
		}

		private static readonly object _lockCanNotAddClient = new object();
		private static bool _canNotAddClient = false;

		public static bool CanNotAddClient
		{
			get { lock (_lockCanNotAddClient) return _canNotAddClient; }
			private set { lock (_lockCanNotAddClient) _canNotAddClient = value; }
		}

		private static readonly object _lockCanNotAddClientText = new object();
		private static string _canNotAddClientText = string.Empty;

		public static string CanNotAddClientText
		{
			get { lock (_lockCanNotAddClientText) return _canNotAddClientText; }
			private set { lock (_lockCanNotAddClientText) _canNotAddClientText = value; }
		}

		private static readonly object _lockDivider = new object();
		private static string _divider = string.Empty;

		/// <summary>
		/// Placed before the body of every closing mail in the default style. The HTML body gets it
		/// wrapped in square brackets; the text body gets it bare.
		/// </summary>
		public static string Divider
		{
			get { lock (_lockDivider) return _divider; }
			private set { lock (_lockDivider) _divider = value; }
		}

		private static readonly object _lockDividerRegex = new object();
		private static string _dividerRegex = string.Empty;

		public static string DividerRegex
		{
			get { lock (_lockDividerRegex) return _dividerRegex; }
			private set { lock (_lockDividerRegex) _dividerRegex = value; }
		}

		private static readonly object _lockEmailStyle = new object();
		private static EmailStyle _emailStyle = EmailStyle.Standard;

		public static EmailStyle EmailStyle
		{
			get { lock (_lockEmailStyle) return _emailStyle; }
			private set { lock (_lockEmailStyle) _emailStyle = value; }
		}

		private static readonly object _lockCanNotAddClientHtml = new object();
		private static string _canNotAddClientHtml = string.Empty;

		public static string CanNotAddClientHtml
		{
			get { lock (_lockCanNotAddClientHtml) return _canNotAddClientHtml; }
			private set { lock (_lockCanNotAddClientHtml) _canNotAddClientHtml = value; }
		}

		private static readonly object _lockAddNewClient = new object();
		private static int _addNewClient = ((int)EmailAccount.AddNewClientType.yes);

		/// <summary>
		/// Holds an EmailAccount.AddNewClientType value as an int. CombinedFilter branches on it,
		/// and a value outside the three members makes that filter return false.
		/// </summary>
		public static int AddNewClient
		{
			get { lock (_lockAddNewClient) return _addNewClient; }
			private set { lock (_lockAddNewClient) _addNewClient = value; }
		}

		private static readonly object _lockTimeout = new object();
		private static int _timeout = 3000;

		/// <summary>
		/// Handed to the IMAP, POP3 and EWS clients as their timeout. UpdateConfig stores the
		/// configured value times 1000, or 3000 when the configured value is 0.
		/// </summary>
		public static int Timeout
		{
			get { lock (_lockTimeout) return _timeout; }
			set { lock (_lockTimeout) _timeout = value; }
		}

		private static readonly object _lockTicketIdPrefix = new object();
		private static string _ticketIdPrefix;

		/// <summary>
		/// Square brackets are stripped on load. The prefix is then placed directly before the
		/// ticket number in closing-mail subjects.
		/// </summary>
		public static string TicketIdPrefix
		{
			get { lock (_lockTicketIdPrefix) return _ticketIdPrefix; }
			set { lock (_lockTicketIdPrefix) _ticketIdPrefix = value; }
		}

		private static readonly object _lockShowInterfaceLinks = new object();
		private static bool _showInterfaceLinks = false;

		public static bool ShowInterfaceLinks
		{
			get { lock (_lockShowInterfaceLinks) return _showInterfaceLinks; }
			set { lock (_lockShowInterfaceLinks) _showInterfaceLinks = value; }
		}

		private static readonly object _lockEmailFooter = new object();
		private static string _emailFooter;

		public static string EmailFooter
		{
			get { lock (_lockEmailFooter) return _emailFooter; }
			set { lock (_lockEmailFooter) _emailFooter = value; }
		}
		
		public enum FooterTypeEnum
		{
			Error = 0,
			Global = 1,
			Personal = 2,
			GlobalPersonal = 3
		}
		private static readonly object _lockFooterType = new object();
		private static FooterTypeEnum _footerType = FooterTypeEnum.Error;

		/// <summary>
		/// Starts at Error (0) until UpdateConfig casts the FooterType column. Casting an int to an
		/// enum never throws, so an unknown number is stored as it is.
		/// </summary>
		public static FooterTypeEnum FooterType
		{
			get { lock (_lockFooterType) return _footerType; }
			set { lock (_lockFooterType) _footerType = value; }
		}

		private static readonly object _lockInterfaceLinkHostName = new object();
		private static string _interfaceLinkHostName;

		/// <summary>
		/// Always ends with '/' once UpdateConfig has set it. A blank HostName column leaves the
		/// previous value in place.
		/// </summary>
		public static string InterfaceLinkHostName
		{
			get { lock (_lockInterfaceLinkHostName) return _interfaceLinkHostName; }
			set { lock (_lockInterfaceLinkHostName) _interfaceLinkHostName = value; }
        }   

		private static readonly object _lockShouldGetMailIpAdress = new object();
		private static bool _shouldGetMailIpAdress = false;

		/// <summary>
		/// Set from the appSettings key with the same name at the end of UpdateConfig.
		/// </summary>
		public static bool ShouldGetMailIpAdress
		{
			get { lock (_lockShouldGetMailIpAdress) return _shouldGetMailIpAdress; }
			set { lock (_lockShouldGetMailIpAdress) _shouldGetMailIpAdress = value; }
        }

		private static readonly object _lockDisableNoteEmails = new object();
		private static bool _disableNoteEmails = false;

		public static bool DisableNoteEmails
		{
			get { lock (_lockDisableNoteEmails) return _disableNoteEmails; }
			private set { lock (_lockDisableNoteEmails) _disableNoteEmails = value; }
		}

		private static readonly object _lockListAccounts = new object();
		private static IEnumerable<EmailAccount> _accounts = new List<EmailAccount>();

		/// <summary>
		/// Contains only accounts with no recorded incoming or outgoing error. The getter hands out
		/// a fresh copy and the setter copies its input, so a caller can enumerate or change its
		/// list without touching the shared one. A null input becomes an empty list.
		/// </summary>
		public static IEnumerable<EmailAccount> Accounts
		{
			get
			{
				lock (_lockListAccounts)
					return new List<EmailAccount>(_accounts);
			}
			private set
			{
				lock (_lockListAccounts)
					_accounts = (value == null
						? new List<EmailAccount>()
						: new List<EmailAccount>(value));
			}
		}

		private static readonly object _lockListEmail = new object();
		private static List<string> _accountsEmail = new List<string>();

		/// <summary>
		/// Unlike Accounts, the getter returns the shared list itself. UpdateConfig never changes a
		/// list after publishing it; it swaps in a new one. A reader therefore keeps a consistent
		/// snapshot as long as no caller modifies the list it received.
		/// </summary>
		public static List<string> AccountsEmail
		{
			get { lock (_lockListEmail) return _accountsEmail; }
			private set { lock (_lockListEmail) _accountsEmail = value; }
		}

		private static readonly object _lockListAliasEmail = new object();
		private static List<EmailAccountAlias> _accountsAliasEmail = new List<EmailAccountAlias>();

		public static List<EmailAccountAlias> AccountsAliasEmail
		{
			get { lock (_lockListAliasEmail) return _accountsAliasEmail; }
			private set { lock (_lockListAliasEmail) _accountsAliasEmail = value; }
		}

		private static readonly object _lockListIncomingOutgoingEmail = new object();
		private static List<string> _accountsIncomingOutgoingEmail = new List<string>();

		/// <summary>
		/// Holds the lowercased incoming and outgoing user names of every account row, without
		/// duplicates. Rows with errors are included.
		/// </summary>
		public static List<string> AccountsIncomingOutgoingEmail
		{
			get { lock (_lockListIncomingOutgoingEmail) return _accountsIncomingOutgoingEmail; }
			private set { lock (_lockListIncomingOutgoingEmail) _accountsIncomingOutgoingEmail = value; }
		}

		private static EmailAccount _defaultAccount = null;

		/// <summary>
		/// Shares _lockListAccounts with Accounts but is assigned inside the account loop of
		/// UpdateConfig, before the new Accounts list is published. A reader can therefore briefly
		/// see a new default beside the old list. It is null when no error-free row is flagged as
		/// default, and the company and client closing reminders are then not queued.
		/// </summary>
		public static EmailAccount DefaultAccount
		{
			get { lock (_lockListAccounts) return _defaultAccount; }
			private set { lock (_lockListAccounts) _defaultAccount = value; }
		}

		public static MailAddress PersonalAccount
		{
			get { lock (_lockListAccounts) return _personalAccount; }
			set { lock (_lockListAccounts) _personalAccount = value; }
		}

		private static MailAddress _personalAccount = new MailAddress(string.Empty);

		/// <summary>
		/// Holds the last known incoming error per account id, written by SetMailErrors.
		/// TryGetValue returns the enum default, none, for a missing id, so an account that was
		/// never tested counts as having no error.
		/// </summary>
		public static ConcurrentDictionary<int, EmailAccount.EmailError> IncomingErrors
		{
			get { return _incomingErrors; }
			private set { _incomingErrors = value; }
		}

		private static ConcurrentDictionary<int, EmailAccount.EmailError> _incomingErrors = new ConcurrentDictionary<int, EmailAccount.EmailError>();

		public static ConcurrentDictionary<int, EmailAccount.EmailError> OutgoingErrors
		{
			get { return _outgoingErrors; }
			private set { _outgoingErrors = value; }
		}

		private static ConcurrentDictionary<int, EmailAccount.EmailError> _outgoingErrors = new ConcurrentDictionary<int, EmailAccount.EmailError>();

		private static readonly TimeSpan _emailInterval = new TimeSpan(0, 1, 0);

		/// <summary>
		/// Process-wide and never reset. Once an SMTP server rejects STARTTLS with the matched
		/// message, every later SMTP test in this process starts with the restricted extension set.
		/// </summary>
		private static bool supressEwsStarttls = false;

		/// <summary>
		/// Records an error in two places: in memory through SetMailErrors, then in the
		/// lastIncomingError or lastOutgoingError column chosen by the incoming flag. The column
		/// name is one of two fixed literals; only the values are parameters. With conn null the
		/// overload without a connection runs; otherwise the update uses the caller's connection.
		/// </summary>
		public static void LogEmailError(int accountId, EmailAccount.EmailError error, bool incoming = false, IDbConnection conn = null)
		{
			SetMailErrors(accountId, error, incoming);
			if (conn == null)
			{
				DB.Instance.ExecuteNonQuery(
					"UPDATE dbo.adminEmailAccounts " +
					"SET " + (incoming ? "lastIncomingError" : "lastOutgoingError") + " = @Error " +
					"WHERE id = @AccountId",
					DB.Instance.NewDBParameter("@Error", error),
					DB.Instance.NewDBParameter("@AccountId", accountId)
				);
			}
			else
			{
				DB.Instance.ExecuteNonQuery(conn,
					"UPDATE dbo.adminEmailAccounts " +
					"SET " + (incoming ? "lastIncomingError" : "lastOutgoingError") + " = @Error " +
					"WHERE id = @AccountId",
					DB.Instance.NewDBParameter("@Error", error),
					DB.Instance.NewDBParameter("@AccountId", accountId)
				);
			}
		}
		/// <summary>
		/// Overwrites the entry for the account in the chosen dictionary. Storing none is how a
		/// successful test clears an earlier error.
		/// </summary>
		public static void SetMailErrors(int accountId, EmailAccount.EmailError error, bool incoming = false)
		{
			if (incoming)
			{
				IncomingErrors[accountId] = error;
			}
			else
			{
				OutgoingErrors[accountId] = error;
			}
		}

		private static readonly object _lockBlacklistFilters = new object();
		private static IEnumerable<MailFilter> _blacklistFilters = new List<MailFilter>();

		/// <summary>
		/// Copy-in, copy-out like Accounts. UpdateConfig fills it with the blacklist rows of the
		/// email filter table.
		/// </summary>
		public static IEnumerable<MailFilter> BlacklistFilters
		{
			get { lock (_lockBlacklistFilters) return new List<MailFilter>(_blacklistFilters); }
			set { lock (_lockBlacklistFilters) _blacklistFilters = (value == null ? new List<MailFilter>() : new List<MailFilter>(value)); }
		}

		private static readonly object _lockAttachmentFilters = new object();
		private static IEnumerable<MailFilter> _attachmentFilters = new List<MailFilter>();

		public static IEnumerable<MailFilter> AttachmentFilters
		{
			get { lock (_lockAttachmentFilters) return new List<MailFilter>(_attachmentFilters); }
			set { lock (_lockAttachmentFilters) _attachmentFilters = (value == null ? new List<MailFilter>() : new List<MailFilter>(value)); }
		}

		private static readonly object _lockFooterAttachmentsFilters = new object();
		private static IEnumerable<MailFilter> _footerAttachmentFilters = new List<MailFilter>();

		public static IEnumerable<MailFilter> FooterAttachmentFilters
		{
			get { lock (_lockFooterAttachmentsFilters) return new List<MailFilter>(_footerAttachmentFilters); }
			set { lock (_lockFooterAttachmentsFilters) _footerAttachmentFilters = (value == null ? new List<MailFilter>() : new List<MailFilter>(value)); }
		}

		private static readonly object _lockNewClientFilter = new object();
		/// <summary>
		/// Holds the domain regex filters built from the EmailDomainFilter setting. Only
		/// CombinedFilter reads them, in the onlyForDomains mode.
		/// </summary>
		private static IEnumerable<MailFilter> NewClientFilter
		{
			get { lock (_lockNewClientFilter) return new List<MailFilter>(_newClientFilter); }
			set { lock (_lockNewClientFilter) _newClientFilter = (value == null ? new List<MailFilter>() : new List<MailFilter>(value)); }
		}
		private static IEnumerable<MailFilter> _newClientFilter = new List<MailFilter>();

		/// <summary>
		/// A single shared instance. It reads AddNewClient and NewClientFilter on every call, so it
		/// follows the latest UpdateConfig without being rebuilt.
		/// </summary>
		private static readonly MailFilter _combinedEmailFilter = new CombinedFilter();
		public static MailFilter CombinedEmailFilter { get { return _combinedEmailFilter; } }

		/// <summary>
		/// Returns true only in these cases: with AddNewClient set to no, when the first sender
		/// address has no adminEmail row; with onlyForDomains, when no domain filter matches. The
		/// yes mode, any other mode value and any exception all give false, and the exception is
		/// logged.
		/// </summary>
		private sealed class CombinedFilter : MailFilter
		{
			public override PrineMex.Utilities.TriState IsMatch(MessageInfoWrapper e, string body)
			{
				try
				{
					Logging.LogSection(LogSection.EmailFilter, LogLevel.Sensitive, "Add new client: " + ((EmailAccount.AddNewClientType)AddNewClient).ToString());

					if (AddNewClient == (int)EmailAccount.AddNewClientType.yes)
						return false;

					if (AddNewClient == (int)EmailAccount.AddNewClientType.no)
					{
						// Looks up the first sender by exact address. A result of 0 is treated as
						// not found and triggers the case-insensitive lookup below.
						var user = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT user_id FROM dbo.adminEmail WHERE Address = @Address",
							DB.Instance.NewDBParameter("@Address", e.Sender.FirstOrDefault())));

						Logging.LogSection(LogSection.EmailFilter, LogLevel.Sensitive, "Found user_id by Address domain: " + user.ToString());

						//This fix is in case there is a sql index keeping the case of the saved email address so it would not recognize
						if (user == 0)
						{
							user = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT user_id FROM dbo.adminEmail WHERE lower(Address) = lower(@Address)",
								DB.Instance.NewDBParameter("@Address", e.Sender.FirstOrDefault())));
						}

						if (user == 0)
						{
							Logging.LogSection(LogSection.EmailFilter, LogLevel.Sensitive, "Not found before");
							return true;
						}

						return false;
					}

					if (AddNewClient == (int)EmailAccount.AddNewClientType.onlyForDomains)
					{
						Logging.LogSection(LogSection.EmailFilter, LogLevel.Sensitive, "Adding new client only for domains...");

						// Any() is false on an empty list, so with no domain filters configured
						// every sender gets true here.
						if (NewClientFilter.Any() && NewClientFilter.Any(x => x != null && x.IsMatch(e) > 0))
						{
							return false;
						}

						return true;
					}
				}
				catch (Exception ex)
				{
					Logging.Info(ex, "Error occured while processing CombinedEmailFilter.");
				}
				// Reached after an exception, and for any AddNewClient value other than the three
				// handled ones.
				return false;
			}
		}

		/// <summary>
		/// Refreshes all static settings from the database, then runs the ticket-closing pass and
		/// sends the queued mail. Each settings group is read from the first row of its table and
		/// is left unchanged when that table is empty. Any exception is logged and ends the call.
		/// Settings read before the failure stay updated, and the rest keep their old values.
		/// </summary>
		public static void UpdateConfig(IDbConnection conn, IScanConfig scanConfig,
			Ralvorix.Scanning.IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
		{
			try
			{
				// A caller that finds another update running blocks until it ends. It then falls
				// through to the finally block and returns without refreshing, so overlapping
				// calls collapse into the one already running.
				if (!Monitor.TryEnter(_lockUpdateConfig))
				{
					Monitor.Enter(_lockUpdateConfig);
				}
				else
				{
					// Accounts are loaded only on a mail server and only while ServerNameChanged,
					// as left by the previous call, is false.
					if (scanConfig.TsysAsServersCache.ThisServer.MailServer && !ServerNameChanged)
					{
						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "looking up accounts data");

						var accounts = new List<EmailAccount>();
						var defaultAccountSet = false;

						// The lists are built locally and published after the loop, so other
						// threads keep reading the previous lists until then.
						var accountsEmail = new List<string>();
						var accountsAliasEmail = new List<EmailAccountAlias>();
						var accountsIncomingOutgoingEmail = new List<string>();

						foreach (var row in scanConfig.HtblEmailAccounts.GetData())
						{
							EmailAccount.EmailError incomingError, outgoingError;
							// An account with no dictionary entry reads back none here.
							IncomingErrors.TryGetValue(row.ID, out incomingError);
							OutgoingErrors.TryGetValue(row.ID, out outgoingError);
							// An account that failed before is tested again now. The test updates
							// the dictionaries, so reading them again picks up the fresh result.
							// Accounts without a recorded error are not retested.
							if (incomingError != EmailAccount.EmailError.none || outgoingError != EmailAccount.EmailError.none)
							{
								TestEmailSettings(row);
								IncomingErrors.TryGetValue(row.ID, out incomingError);
								OutgoingErrors.TryGetValue(row.ID, out outgoingError);
							}

							var account = MakeEmailAccountFromData(row, incomingError, outgoingError);

							// Keeps the trimmed, lowercased address unless an alias collected from
							// an earlier row has the same email. An alias from a later row does
							// not remove it.
							if (!string.IsNullOrWhiteSpace(account.Address.ToLowerInvariant().Trim())
								&& accountsAliasEmail.All(x => x.Email.ToLowerInvariant() != account.Address.ToLowerInvariant().Trim()))
							{
								accountsEmail.Add(account.Address.ToLowerInvariant().Trim());
							}
							foreach (var alias in account.Aliases)
							{
								if (!string.IsNullOrWhiteSpace(alias.Email.ToLowerInvariant().Trim()))
								{
									if (accountsAliasEmail.All(x => x.Email.ToLowerInvariant() != account.Address.ToLowerInvariant().Trim()))
									{
										accountsAliasEmail.Add(alias);
									}
								}
							}
							// Usernames are lowercased here but not trimmed, because
							// MakeEmailAccountFromData already trimmed them. A name repeated
							// across rows is stored once.
							if (accountsIncomingOutgoingEmail.All(x => x != account.UsernameIncoming.ToLowerInvariant()))
							{
								accountsIncomingOutgoingEmail.Add(account.UsernameIncoming.ToLowerInvariant());
							}

							if (accountsIncomingOutgoingEmail.All(x => x != account.UsernameOutgoing.ToLowerInvariant()))
							{
								accountsIncomingOutgoingEmail.Add(account.UsernameOutgoing.ToLowerInvariant());
							}
							// Rows with any error still feed the address lists above, but they
							// stay out of Accounts and cannot become the default.
							if (incomingError == EmailAccount.EmailError.none && outgoingError == EmailAccount.EmailError.none)
							{
								accounts.Add(account);
								// If several error-free rows are flagged as default, the last one
								// in GetData order wins.
								if (Utils.FixDbNull<bool>(row.Default))
								{
									DefaultAccount = account;
									defaultAccountSet = true;
								}
							}

						}

						// Clears a default left over from the previous run when no flagged row
						// qualified this time.
						if (!defaultAccountSet)
						{
							DefaultAccount = null;
						}

						// The lists are published only now, each swapped in whole under its own
						// lock.
						Accounts = accounts;
						AccountsEmail = accountsEmail;
						AccountsAliasEmail = accountsAliasEmail;
						AccountsIncomingOutgoingEmail = accountsIncomingOutgoingEmail;
					}
					Logging.LogSection(LogSection.Email, LogLevel.Verbose, "Looking up Attachment folder");
					// Only the first adminSettings row is used.
					using (DataTable accountsca = DB.Instance.ExecuteDataset(conn, "SELECT * FROM dbo.adminSettings"))
					{
						if (accountsca.Rows.Count > 0)
						{
							var row = accountsca.Rows[0];
							ServerNameChanged = Utils.FixDbNull<bool>(row["ServerNameChanged"]);
							AllowAttachments = Utils.FixDbNull<bool>(row["optionsAllowAttachments"]);
							DefaultPriority = Utils.FixDbNullInt(row["DefaultPriority"]);
							DefaultTicketType = Utils.FixDbNullInt(row["DefaultTicketType"]);
							AutoAssignEnabled = Utils.FixDbNull<bool>(row["AutoAssignEnabled"]);
							// Casting an int to an enum never throws, so an unknown number is
							// stored as it is, and AutoAssignTicket treats it like Manual.
							AutoAssignType = (AutoAssignTypeEnum)Utils.FixDbNullInt(row["AutoAssignType"]);
							ClientsAddEmail = Utils.FixDbNull<bool>(row["optionsLogin"]);
							UseCustomFolder = Utils.FixDbNull<bool>(row["use_custom_path"]);
							DisableNoteEmails = Utils.FixDbNull<bool>(row["DisableNoteEmails"]);
							if (UseCustomFolder == true)
							{
								AttachmentsFolder = Utils.FixDbNull<string>(row["AttachmentsFolder"].ToString()).Trim();
								FolderLogin = Utils.FixDbNull<string>(row["FolderEncryption_Login"]);

								// The password is decoded only when the stored key id matches the
								// current credential hash. On a mismatch FolderPass keeps its
								// previous value.
								var folderEncryptionKey = Utils.FixDbNullInt(row["FolderEncryptionKey"]);
								if (folderEncryptionKey == scanConfig.CredentialEncryptionHash)
								{
									FolderPass = MyStrings.StringToSecureString(scanConfig.CredentialEncryption.DecodePassword(Utils.FixDbNull<string>(row["FolderEncryption_Pass"]), Utils.FixDbNullInt(row["FolderEncryptionKey"])));
								}
							}
							else
							{
								AttachmentsFolder = webconfigdnsfolder;
							}
							// Also covers a custom folder left blank in the settings.
							if (string.IsNullOrWhiteSpace(AttachmentsFolder))
							{
								AttachmentsFolder = webconfigdnsfolder;
							}
							// Guarantees a trailing backslash so callers can append file names.
							// webconfigdnsfolder already ends with one, so it passes unchanged.
							if (!AttachmentsFolder.EndsWith(@"\"))
							{
								AttachmentsFolder += @"\";
							}
						}
					}
					// Uses the DefaultTicketType read just above. If that type has no row,
					// DefaultTicketTypeTeam keeps its previous value, initially 1.
					using (DataTable customfields = DB.Instance.ExecuteDataset(conn, "SELECT config_ticketType_teamid from dbo.config_ticketTypes WHERE dbo.config_ticketTypes.config_ticketTypes_id = @TicketTypeId",
						DB.Instance.NewDBParameter("@TicketTypeId", DefaultTicketType)))
					{
						if (customfields.Rows.Count > 0)
						{
							DefaultTicketTypeTeam = Utils.FixDbNullInt(customfields.Rows[0]["config_ticketType_teamid"]);
						}
					}

					Logging.LogSection(LogSection.Email, LogLevel.Verbose, "Looking up other configuration");
					// Unlike the check before the account loop, this check sees ServerNameChanged
					// as just read. A change therefore stops the remaining loading within the same
					// call.
					if (scanConfig.TsysAsServersCache.ThisServer.MailServer && !ServerNameChanged)
					{
						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "Looking up other configuration");
						using (DataTable configEmail = DB.Instance.ExecuteDataset(conn, "SELECT ticketLanguage AS DefaultLanguage FROM dbo.config_email"))
						{
							if (configEmail.Rows.Count > 0)
							{
								DefaultLanguage = Utils.FixDbNullInt(configEmail.Rows[0]["DefaultLanguage"]);
								// A zero language falls back to 1, the field's initial value.
								if (DefaultLanguage == 0)
								{
									DefaultLanguage = 1;
								}
							}
						}
						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "looking up email configuration");
						using (DataTable eadata = DB.Instance.ExecuteDataset(conn, "SELECT * from dbo.adminEmail"))
						{
							if (eadata.Rows.Count > 0)
							{
								var row = eadata.Rows[0];
								var regexString = Utils.FixDbNull<string>(row["EmailDomainFilter"]);
								AddNewClient = Utils.FixDbNullInt(row["optionsAddNewClient"]);
								RejectUnknownId = Utils.FixDbNull<bool>(row["optionsRejectUnknownId"]);
								CanNotAddClient = Utils.FixDbNull<bool>(row["optionsCanNotAddClient"]);
								CanNotAddClientText = Utils.FixDbNull<string>(row["CanNotAddClientText"]);
								Divider = Utils.FixDbNull<string>(row["Divider"]);
								EmailStyle = Utils.FixDbNull<EmailStyle>(row["emailStyleSelection"]);
								// Brackets are removed anywhere in the value, not only at the
								// ends; for example "[HD]" is stored as "HD".
								TicketIdPrefix = Utils.FixDbNull<string>(row["TicketIDPrefix"]).Replace(@"[", string.Empty).Replace(@"]", string.Empty).Trim();
								ShowInterfaceLinks = Utils.FixDbNull<bool>(row["ShowInterfaceLinks"]);
								EmailFooter = Utils.FixDbNull<string>(row["EmailFooter"]);
								FooterType = (MailConfig.FooterTypeEnum)Utils.FixDbNullInt(row["FooterType"]);
								DividerRegex = Utils.FixDbNull<string>(row["DividerRegex"]);
								Timeout = Utils.FixDbNullInt(row["emailTimeout"]);
								// For example, 30 becomes 30000. A 0 gives 3000, the field's
								// initial value.
								Timeout = Timeout == 0 ? 3000 : Timeout * 1000;
								// A trailing slash is added when missing, so "host" becomes
								// "host/".
								if (!string.IsNullOrEmpty(Utils.FixDbNull<string>(row["HostName"])))
								{
									if (!Utils.FixDbNull<string>(row["HostName"]).EndsWith("/"))
									{
										InterfaceLinkHostName = Utils.FixDbNull<string>(row["HostName"]) + "/";
									}
									else
									{
										InterfaceLinkHostName = Utils.FixDbNull<string>(row["HostName"]);
									}
								}

								var mailFilters = new List<MailFilter>();
								if (!string.IsNullOrWhiteSpace(regexString))
								{
									// Entries may be separated by semicolons, commas or newlines.
									// Each trimmed, non-blank piece becomes one domain filter, so
									// "x; y,z" gives three.
									foreach (var regexFilter in regexString.Trim().Split(';', ',', '\n'))
									{
										if (!string.IsNullOrWhiteSpace(regexFilter.Trim()))
										{
											mailFilters.Add(new MailFilterRegex(regexFilter.Trim(), MailFilterRegex.FilterType.domain));
										}
									}
								}
								// Replaced even when the setting is blank, so clearing the setting
								// removes every domain filter.
								NewClientFilter = mailFilters;
							}
						}
						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "looking up email filters");
						// A single table holds both blacklist and attachment filters. ListType
						// separates them below, and rows of any other list type are dropped.
						var filterData = scanConfig.HtblEmailFilters.GetData().ToList();
						Logging.LogSection(LogSection.Email, LogLevel.Sensitive, "Filter data " + (filterData == null ? "NULL" : filterData.Count().ToString()));
						foreach (var filter in filterData)
						{
							Logging.LogSection(LogSection.Email, LogLevel.Sensitive, "filter data " + (!string.IsNullOrWhiteSpace(filter.Filter) ? filter.Filter : "Empty") + " " +(!string.IsNullOrWhiteSpace(filter.Type.ToString()) ? filter.Type.ToString() : "Empty"));
						}
						BlacklistFilters = filterData.Where(x => x.ListType == MailFilterRegex.ListType.blacklist).Select(x => (MailFilterRegex)x);
						AttachmentFilters = filterData.Where(x => x.ListType == MailFilterRegex.ListType.attachment).Select(x => (MailFilterRegex)x);
						var footerAttachemnts = scanConfig.HtblFooterAttachements.GetData().ToList();
						Logging.LogSection(LogSection.Email, LogLevel.Sensitive, "footer attachments count " + (footerAttachemnts == null ? "NULL" : footerAttachemnts.Count().ToString()));
						foreach (var footerAttachment in footerAttachemnts)
						{
							Logging.LogSection(LogSection.Email, LogLevel.Sensitive, "footer attachments " + (!string.IsNullOrWhiteSpace(footerAttachment.Filename) ? footerAttachment.Filename : "Empty") + " " + (!string.IsNullOrWhiteSpace(footerAttachment.Type.ToString()) ? footerAttachment.Type.ToString() : "Empty"));
						}
						// Footer attachments keep only the rows whose ListType is blacklist.
						FooterAttachmentFilters = footerAttachemnts.Where(x => x.ListType == MailFilterRegex.ListType.blacklist).Select(x => (MailFilterRegex)x);
						
						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "looking up special email rules");

						// Rules are keyed by rule_id so that actions and conditions from the other
						// tables can be attached to them. A repeated rule_id replaces the earlier
						// rule object, along with any parts already added to it.
						var ruleKeys = new Dictionary<int, SpecialRule>();

						using (var rulesDataset = DB.Instance.ExecuteDataset(conn, "SELECT rule_id, stop_dispatching FROM dbo.mailfilter_action"))
						{
							foreach (DataRow row in rulesDataset.Rows)
							{
								var ruleKey = Utils.FixDbNullInt(row["rule_id"]);
								ruleKeys[ruleKey] = new SpecialRule();
								ruleKeys[ruleKey].StopDispatching = Utils.FixDbNull<bool>(row["stop_dispatching"]);
								ruleKeys[ruleKey].RuleId = ruleKey;
							}
						}

						using (var actionsDataset = DB.Instance.ExecuteDataset(conn, @"SELECT 
																		rule_id, action_type_id, action_target_id
																		FROM dbo.mailfilter_action_restrictedtotarget"))
						{
							foreach (DataRow row in actionsDataset.Rows)
							{
								var ruleId = Utils.FixDbNullInt(row["rule_id"]);
								// Action rows whose rule_id has no row in mailfilter_action are
								// ignored. The condition and task rows below follow the same rule.
								if (ruleKeys.ContainsKey(ruleId))
								{
									var action = new SpecialRuleAction(Utils.FixDbNull<SpecialRuleAction.SpecialRuleActionType>(row["action_type_id"]), Utils.FixDbNullInt(row["action_target_id"]));
									ruleKeys[Utils.FixDbNullInt(row["rule_id"])].Add(action);
								}
							}
						}

						// Task actions carry the task type id as their target. SpecialRuleAction.Modify
						// uses that value when it looks up the task definitions.
						using (var actionsDataset = DB.Instance.ExecuteDataset(conn, "SELECT rule_id, config_tasktype_id FROM dbo.mailfilter_action_task"))
						{
							foreach (DataRow row in actionsDataset.Rows)
							{
								var ruleId = Utils.FixDbNullInt(row["rule_id"]);
								if (ruleKeys.ContainsKey(ruleId))
								{
									var action = new SpecialRuleAction(
										SpecialRuleAction.SpecialRuleActionType.AddTask,
										Utils.FixDbNullInt(row["config_tasktype_id"]));
									ruleKeys[Utils.FixDbNullInt(row["rule_id"])].Add(action);
								}
							}
						}

						using (var conditionsDataset = DB.Instance.ExecuteDataset(conn,
							@"SELECT rule_id, condition_type_id, condition, pattern, is_regex
							FROM dbo.mailfilter_conditions"))
						{
							foreach (DataRow row in conditionsDataset.Rows)
							{
								var ruleId = Utils.FixDbNullInt(row["rule_id"]);
								if (ruleKeys.ContainsKey(ruleId))
								{
									var cond = Utils.FixDbNull<SpecialRuleCondition.SpecialRuleConditionComparator>(row["condition"]);
									var isRegex = Utils.FixDbNull<bool>(row["is_regex"]);
									// The regex path of SpecialRuleCondition.IsMatch ignores the
									// comparator. A negating comparator on a regex row is
									// therefore turned into the not flag. For plain patterns the
									// comparator does the negating itself, and the flag stays
									// false.
									var isNot = isRegex && (cond == SpecialRuleCondition.SpecialRuleConditionComparator.NotEqual || cond == SpecialRuleCondition.SpecialRuleConditionComparator.NotLike);

									var condition = new SpecialRuleCondition(
											Utils.FixDbNull<SpecialRuleCondition.SpecialRuleConditionType>(row["condition_type_id"]),
											Utils.FixDbNull<SpecialRuleCondition.SpecialRuleConditionComparator>(row["condition"]),
											Utils.FixDbNull<string>(row["pattern"]),
											isRegex,
											isNot);
									ruleKeys[Utils.FixDbNullInt(row["rule_id"])].Add(condition);
								}
							}
						}

						// Published in one swap. The order of a Dictionary's values is not
						// guaranteed to follow rule_id.
						SpecialRules = ruleKeys.Values.ToArray();

						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "looking up closing emails");
						// Maps a ticket id to the reminder mail for that ticket. The company and
						// client stages below fill it, and the sending loop at the end of each
						// closing row drains it.
						var emailToClose = new Dictionary<int, Utilities.BaseClasses.TicketClosingClass>();
						// Runs once per closing rule. The row's ticket_id column is passed as a
						// ticket type id and its user_id column as a ticket state id in the
						// queries below.
						foreach (DataRow row in DB.Instance.ExecuteDataset(conn, "SELECT * FROM dbo.mailfilter_ticket_closing").Rows)
						{
							var ticket = Utils.FixDbNullInt(row["ticket_id"]);
							var user = Utils.FixDbNullInt(row["user_id"]);
							bool isCompany = Utils.FixDbNull<bool>(row["user_or_company"]);
							bool isClient = Utils.FixDbNull<bool>(row["user_or_client"]);
							bool isClientClosingTicket = false;
							bool isClosingLowPriority = false;

							// The queries use DATEADD with hh, so these values are hours. A count
							// is multiplied by 24 when its companion flag column is true and is
							// used as it is otherwise. Convert throws on a null column, which ends
							// the whole update through the outer catch.
							Int32 daysTillTicketGetsClosed = (Convert.ToInt32(row["ticket_needs_follow_up_x_days"]) * (Convert.ToBoolean(row["ticket_needs_follow_up_2_days"]) == true ? 24 : 1));
							Int32 waitingForClientTillClose = (Convert.ToInt32(row["ticket_waiting_for_client_x_days_till_close"]) * (Convert.ToBoolean(row["ticket_waiting_for_client_x_days_2_days"]) == true ? 24 : 1));
							Int32 waitingForAgentTillClose = (Convert.ToInt32(row["ticket_waiting_for_agent_to_resolve_sending_follow_up_x_days"]) * (Convert.ToBoolean(row["ticket_waiting_for_agent_to_resolve_sending_follow_up_x_days_2_days"]) == true ? 24 : 1));
							// The thresholds add up. For example, follow-up 48, client 24 and
							// agent 24 give 48, 72 and 96. Tickets modified 48 to 72 hours ago get
							// the follow-up reminder, those modified 72 to 96 hours ago get the
							// waiting-for-client reminder, and older ones reach the agent stage.
							Int32 needsFollowUp = daysTillTicketGetsClosed;
							Int32 waitingForClientTotal = daysTillTicketGetsClosed + waitingForClientTillClose;
							Int32 waitingForAgentTotal = daysTillTicketGetsClosed + waitingForClientTillClose + waitingForAgentTillClose;

							String needsFollowUpData = "SELECT dbo.ticket.ticket_id AS ticketid, dbo.ticket.subject AS ticket_subject, " +
								"dbo.mailfilter_ticket_closing.email_template_id, dbo.mailfilter_ticket_closing.subject FROM dbo.ticket " +
								"INNER JOIN dbo.mailfilter_ticket_closing ON dbo.mailfilter_ticket_closing.ticket_id = dbo.ticket.ticket_type_id " +
								"WHERE dbo.ticket.ticket_type_id = @TicketTypeId AND dbo.ticket.ticket_state_id = @State " +
								"AND dbo.ticket.ticket_date_modified < DATEADD(hh, - @HoursFollowUp, GETDATE()) " +
								"AND dbo.ticket.ticket_date_modified > DATEADD(hh, - @HoursWaitingForClient, GETDATE())";

							// When waitingForAgentTillClose is 0, the lower time bound is dropped,
							// so every matching ticket older than the client threshold is
							// selected.
							String waitingForClientData = "SELECT dbo.ticket.ticket_id AS ticketid, dbo.ticket.subject AS ticket_subject, " +
								"dbo.mailfilter_ticket_closing.email_template_id, dbo.mailfilter_ticket_closing.subject FROM dbo.ticket " +
								"INNER JOIN dbo.mailfilter_ticket_closing ON dbo.mailfilter_ticket_closing.ticket_id = dbo.ticket.ticket_type_id " +
								"WHERE dbo.ticket.ticket_type_id = @TicketTypeId AND dbo.ticket.ticket_state_id = @State " +
								"AND dbo.ticket.ticket_date_modified < DATEADD(hh, - @HoursWaitingForClient, GETDATE())"
								+ (waitingForAgentTillClose > 0 ? " AND dbo.ticket.ticket_date_modified > DATEADD(hh, - @HoursWaitingForAgent, GETDATE())" : string.Empty);

							String waitingForAgentData = "SELECT dbo.ticket.ticket_id AS ticketid FROM dbo.ticket " +
								"WHERE dbo.ticket.ticket_type_id = @TicketTypeId AND dbo.ticket.ticket_state_id = @State " +
								"AND dbo.ticket.ticket_date_modified < DATEADD(hh, - @HoursWaitingForAgent, GETDATE())";

							// Reminder mails need a sending account, so without a default account
							// the company and client stages are skipped. The agent stage below
							// runs either way.
							if (DefaultAccount != null)
							{
								// Each ticket found is marked active = 1 in mailQeue and queued
								// for a reminder. Dictionary.Add throws if the query returns the
								// same ticket twice, and that exception ends the update.
								if (isCompany == true)
								{
									foreach (DataRow innerRow in DB.Instance.ExecuteDataset(conn, needsFollowUpData,
										DB.Instance.NewDBParameter("@TicketTypeId", ticket),
										DB.Instance.NewDBParameter("@HoursFollowUp", needsFollowUp),
										DB.Instance.NewDBParameter("@HoursWaitingForClient", waitingForClientTotal),
										DB.Instance.NewDBParameter("@State", user)
									).Rows)
									{
										var agent = Utils.FixDbNullInt(innerRow["ticketid"]);
										DB.Instance.ExecuteNonQuery(conn,
											"UPDATE dbo.mailQeue SET active = @Type WHERE ticket_id = @TicketNr",
											DB.Instance.NewDBParameter("@TicketNr", agent),
											DB.Instance.NewDBParameter("@Type", 1)
										);
										// Falls back to the ticket's own subject when the closing
										// row's subject is blank.
										emailToClose.Add(agent, new Utilities.BaseClasses.TicketClosingClass(1, Utils.FixDbNullInt(innerRow["email_template_id"]), string.IsNullOrWhiteSpace(Utils.FixDbNull<string>(innerRow["subject"])) ? Utils.FixDbNull<string>(innerRow["ticket_subject"]) : Utils.FixDbNull<string>(innerRow["subject"]), isClosingLowPriority));
									}
								}

								// Works like the company stage but marks active = 2 and uses the
								// client time window.
								if (isClient == true)
								{
									foreach (DataRow innerRow in DB.Instance.ExecuteDataset(conn, waitingForClientData,
										DB.Instance.NewDBParameter("@TicketTypeId", ticket),
										DB.Instance.NewDBParameter("@HoursWaitingForClient", waitingForClientTotal),
										DB.Instance.NewDBParameter("@HoursWaitingForAgent", waitingForAgentTotal),
										DB.Instance.NewDBParameter("@State", user)
									).Rows)
									{
										var client = Utils.FixDbNullInt(innerRow["ticketid"]);
										DB.Instance.ExecuteNonQuery(conn,
											"UPDATE dbo.mailQeue SET active = @Type WHERE ticket_id = @TicketNr",
											DB.Instance.NewDBParameter("@TicketNr", client),
											DB.Instance.NewDBParameter("@Type", 2)
										);
										emailToClose.Add(client, new Utilities.BaseClasses.TicketClosingClass(2, Utils.FixDbNullInt(innerRow["email_template_id"]), string.IsNullOrWhiteSpace(Utils.FixDbNull<string>(innerRow["subject"])) ? Utils.FixDbNull<string>(innerRow["ticket_subject"]) : Utils.FixDbNull<string>(innerRow["subject"]), isClientClosingTicket));
									}
								}
							}

							// Runs whether or not a default account exists. Every ticket older
							// than the full threshold is followed up or closed here.
							foreach (DataRow innerRow in DB.Instance.ExecuteDataset(conn, waitingForAgentData,
								DB.Instance.NewDBParameter("@TicketTypeId", ticket),
								DB.Instance.NewDBParameter("@HoursWaitingForAgent", waitingForAgentTotal),
								DB.Instance.NewDBParameter("@State", user)
							).Rows)
							{
								var closingTicketId = Utils.FixDbNullInt(innerRow["ticketid"]);
								var hId = 0;
								var openResource = false;
								// Checks the ticket's linked fields. A single open required field
								// is enough to mark the ticket as having an open resource.
								foreach (DataRow innerInnerRow in DB.Instance.ExecuteDataset(
									@"SELECT * FROM dbo.ticket_resources INNER JOIN dbo.fn_getLinkedFields(@TicketId) " +
									"AS linkedfields ON looselinkedfieldid = ticket_id " +
									"WHERE ticket_id = linkedfieldid AND ticket_linked_a_ticketstate_id = 1",
									DB.Instance.NewDBParameter("@TicketId", closingTicketId)
								).Rows)
								{
									if (HasOpenRequiredLinkedField(innerInnerRow))
									{
										openResource = true;
										break;
									}
								}

								// An open resource turns the close into a follow-up. An automatic
								// note by agent -1 is inserted first, so the history id can be
								// attached to it afterwards.
								if (openResource == true)
								{
									DB.Instance.ExecuteNonQuery(conn,
										"INSERT INTO dbo.ticket_notes " +
										"(ticket_note_ticket_id, ticket_note_agent_id, ticket_note_date, ticket_note, ticket_note_source, ticket_notes_type, ticket_note_date_utc) " +
										"VALUES (@TicketNr, @AgentId, getdate(), @Note, @NoteSource, @NotesType, getutcdate())",
										DB.Instance.NewDBParameter("@TicketNr", closingTicketId),
										DB.Instance.NewDBParameter("@AgentId", -1),
										DB.Instance.NewDBParameter("@Note", (string)null),
										DB.Instance.NewDBParameter("@NoteSource", "automatic"),
										DB.Instance.NewDBParameter("@NotesType", 2)
									);
									scanConfig.SqlRepository.GetNoteIdForTicket(DB.Instance, conn, closingTicketId);
								}

								using (var historyData = scanConfig.SqlRepository.GetHistoryForTicket(DB.Instance, conn, closingTicketId))
								{
									// Builds a history snapshot of the state being applied: state
									// 1 and the rule's ticket type. Priority and team come from
									// the ticket's history row, or fall back to DefaultPriority
									// and DefaultTicketTypeTeam when they are zero.
									var history = new Ticket()
									{
										TicketStateId = 1,
										TicketTypeId = ticket,
										Priority = Utils.FixDbNullInt(historyData.Rows[0]["priority"]) != 0 ? (int)historyData.Rows[0]["priority"] : DefaultPriority,
										TeamId = Utils.FixDbNullInt(historyData.Rows[0]["config_ticketType_teamid"]) != 0 ? Convert.ToInt32(historyData.Rows[0]["config_ticketType_teamid"]) : DefaultTicketTypeTeam
									};
									// The agent is set only when the history row has a non-zero
									// one.
									var agentId = Utils.FixDbNullInt(historyData.Rows[0]["agentid"]) != 0 ? historyData.Rows[0]["agentid"] : DBNull.Value;
									if (agentId != DBNull.Value)
									{
										history.AgentId = (int)agentId;
									}

									// FollowedUp is used when a linked field is open,
									// ClosedAutomatically otherwise. A zero id from InsertHistory
									// leads to the mailQeue branch below.
									var typeId = openResource ? (int)HistoryType.FollowedUp : (int)HistoryType.ClosedAutomatically;
									hId = HistoryController.InsertHistory((HistoryType)typeId, closingTicketId, HistoryController.AddHistoryItemsToDictionary(history), null, -1);
								}
								// With a history id, the note rows are linked to it. Without one,
								// the ticket is marked active = 3 in mailQeue instead.
								if (openResource == true)
								{
									if (hId != 0)
									{
										DB.Instance.ExecuteNonQuery(conn,
											"UPDATE dbo.ticket_notes SET ticket_note_type_id = @HistoryId WHERE ticket_note_ticket_id = @TicketId AND ticket_note_type = @Type",
											DB.Instance.NewDBParameter("@HistoryId", hId),
											DB.Instance.NewDBParameter("@TicketId", closingTicketId),
											DB.Instance.NewDBParameter("@Type", 3)
										);
									}
									else
									{
										DB.Instance.ExecuteNonQuery(conn,
											"UPDATE dbo.mailQeue SET active = @Type WHERE ticket_id = @TicketNr",
											DB.Instance.NewDBParameter("@TicketNr", closingTicketId),
											DB.Instance.NewDBParameter("@Type", 3)
										);
									}
								}
								else
								{
									// Unlike the follow-up branch, this update covers every note
									// of the ticket, not only those of type 3, and also sets
									// ticket_notes_type to 1.
									if (hId != 0)
									{
										DB.Instance.ExecuteNonQuery(conn,
											"UPDATE dbo.ticket_notes SET ticket_note_type = @Type, ticket_note_type_id = @HistoryId, ticket_notes_type = @State WHERE ticket_note_ticket_id = @TicketId",
											DB.Instance.NewDBParameter("@HistoryId", hId),
											DB.Instance.NewDBParameter("@State", 1),
											DB.Instance.NewDBParameter("@TicketId", closingTicketId),
											DB.Instance.NewDBParameter("@Type", 3)
										);
									}
									else
									{
										DB.Instance.ExecuteNonQuery(conn,
											"UPDATE dbo.mailQeue SET active = @Type WHERE ticket_id = @TicketNr",
											DB.Instance.NewDBParameter("@TicketNr", closingTicketId),
											DB.Instance.NewDBParameter("@Type", 3)
										);
									}
								}
							}

							if (DefaultAccount != null)
							{
								// The count is taken first and the entries are drained with First
								// plus Remove. The loop therefore handles exactly the reminders
								// queued for this closing row and leaves the dictionary empty for
								// the next one.
								var mailsCount = emailToClose.Count;

								for (int i = 0; i < mailsCount; i++)
								{
									var pair = emailToClose.First();
									emailToClose.Remove(pair.Key);

									var mail = new MailMessage();
									var htmlPrefix = string.Empty;
									var textPrefix = string.Empty;
									var htmlBody = string.Empty;
									var body = string.Empty;
									var mailBodyText = string.Empty;
									var mailBodyHtml = string.Empty;
									// Both greeting texts start as columns of this closing row.
									// The user's reply template can replace them below.
									var fromSign = row["email_from_sign"].ToString();
									var fromLookup = row["user_or_client"].ToString();
									var inReplyTo = string.Empty;
									var emailReplyTo = pair.Value.AutoCloseId;
									var subject = pair.Value.Subject;
									var userId = pair.Value.UserId;
									var ticketId = pair.Key;
									var bIsPersonal = pair.Value.AddHistory;

									// Looks up emailreplytoid for the queued entry's UserId.
									// Values 0 and 1 keep the defaults. Any other value is used as
									// an email_template id, and that template's columns replace
									// the defaults when its row exists.
									var emailReplytoType = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn,
										"SELECT emailreplytoid FROM dbo.adminEmail WHERE user_id = @UserId",
										DB.Instance.NewDBParameter("@UserId", userId)
									));

									if (emailReplytoType != 1 && emailReplytoType != 0)
									{
										using (var mailQeueData = DB.Instance.ExecuteDataset(conn, "SELECT email_from_sign, user_or_client FROM dbo.email_template WHERE email_template_id = @EmailReplyToType",
											DB.Instance.NewDBParameter("@EmailReplyToType", emailReplytoType)))
										{
											if (mailQeueData.Rows.Count > 0)
											{
												fromSign = mailQeueData.Rows[0]["email_from_sign"].ToString();
												fromLookup = mailQeueData.Rows[0]["user_or_client"].ToString();
											}
										}
									}
									switch (EmailStyle)
									{
										case EmailStyle.Zen:
											break;
										case EmailStyle.Minimal:
											break;
										case EmailStyle.Grafic:
											break;
										default:
											{
												htmlPrefix = "[" + Divider + "]";
												textPrefix = Divider;

												// For personal entries, the ticket's InternalNote
												// notes are gathered into both bodies.
												if (bIsPersonal)
												{

													// The rows come newest first and each one is
													// prepended, so the finished text reads from oldest
													// to newest. inReplyTo ends up as the message id of
													// the oldest note that has one.
													foreach (DataRow innerRow in DB.Instance.ExecuteDataset(
														@"SELECT htmlnote, ticket_note_message_id FROM dbo.ticket_notes INNER JOIN dbo.handling ON dbo.handling.handling_id = dbo.ticket_notes.ticket_note_type_id
														WHERE ticket_note_ticket_id = @TicketId AND ticket_note_type = @TicketNoteType ORDER BY ticket_note_date DESC",
														DB.Instance.NewDBParameter("@TicketId", ticketId),
														DB.Instance.NewDBParameter("@TicketNoteType", NoteType.InternalNote)
													).Rows)
													{
														var htmlNote = Utils.FixDbNull<string>(innerRow["htmlnote"]);
														var tempBodyText = string.Empty;
														// The plain text turns <br/>, </div> and </p> into
														// line breaks before the tags are removed.
														mailBodyText =
															Mailing.RemoveHtmlTags(htmlNote.Replace(@"<br/>", "\n")
																.Replace(@"</div>", "\n")
																.Replace(@"</p>", "\n"))
															.Trim() + mailBodyText;
														tempBodyText = htmlNote;

														// Strips leading and then trailing closing tags, one
														// kind at a time. For example, "</p><br/>Hi</p>"
														// becomes "<br/>Hi</p>", then "Hi</p>", then "Hi". A
														// kind already handled is not stripped again if it
														// shows up after a later kind is removed.
														while (tempBodyText.Trim().StartsWith(@"</p>",
															StringComparison.InvariantCultureIgnoreCase))
														{
															tempBodyText = tempBodyText.Trim()
																		.Substring(4, tempBodyText.Trim().Length - 4);
														}

														while (tempBodyText.Trim().StartsWith(@"<br/>",
															StringComparison.InvariantCultureIgnoreCase))
														{
															tempBodyText = tempBodyText.Trim()
																		.Substring(5, tempBodyText.Trim().Length - 5);
														}

														while (tempBodyText.Trim().StartsWith(@"</div>",
															StringComparison.InvariantCultureIgnoreCase))
														{
															tempBodyText = tempBodyText.Trim()
																		.Substring(6, tempBodyText.Trim().Length - 6);
														}

														while (tempBodyText.Trim().EndsWith(@"</p>",
															StringComparison.InvariantCultureIgnoreCase))
														{
															tempBodyText = tempBodyText.Trim()
																		.Substring(0, tempBodyText.Trim().Length - 4);
														}

														while (tempBodyText.Trim().EndsWith(@"<br/>",
															StringComparison.InvariantCultureIgnoreCase))
														{
															tempBodyText = tempBodyText.Trim()
																		.Substring(0, tempBodyText.Trim().Length - 5);
														}

														while (tempBodyText.Trim().EndsWith(@"</div>",
															StringComparison.InvariantCultureIgnoreCase))
														{
															tempBodyText = tempBodyText.Trim()
																		.Substring(0, tempBodyText.Trim().Length - 6);
														}

														// Each cleaned note is wrapped in its own paragraph.
														mailBodyHtml = "<p>" + tempBodyText + @"</p>" + mailBodyHtml;

														var messageId = Utils.FixDbNull<string>(innerRow["ticket_note_message_id"]);
														if (!string.IsNullOrWhiteSpace(messageId))
														{
															inReplyTo = messageId;
														}
													}

													mailBodyText = mailBodyText + "\n";
													mailBodyHtml = mailBodyHtml + @"<br/>";
												}
												// An emailReplyTo of 1 uses the from-sign text and 2
												// uses the lookup text. %TicketNr% becomes the
												// ticket id, so "Ticket %TicketNr%" for ticket 42
												// reads "Ticket 42". Any other value leaves both
												// bodies empty apart from the prefixes.
												if (emailReplyTo == 1)
												{
													body = fromSign.Replace(@"%TicketNr%", ticketId.ToString()) + "\n" + mailBodyText + (!string.IsNullOrWhiteSpace(EmailFooter) ? "\n" + EmailFooter : string.Empty);
													htmlBody = @"<p>" + fromSign.Replace(@"%TicketNr%", ticketId.ToString()) + "</p>" + mailBodyHtml + (!string.IsNullOrWhiteSpace(EmailFooter) ? "<br/>" + EmailFooter : string.Empty);
												}
												else if (emailReplyTo == 2)
												{
													body = fromLookup.Replace(@"%TicketNr%", ticketId.ToString()).Replace(@"%Hours%", waitingForAgentTillClose.ToString()) + "\n" + mailBodyText + (!string.IsNullOrWhiteSpace(EmailFooter) ? "\n" + EmailFooter : string.Empty);
													// %Hours% is replaced by waitingForAgentTillClose.
													// Only this variant turns newlines into <br/> in the
													// HTML greeting.
													htmlBody = @"<p>" + fromLookup.Replace(@"%TicketNr%", ticketId.ToString()).Replace(@"%Hours%", waitingForAgentTillClose.ToString())
													.Replace("\n", @"<br/>") + "</p>" + mailBodyHtml + (!string.IsNullOrWhiteSpace(EmailFooter) ? "<br/>" + EmailFooter : string.Empty);
												}

												// Appends a reference marker to both prefixes. For
												// host "h/" and ticket 42, the HTML prefix gains
												// "(ref:_h/::key-42:ref)".
												if (ShowInterfaceLinks == true && !string.IsNullOrEmpty(InterfaceLinkHostName))
												{
													htmlPrefix = htmlPrefix + "(ref:_" + InterfaceLinkHostName + "::key-" + ticketId.ToString() + @":ref)";
													textPrefix = textPrefix + "\n" + InterfaceLinkHostName + "::key-" + ticketId.ToString() + ":ref]/";
												}

												htmlBody = htmlPrefix + htmlBody + string.Empty;
												body = textPrefix + body + string.Empty;

												mail.BodyHtml = @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional //EN"" ""http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd""><html><head></head><body>" + htmlBody + @"</body></html>";
												mail.BodyText = body;
												// Prefix "HD", ticket 42 and subject "Printer" give
												// "Ticket(ID:HD42)Printer"; no space is added before
												// the subject.
												mail.Subject = "Ticket(ID:" + TicketIdPrefix + ticketId.ToString() + ")" + subject;
												mail.InReplyTo = (MessageIdCollection)inReplyTo;
												break;
											}
									}

									// Every resource user row becomes a recipient. Rows with a
									// blank email are skipped, and each address is checked against
									// the To list before it is added.
									var resources = DB.Instance.ExecuteDataset(conn,
										"SELECT email, displayName FROM dbo.resources_users WHERE user_id = @UserId",
										DB.Instance.NewDBParameter("@UserId", userId)
									);

									if (resources != null && resources.Rows.Count > 0)
									{
										foreach (DataRow dRow in resources.Rows)
										{
											var angetEmail = Utils.FixDbNull<string>(dRow[@"email"]);
											var angetDisplayName = Utils.FixDbNull<string>(dRow[@"displayName"]);
											if (!string.IsNullOrWhiteSpace(angetEmail) && !mail.To.Contains(new MailAddress(angetEmail, angetDisplayName)))
											{
												mail.To.Add(new MailAddress(angetEmail, angetDisplayName));
											}
										}
									}

									var attachments = new List<Attachment>();
									var inlineAttachments = new List<LinkedResource>();
									// The dbo.config table is handed to AddAttachments. When it
									// has no rows, nothing is attached.
									using (DataTable ticketData = DB.Instance.ExecuteDataset(conn, "SELECT max_invalid_logins FROM dbo.config"))
									{
										if (ticketData.Rows.Count > 0)
										{
											var errors = 0;
											// The custom folder is mapped only when custom folders
											// are enabled and both login and password are
											// non-blank. Otherwise errors stays 0 and attachments
											// are read without mapping.
											var use_custom = UseCustomFolder == true && !string.IsNullOrWhiteSpace(FolderLogin) && !string.IsNullOrWhiteSpace(MyStrings.SecureStringToString(FolderPass));
											try
											{
												if (use_custom == true)
												{
													errors = folderConnecter.Connect(AttachmentsFolder, FolderLogin, FolderPass, scanConfig.ThisServer);
												}
												// Return codes 0 and 1219 both count as usable, so
												// attachments are added in either case.
												if (errors == 0 || errors == 1219)
												{
													Mailing.AddAttachments(ticketId, ticketData, body, htmlBody, inlineAttachments, attachments, true);
												}

											}
											finally
											{
												// The mapped folder is released only after a connect
												// that returned 0. Any code other than 0 and 1219 is
												// logged with its Win32 message.
												if (use_custom == true && errors == 0)
												{
													folderConnecter.Dispose(AttachmentsFolder);
												}
												else
												{
													switch (errors)
													{
														case 0:
														case 1219:
															break; //case of success no log
														default:
															Logging.Info("Error mapping custom technician folder to export users: " + FolderLogin + " due to error message: " + new Win32Exception(errors).Message);
															break;
													}
												}
											}
										}
									}
									if (attachments.Count > 0)
									{
										mail.Attachments.AddRange(attachments);
									}
									if (inlineAttachments.Count > 0)
									{
										mail.Resources.AddRange(inlineAttachments);
									}
									Mailing.AddAutoReplyMailHeaders(mail);

									// Looks for a mailbox row for this ticket id to choose the
									// sending account. Without a row, the default account sends.
									var mailAccountInfo = DB.Instance.ExecuteDataset(
										"SELECT accountid, INTERNETMAILADDRESS AS address FROM dbo.ts_global_asset INNER JOIN dbo.sysinfo_mailbox " +
										"ON dbo.sysinfo_mailbox.assetid = dbo.ts_global_asset.ASSETID WHERE sysinfo_mailbox.userid = @TicketId",
										DB.Instance.NewDBParameter("@TicketId", ticketId)
									);

									var account = DefaultAccount;

									new MailAddress(account.Address, account.DisplayName);

									if (mailAccountInfo.Rows.Count > 0)
									{
										var accountId = Utils.FixDbNullInt(mailAccountInfo.Rows[0]["accountid"]);

										// Falls back to the default account when the id is not
										// among the error-free Accounts.
										account = Accounts.FirstOrDefault(x => x.AccountId == accountId) ?? DefaultAccount;

										new MailAddress(account.Address, account.DisplayName);
										// When the mailbox address matches one of the account's
										// aliases (trimmed, case-insensitive), a clone takes the
										// alias address, name and outgoing username, so the shared
										// account object stays unchanged. The clone still shares
										// its alias and folder collections with the original.
										if (!string.IsNullOrEmpty(mailAccountInfo.Rows[0]["address"].ToString())
											&& account.Aliases.Any(x => x.Email.Trim().ToLowerInvariant() == mailAccountInfo.Rows[0]["address"].ToString().Trim().ToLowerInvariant()))
										{
											var alias = account.Aliases.First(x => x.Email.Trim().ToLowerInvariant()
												== mailAccountInfo.Rows[0]["address"].ToString().Trim().ToLowerInvariant());
											if (alias != null)
											{
												account = account.Clone();
												account.Address = alias.Email;
												account.DisplayName = alias.Displayname;
												account.UsernameOutgoing = alias.Email;
											}
										}
									}
									// For EWS accounts no From address is added here.
									if (account.ProtocolOutgoing != EmailAccount.OutgoingMailProtocol.ews)
									{
										mail.From.Add(new MailAddress(account.Address, account.DisplayName));
									}
									// The mail is only queued here. It is sent after all closing
									// rows have been processed.
									MailSender.PushMailItem(new MailSenderClass(account, mail, ticketId, 0, false, false, dateTimeService.GetDatabaseDateTime(), 0, null, account.ProtocolOutgoing));
								}
							}
						}

						// The default account's outgoing protocol picks EWS or SMTP here. Each
						// sends only the queued items of its own protocol; the others wait for
						// the mail sender's next run.
						if (MailSender.GetMailItemCount() > 0)
						{
							// Without a default account, the SMTP path is taken.
							if (DefaultAccount != null && DefaultAccount.ProtocolOutgoing == EmailAccount.OutgoingMailProtocol.ews)
							{
								MailSender.SendEwsMail(conn, dateTimeService);
							}
							else
							{
								MailSender.SendMail(conn, dateTimeService);
							}
						}

						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "looking up user client config");
						using (DataTable accountsal = DB.Instance.ExecuteDataset(conn, @"SELECT config_typeid FROM user_config INNER JOIN dbo.adminSettings ON dbo.adminSettings.optionsClientRepliesId = dbo.user_config.config_clientsetup"))
						{
							if (accountsal.Rows.Count > 0)
							{
								// Updated only when the join finds a row; otherwise the previous
								// state id stays.
								ClientReplyTicketState = Utils.FixDbNullInt(accountsal.Rows[0]["config_typeid"]);
							}
						}

						using (DataTable accountsaq = DB.Instance.ExecuteDataset(conn, @"SELECT dbo.adminSettings.optionsCurrentAgent, dbo.adminSettings.optionsCurrentUser FROM dbo.adminSettings WHERE id = 0"))
						{
							if (accountsaq.Rows.Count > 0)
							{
								BuildInAdminAgentId = Utils.FixDbNullInt(accountsaq.Rows[0]["optionsCurrentAgent"]);
								BuildInAdminUserId = Utils.FixDbNullInt(accountsaq.Rows[0]["optionsCurrentUser"]);
							}
						}
						Logging.LogSection(LogSection.Email, LogLevel.Verbose, "looking up email config");
						try
						{
							// The value is parsed as an integer and then as a boolean. "1", or any
							// non-zero number, gives true and "0" gives false. A non-numeric value
							// throws and sets false, and a missing key leaves the previous value.
							var sm = ConfigurationManager.AppSettings["shouldGetMailIpAdress"];
							if (sm != null)
							{
								ShouldGetMailIpAdress = Convert.ToBoolean(Convert.ToInt32(sm));
							}
						}
						catch (Exception)
						{
							ShouldGetMailIpAdress = false;
						}
					}
				}

			}
			catch (Exception ex)
			{
				Logging.Info(ex, "Service DAMAGE! Update from database failed please try again!");
			}
			finally
			{
				// Releases the monitor whichever path entered it: the update path, the path that
				// only waited, or an exception thrown after entry.
				if (Monitor.IsEntered(_lockUpdateConfig))
				{
					Monitor.Exit(_lockUpdateConfig);
				}
			}
		}

		/// <summary>
		/// Retests one account row and clears its stored errors for each direction that passes. The
		/// connection helpers record their own failures through LogEmailError, so this method
		/// writes only the success case. A direction marked NoIncoming or NoOutgoing, or one with a
		/// protocol outside the switch, counts as passed and is cleared without a test. lastChanged
		/// is stamped on every call.
		/// </summary>
		public static void TestEmailSettings(HtblEmailAccountsCachedRow data)
		{
			var account = MakeEmailAccountFromData(data);
			var success = true;

			if (!data.NoIncoming)
			{
				switch (data.Protocol)
				{
					case EmailAccount.MailProtocol.imap:
						// The returned client serves only as a success signal and is disposed at
						// once. A null client means the helper has already recorded the error.
						using (var client = IncomingImap(account))
						{
							if (client == null)
							{
								success = false;
							}
						}
						break;
					case EmailAccount.MailProtocol.pop3:
						using (var client = IncomingPop(account))
						{
							if (client == null)
							{
								success = false;
							}
						}
						break;
					case EmailAccount.MailProtocol.ews:
						var folderIds = new EwsFolderClass();
						using (var client = IncomingEws(account, folderIds))
						{
							if (client == null)
							{
								success = false;
							}
						}
						break;
				}
			}

			if (success)
			{
				DB.Instance.ExecuteNonQuery(
					"UPDATE dbo.adminEmailAccounts SET lastIncomingTry = NULL, lastIncomingError = 0 WHERE id = @ID",
					DB.Instance.NewDBParameter("@ID", data.ID));
				SetMailErrors(data.ID, EmailAccount.EmailError.none, true);
			}

			// Reset so the outgoing result is judged on its own.
			success = true;

			if (!data.NoOutgoing)
			{
				switch (data.ProtocolOutgoing)
				{
					case EmailAccount.OutgoingMailProtocol.smtp:
						if (!TestOutgoingEmailSettings(account))
						{
							success = false;
						}
						break;
					case EmailAccount.OutgoingMailProtocol.ews:
						if (!OutgoingEwsEmail(account))
						{
							success = false;
						}
						break;
				}
			}

			if (success)
			{
				DB.Instance.ExecuteNonQuery(
					"UPDATE dbo.adminEmailAccounts SET lastOutgoingTry = NULL, lastOutgoingError = 0 WHERE id = @ID",
					DB.Instance.NewDBParameter("@ID", data.ID));
				SetMailErrors(data.ID, EmailAccount.EmailError.none, false);
			}

			DB.Instance.ExecuteNonQuery(
					"UPDATE dbo.adminEmailAccounts SET lastChanged = getutcdate() WHERE id = @ID",
					DB.Instance.NewDBParameter("@ID", data.ID));
		}

		/// <summary>
		/// Returns true when this linked field, or any field reached from it through the two
		/// recursive queries, is required or active but has no ticket_number. For data type 3, the
		/// text "NULL" also counts as empty. Any exception, such as a missing column, is logged and
		/// gives false for that branch.
		/// </summary>
		public static bool HasOpenRequiredLinkedField(DataRow customField)
		{
			try
			{
				bool isOpen;
				if (((int)customField["linkedfield_lts_datatype_id"]) != 3)
				{
					isOpen = (bool.Parse(customField["linkedfield_required"].ToString()) || bool.Parse(customField["linkedfield_active"].ToString())) && customField["ticket_number"].ToString() == string.Empty;
				}
				else
				{
					isOpen = (bool.Parse(customField["linkedfield_required"].ToString()) || bool.Parse(customField["linkedfield_active"].ToString())) && (customField["ticket_number"].ToString() == string.Empty || customField["ticket_number"].ToString() == "NULL");
				}

				if (isOpen)
				{
					return true;
				}

				// A filled field is followed into the fields linked to it, and the first open one
				// found ends the search.
				if (customField["ticket_number"].ToString() != string.Empty)
				{
					using (var customInnerFields = DB.Instance.ExecuteDataset(@"SELECT * FROM dbo.config_linked_fields INNER JOIN dbo.fn_getLinkedFields(@TicketId) AS linkedfields ON looselinkedfieldid = @LinkId WHERE ticket_linked_a_tabletype = @Source AND ticket_linked_b_tabletype = @TableType",
					   DB.Instance.NewDBParameter("@Source", "lwo type 4"),
					   DB.Instance.NewDBParameter("@LinkId", customField["linkedfield_linkid"].ToString()),
					   DB.Instance.NewDBParameter("@TableType", customField["linkedfield_tabletype"].ToString()),
					   DB.Instance.NewDBParameter("@TicketId", customField["linkedfield_id"].ToString()))
						)
					{
						foreach (DataRow customInnerField in customInnerFields.Rows)
						{
							if (MailConfig.HasOpenRequiredLinkedField(customInnerField))
							{
								return true;
							}
						}
					}
				}
				// This second lookup runs for every field that is not open, whether its
				// ticket_number is filled or empty.
				using (var customInnerFields = DB.Instance.ExecuteDataset(@"SELECT * FROM dbo.config_linked_fields INNER JOIN dbo.fn_getLinkedFields(@Source) AS linkedfields ON looselinkedfieldid = @LinkId WHERE ticket_linked_a_tabletype = @TableType AND ticket_linked_b_id = @TicketId",
				   DB.Instance.NewDBParameter("@Source", customField["ticket_number"].ToString()),
				   DB.Instance.NewDBParameter("@LinkId", customField["linkedfield_linkid"].ToString()),
				   DB.Instance.NewDBParameter("@TableType", customField["linkedfield_tabletype"].ToString()),
				   DB.Instance.NewDBParameter("@TicketId", customField["linkedfield_id"].ToString()))
					)
				{
					foreach (DataRow customInnerField in customInnerFields.Rows)
					{
						if (MailConfig.HasOpenRequiredLinkedField(customInnerField))
						{
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Info(ex, "While remove attachments for id: ");
			}
			return false;
		}

		#region helper functions

		/// <summary>
		/// Removes exactly one pair of surrounding double quotes: "abc" with its quotes becomes
		/// abc, and two quotes alone become an empty string. A lone quote, an unbalanced string,
		/// null and empty come back unchanged.
		/// </summary>
		public static string UnquoteString(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return str;
			}
			var len = str.Length;
			if (len > 1 && str[0] == '\"' && str[len - 1] == '\"')
			{
				str = str.Substring(1, len - 2);
			}
			return str;
		}

		/// <summary>
		/// Copies a cached account row into a new EmailAccount, trimming server and user names but
		/// not the address or passwords. Both errors default to none, which is how
		/// TestEmailSettings builds its copy. UsernameOutgoingReal starts equal to
		/// UsernameOutgoing; the alias handling in UpdateConfig later changes only
		/// UsernameOutgoing, on a clone. Collections are shared with the row, not copied.
		/// </summary>
		public static EmailAccount MakeEmailAccountFromData(HtblEmailAccountsCachedRow config,
			EmailAccount.EmailError incomingError = EmailAccount.EmailError.none,
			EmailAccount.EmailError outgoingError = EmailAccount.EmailError.none)
		{
			return new EmailAccount
			{
				AccountId = config.ID,
				ServerIncoming = config.ServerIncoming.Trim(),
				Address = config.Address,
				SslIncoming = config.SslIncoming,
				SslOutgoing = config.SslOutgoing,
				AuthenticationIncoming = config.AuthenticationIncoming,
				AuthenticationOutgoing = config.AuthenticationOutgoing,
				UsernameIncoming = config.UsernameIncoming.Trim(),
				UsernameOutgoing = config.UsernameOutgoing.Trim(),
				UsernameOutgoingReal = config.UsernameOutgoing.Trim(),
				PasswordOutgoing = config.PasswordOutgoing,
				PasswordIncoming = config.PasswordIncoming,
				ServerOutgoing = config.ServerOutgoing.Trim(),
				ServerPortOutgoing = config.ServerPortOutgoing,
				ServerPortIncoming = config.ServerPortIncoming,
				Protocol = config.Protocol,
				ProtocolOutgoing = config.ProtocolOutgoing,
				NoIncoming = config.NoIncoming,
				NoOutgoing = config.NoOutgoing,
				LastIncomingError = incomingError,
				LastOutgoingError = outgoingError,
				DisplayName = config.DisplayName,
				Aliases = config.Aliases,
				InboxFolders = config.InboxFolders,
				ArchiveFolders = config.ArchiveFolders,
				TrashFolders = config.TrashFolders
			};
		}

		/// <summary>
		/// Tests an SMTP account by connecting, logging in when required and sending a test mail
		/// from the account's address to itself. TLS failures are stored as outgoingsecurityError,
		/// reply code 535 as outgoingUserPasswordSSLError, and other failures as
		/// outgoingLoginError. The method returns false whenever it records one of these. The
		/// client is disconnected in every case.
		/// </summary>
		public static bool TestOutgoingEmailSettings(EmailAccount data)
		{
			var success = true;
			using (var client = new Smtp())
			{
				try
				{
					if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Sensitive))
					{
						// The protocol log is written to SmtpLog.txt in the application base
						// directory. Sensitive logging gets debug detail, Trace gets errors only.
						client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Debug);
					}
					else if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Trace))
					{
						client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Error);
					}

					try
					{
						if (supressEwsStarttls == true)
						{
							// Once the process-wide flag is set, the restricted extension set is
							// applied before connecting.
							client.EnabledExtensions = SmtpExtensions.DSN | SmtpExtensions.AuthLogin | SmtpExtensions.AuthPlain | SmtpExtensions.EightBitMime | SmtpExtensions.Pipelining;
						}
						client.Connect(data.ServerOutgoing, data.ServerPortOutgoing, Mailing.GetSslMode(data.SslOutgoing));
						if (data.AuthenticationOutgoing)
						{
							client.Login(data.UsernameOutgoing, data.PasswordOutgoing);
						}
						client.Send(data.Address, data.Address, "Email Test", "Testing connections.");
					}
					catch (Rebex.Net.TlsException)
					{
						LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingsecurityError);
						success = false;
					}
					catch (Rebex.Net.SmtpException ex)
					{
						try
						{
							// Matched by exact message text. The process-wide flag is set and the
							// send is retried on the connection that is already open. A second
							// SMTP failure is recorded as outgoingLoginError.
							if (ex.Message == @"Server does not support encryption using ""STARTTLS""")
							{
								supressEwsStarttls = true;
								client.EnabledExtensions = SmtpExtensions.DSN | SmtpExtensions.AuthLogin | SmtpExtensions.AuthPlain | SmtpExtensions.EightBitMime | SmtpExtensions.Pipelining;
								client.Send(data.Address, data.Address, "Email Test", "Testing connections.");
							}
							else if (ex.Response != null && ex.Response.Code == 535)
							{
								LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingUserPasswordSSLError);
								success = false;
							}
							else
							{
								LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingLoginError);
								success = false;
							}
						}
						catch (Rebex.Net.SmtpException)
						{
							LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingLoginError);
							success = false;
						}

					}
					catch (Exception ex)
					{
						Logging.DBG(ex, "Logging into outgoing email");
						LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingLoginError);
						success = false;
					}
				}
				catch (Exception ex)
				{
					Logging.Info(ex, "Error at email prepping down.");
				}
				finally
				{
					client.Disconnect();
				}
			}
			return success;
		}

		/// <summary>
		/// The EWS counterpart of TestOutgoingEmailSettings. It connects to ServerOutgoing without
		/// a port or TLS mode, logs in when required and sends the test message to the account's
		/// own address. It retries once on the same STARTTLS message text but never touches the
		/// SMTP flag. Every other EWS error counts as outgoingLoginError.
		/// </summary>
		public static bool OutgoingEwsEmail(EmailAccount data)
		{
			var success = true;
			using (var client = new Ews())
			{
				try
				{
					if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Sensitive))
					{
						client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Debug);
					}
					else if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Trace))
					{
						client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Error);
					}

					try
					{
						client.Connect(data.ServerOutgoing);
						if (data.AuthenticationOutgoing)
						{
							client.Login(data.UsernameOutgoing, data.PasswordOutgoing);
						}
						client.SendMessage(data.Address, data.Address, "Email Test", "Testing connections.");
					}
					catch (Rebex.Net.TlsException)
					{
						LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingsecurityError);
						success = false;
					}
					catch (Rebex.Net.EwsException ex)
					{
						try
						{
							if (ex.Message == @"Server does not support encryption using ""STARTTLS""")
							{
								client.SendMessage(data.Address, data.Address, "Email Test", "Testing connections.");
							}
							else
							{
								LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingLoginError);
								success = false;
							}
						}
						catch (Rebex.Net.EwsException)
						{
							LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingLoginError);
							success = false;
						}

					}
					catch (Exception ex)
					{
						Logging.DBG(ex, "Logging into outgoing email");
						LogEmailError(data.AccountId, EmailAccount.EmailError.outgoingLoginError);
						success = false;
					}
				}
				catch (Exception ex)
				{
					Logging.Info(ex, "Error at email prepping down.");
				}
				finally
				{
					client.Disconnect();
				}
			}
			return success;
		}

		/// <summary>
		/// Opens an IMAP session and makes sure every inbox, archive and trash folder exists.
		/// Connect, login and folder failures are recorded as separate incoming errors; the client
		/// is disposed and null returned. On success the caller owns the open client and must
		/// dispose it. Unlike IncomingPop and IncomingEws, success records nothing here.
		/// </summary>
		public static Imap IncomingImap(EmailAccount data)
		{
			var client = new Imap();
			try
			{
				if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Sensitive))
				{
					client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Debug);
				}
				else if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Trace))
				{
					client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Error);
				}
				client.Settings.IgnoreUnparsableSignatures = true;
				client.Settings.IgnoreUnparsableHeaders = true;
				// Uses the Timeout from the last UpdateConfig, or 3000 before any run.
				client.Timeout = Timeout;
				try
				{
					client.Connect(data.ServerIncoming, data.ServerPortIncoming, Mailing.GetSslMode(data.SslIncoming));
				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.connectionError, true);
					client.Dispose();
					return null;
				}
				try
				{
					if (data.AuthenticationIncoming)
					{
						client.Login(data.UsernameIncoming, data.PasswordIncoming);
					}

				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.loginError, true);
					client.Dispose();
					return null;
				}
				// GetImapFolder disposes the client itself on failure, so null is returned here
				// without a second dispose.
				if (!GetImapFolder(client, data.InboxFolders, EmailAccount.EmailError.inboxFolderNotFound, data.AccountId))
					return null;
				if (!GetImapFolder(client, data.ArchiveFolders, EmailAccount.EmailError.archiveFolderNotFound, data.AccountId))
					return null;
				if (!GetImapFolder(client, data.TrashFolders, EmailAccount.EmailError.trashFolderNotFound, data.AccountId))
					return null;
			}
			catch (Exception)
			{
				LogEmailError(data.AccountId, EmailAccount.EmailError.unknownError, true);
				client.Dispose();
				return null;
			}
			return client;
		}

		/// <summary>
		/// Creates each missing folder and then selects it, so after the loop the last folder in
		/// the list is selected. Names are trimmed. An empty list succeeds without any call. On
		/// failure the given error is recorded as incoming, the client is disposed and false is
		/// returned.
		/// </summary>
		public static bool GetImapFolder(Imap client, IEnumerable<string> folders, EmailAccount.EmailError error, int id)
		{
			try
			{
				foreach (var folder in folders)
				{
					var i = folder.Trim();
					if (!client.FolderExists(i))
					{
						client.CreateFolder(i);
					}
					client.SelectFolder(i);
				}
			}
			catch (Exception)
			{
				LogEmailError(id, error, true);
				client.Dispose();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Follows the same steps as IncomingImap for an EWS mailbox. Folders are found or created
		/// under the root, and their ids are written into folderIds for the caller. When a list
		/// holds several names, the id of the last one is kept. A successful run records none as
		/// the incoming error.
		/// </summary>
		public static Ews IncomingEws(EmailAccount data, EwsFolderClass folderIds)
		{
			var client = new Ews();
			try
			{
				if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Sensitive))
				{
					client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Debug);
				}
				else if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Trace))
				{
					client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Error);
				}
				else if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Verbose))
				{
					client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Verbose);
				}
				client.Timeout = Timeout;
				try
				{
					client.Connect(data.ServerIncoming);
				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.connectionError, true);
					client.Dispose();
					return null;
				}
				try
				{
					if (data.AuthenticationIncoming)
					{
						client.Login(data.UsernameIncoming, data.PasswordIncoming);
					}

				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.loginError, true);
					client.Dispose();
					return null;
				}
				try
				{
					foreach (var folder in data.InboxFolders)
					{
						var ftest = client.FindFolder(EwsFolderId.Root, folder.Trim());
						// A folder that is not found, or whose id no longer exists, is created.
						// Either way its id is stored.
						if ((ftest == null) || (!client.FolderExists(ftest.Id)))
						{
							folderIds.InboxId = client.CreateFolder(EwsFolderId.Root, folder.Trim());
						}
						else
						{
							folderIds.InboxId = ftest.Id;
						}
					}
				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.inboxFolderNotFound, true);
					client.Dispose();
					return null;
				}
				try
				{
					foreach (var folder in data.ArchiveFolders)
					{
						var ftest = client.FindFolder(EwsFolderId.Root, folder.Trim());
						if ((ftest == null) || (!client.FolderExists(ftest.Id)))
						{
							folderIds.ArchiveId = client.CreateFolder(EwsFolderId.Root, folder.Trim());
						}
						else
						{
							folderIds.ArchiveId = ftest.Id;
						}
					}
				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.archiveFolderNotFound, true);
					client.Dispose();
					return null;
				}
				try
				{
					foreach (var folder in data.TrashFolders)
					{
						var ftest = client.FindFolder(EwsFolderId.Root, folder.Trim());
						if ((ftest == null) || (!client.FolderExists(ftest.Id)))
						{
							folderIds.TrashId = client.CreateFolder(EwsFolderId.Root, folder.Trim());
						}
						else
						{
							folderIds.TrashId = ftest.Id;
						}
					}
				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.trashFolderNotFound, true);
					client.Dispose();
					return null;
				}
				LogEmailError(data.AccountId, EmailAccount.EmailError.none, true);
			}
			catch (Exception)
			{
				LogEmailError(data.AccountId, EmailAccount.EmailError.unknownError, true);
				client.Dispose();
				return null;
			}
			return client;
		}

		/// <summary>
		/// Connects and logs in only; POP3 has no folder step. Success records none. Failures
		/// record a connection, login or unknown error and return null after disposing the client.
		/// </summary>
		public static Pop3 IncomingPop(EmailAccount data)
		{
			var client = new Pop3();
			try
			{
				if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Sensitive))
				{
					client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Debug);
				}
				else if (Logging.ShouldBeLogged(LogSection.SMTP, LogLevel.Trace))
				{
					client.LogWriter = new FileLogWriter((AppDomain.CurrentDomain.BaseDirectory + @"SmtpLog.txt"), Rebex.LogLevel.Error);
				}

				client.Settings.IgnoreUnparsableSignatures = true;
				client.Settings.IgnoreUnparsableHeaders = true;
				client.Timeout = Timeout;
				try
				{
					client.Connect(data.ServerIncoming, data.ServerPortIncoming, Mailing.GetSslMode(data.SslIncoming));
				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.connectionError, true);
					client.Dispose();
					return null;
				}
				try
				{
					if (data.AuthenticationIncoming)
					{
						client.Login(data.UsernameIncoming, data.PasswordIncoming);
					}

				}
				catch (Exception)
				{
					LogEmailError(data.AccountId, EmailAccount.EmailError.loginError, true);
					client.Dispose();
					return null;
				}
				LogEmailError(data.AccountId, EmailAccount.EmailError.none, true);
			}
			catch (Exception)
			{
				LogEmailError(data.AccountId, EmailAccount.EmailError.unknownError, true);
				client.Dispose();
				return null;
			}
			return client;
		}

		#endregion

		/// <summary>
		/// Filled by IncomingEws with the ids of the folders it found or created. A property stays
		/// null when its folder list is empty.
		/// </summary>
		public class EwsFolderClass
		{
			public EwsFolderId InboxId { get; set; }
			public EwsFolderId ArchiveId { get; set; }
			public EwsFolderId TrashId { get; set; }
		}

		public partial class EmailAccountAlias
		{
			/// <summary>
			/// An extra sending identity of an account. UpdateConfig copies Email and Displayname
			/// onto a cloned account when a mailbox address matches the alias.
			/// </summary>
			public EmailAccountAlias(string displayname, string email)
			{
				Displayname = displayname;
				Email = email;
			}

			public string Displayname { get; set; }
			public string Email { get; set; }
		}

		/// <summary>
		/// A plain holder for one mail account's settings. MakeEmailAccountFromData sets its
		/// properties from a cached row, and the setters do no checking.
		/// </summary>
		public class EmailAccount
		{
			public enum MailProtocol
			{
				pop3 = 1,
				imap = 2,
				ews = 3
			}
			public enum OutgoingMailProtocol
			{
				smtp = 1,
				ews = 2
			}

			public enum AddNewClientType
			{
				yes = 1,
				no = 2,
				onlyForDomains = 3
			}

			/// <summary>
			/// The incoming helpers here record connection, login, folder and unknown errors, and
			/// the send tests record the outgoing ones. none clears a recorded error.
			/// </summary>
			public enum EmailError
			{
				none = 0,
				unknownError = 1,
				connectionError = 2,
				inboxFolderNotFound = 3,
				archiveFolderNotFound = 4,
				trashFolderNotFound = 5,
				loginError = 6,
				wrongEncryptionKey = 7,
				outgoingConnectionError = 8,
				outgoingLoginError = 9,
				outgoingsecurityError = 10,
				outgoingUserPasswordSSLError = 11,
				outgoingAliasError = 12
			}

			private int _accountId;
			private string _address;
			private string _displayName;
			private int _sslIncoming;
			private bool _authenticationIncoming;
			private bool _noIncoming;
			private string _usernameIncoming;
			private string _passwordIncoming;
			private string _serverIncoming;
			private int _serverPortIncoming;
			private int _sslOutgoing;
			private bool _authenticationOutgoing;
			private bool _noOutgoing;
			private string _usernameOutgoingReal;
			private string _usernameOutgoing;
			private string _passwordOutgoing;
			private string _serverOutgoing;
			private int _serverPortOutgoing;
			private IEnumerable<EmailAccountAlias> _aliases;
			private IEnumerable<string> _inboxFolders;
			private IEnumerable<string> _archiveFolders;
			private IEnumerable<string> _trashFolders;
			private MailProtocol _protocol;
			private OutgoingMailProtocol _protocolOutgoing;
			private DateTime _lastChanged;
			private DateTime? _lastTried;
			private EmailError _lastIncomingError;
			private EmailError _lastOutgoingError;

			/// <summary>
			/// Starts with empty folder lists, so the folder loops in IncomingImap and IncomingEws
			/// can run on an account whose lists were never set.
			/// </summary>
			public EmailAccount()
			{
				InboxFolders = new string[0];
				ArchiveFolders = new string[0];
				TrashFolders = new string[0];
			}

			// Values from the settings
			public int AccountId { get { return _accountId; } set { _accountId = value; } }

			public string Address { get { return _address; } set { _address = value; } }

			public string DisplayName { get { return _displayName; } set { _displayName = value; } }

			public int SslIncoming { get { return _sslIncoming; } set { _sslIncoming = value; } }

			public bool AuthenticationIncoming { get { return _authenticationIncoming; } set { _authenticationIncoming = value; } }

			public bool NoIncoming { get { return _noIncoming; } set { _noIncoming = value; } }

			public string UsernameIncoming { get { return _usernameIncoming; } set { _usernameIncoming = value; } }

			public string PasswordIncoming { get { return _passwordIncoming; } set { _passwordIncoming = value; } }

			public string ServerIncoming { get { return _serverIncoming; } set { _serverIncoming = value; } }

			public int ServerPortIncoming { get { return _serverPortIncoming; } set { _serverPortIncoming = value; } }

			public int SslOutgoing { get { return _sslOutgoing; } set { _sslOutgoing = value; } }

			public bool AuthenticationOutgoing { get { return _authenticationOutgoing; } set { _authenticationOutgoing = value; } }

			public bool NoOutgoing { get { return _noOutgoing; } set { _noOutgoing = value; } }

			public string UsernameOutgoing { get { return _usernameOutgoing; } set { _usernameOutgoing = value; } }

			public string UsernameOutgoingReal { get { return _usernameOutgoingReal; } set { _usernameOutgoingReal = value; } }

			public string PasswordOutgoing { get { return _passwordOutgoing; } set { _passwordOutgoing = value; } }

			public string ServerOutgoing { get { return _serverOutgoing; } set { _serverOutgoing = value; } }

			public int ServerPortOutgoing { get { return _serverPortOutgoing; } set { _serverPortOutgoing = value; } }

			public IEnumerable<EmailAccountAlias> Aliases { get { return _aliases; } set { _aliases = value; } }

			public IEnumerable<string> InboxFolders { get { return _inboxFolders; } set { _inboxFolders = value; } }

			public IEnumerable<string> ArchiveFolders { get { return _archiveFolders; } set { _archiveFolders = value; } }

			public IEnumerable<string> TrashFolders { get { return _trashFolders; } set { _trashFolders = value; } }

			public MailProtocol Protocol { get { return _protocol; } set { _protocol = value; } }

			public OutgoingMailProtocol ProtocolOutgoing { get { return _protocolOutgoing; } set { _protocolOutgoing = value; } }

			public DateTime LastChanged { get { return _lastChanged; } set { _lastChanged = value; } }

			public DateTime? LastTried { get { return _lastTried; } set { _lastTried = value; } }

			public EmailError LastIncomingError { get { return _lastIncomingError; } set { _lastIncomingError = value; } }

			public EmailError LastOutgoingError { get { return _lastOutgoingError; } set { _lastOutgoingError = value; } }

			/// <summary>
			/// Shallow copy: scalar settings are copied, while Aliases and the folder lists are the
			/// same collection objects as in the original.
			/// </summary>
			public EmailAccount Clone()
			{
				return new EmailAccount()
				{
					AccountId = AccountId,
					Address = Address,
					DisplayName = DisplayName,
					SslIncoming = SslIncoming,
					AuthenticationIncoming = AuthenticationIncoming,
					NoIncoming = NoIncoming,
					UsernameIncoming = UsernameIncoming,
					PasswordIncoming = PasswordIncoming,
					ServerIncoming = ServerIncoming,
					ServerPortIncoming = ServerPortIncoming,
					SslOutgoing = SslOutgoing,
					AuthenticationOutgoing = AuthenticationOutgoing,
					NoOutgoing = NoOutgoing,
					Aliases = Aliases,
					UsernameOutgoing = UsernameOutgoing,
					UsernameOutgoingReal = UsernameOutgoingReal,
					PasswordOutgoing = PasswordOutgoing,
					ServerOutgoing = ServerOutgoing,
					ServerPortOutgoing = ServerPortOutgoing,
					InboxFolders = InboxFolders,
					ArchiveFolders = ArchiveFolders,
					TrashFolders = TrashFolders,
					Protocol = Protocol,
					ProtocolOutgoing = ProtocolOutgoing,
					LastChanged = LastChanged,
					LastTried = LastTried,
					LastIncomingError = LastIncomingError,
					LastOutgoingError = LastOutgoingError
				};
			}
		}

		/// <summary>
		/// One test within a rule. It reads a ticket field or the sender's email, chosen by Type,
		/// and compares it with the pattern, either as a case-insensitive regex or with the
		/// comparator. The not flag flips the outcome in both paths.
		/// </summary>
		public class SpecialRuleCondition
		{
			public enum SpecialRuleConditionType
			{
				Subject = 1,
				Description = 2,
				TicketType = 3,
				Priority = 4,
				FromEmail = 5,
				ToEmail = 6
			}

			public enum SpecialRuleConditionComparator
			{
				Equal = 1,
				NotEqual = 2,
				Like = 3,
				NotLike = 4
			}

			private bool _not;
			private bool _regex;

			private SpecialRuleConditionType _type;
			private SpecialRuleConditionComparator _condition;
			private string _pattern;

			public SpecialRuleCondition(SpecialRuleConditionType type, SpecialRuleConditionComparator condition, string pattern, bool isRegex = false, bool not = false)
			{
				this._type = type;
				this._pattern = pattern;
				this._condition = condition;
				this._not = not;
				this._regex = isRegex;
			}

			private bool IsNot()
			{
				return _not;
			}

			private bool IsRegex()
			{
				return _regex;
			}

			public SpecialRuleConditionType Type
			{
				get { return _type; }
				private set { _type = value; }
			}

			public SpecialRuleConditionComparator Condition
			{
				get { return _condition; }
				private set { _condition = value; }
			}

			private string Pattern()
			{
				return _pattern;
			}

			/// <summary>
			/// Returns Null when the value is missing (FromEmail with no user) or the pattern is
			/// blank, False when the regex is invalid, and otherwise the comparison result. Equal
			/// ignores case using the current culture; the other comparators lowercase both sides.
			/// Like with pattern " Urgent " matches the subject "URGENT: printer".
			/// </summary>
			public TriState IsMatch(Ticket t, User u)
			{
				string lookParam = null;
				switch (Type)
				{
					case SpecialRuleConditionType.Subject:
						lookParam = t.Subject;
						break;
					case SpecialRuleConditionType.Description:
						lookParam = t.Body;
						break;
					case SpecialRuleConditionType.TicketType:
						lookParam = t.TicketTypeId.ToString(CultureInfo.InvariantCulture);
						break;
					case SpecialRuleConditionType.Priority:
						lookParam = t.Priority.ToString(CultureInfo.InvariantCulture);
						break;
					case SpecialRuleConditionType.FromEmail:

						if (u != null)
						{
							lookParam = u.Email;
						}
						break;
					case SpecialRuleConditionType.ToEmail:
						// ToEmail tests each recipient in turn and returns true at the first one
						// that matches. A blank pattern gives Null, an invalid regex gives False,
						// and no matching recipient gives false.
						foreach (var Email in (Rebex.Mime.Headers.HeaderValueCollection)t.ToAddresses)
						{
							lookParam = ((Rebex.Mime.Headers.MailAddress)Email).Address;
							if (string.IsNullOrWhiteSpace(Pattern()))
								return TriState.Null;

							if (IsRegex())
							{
								try
								{
									if (Regex.IsMatch(lookParam, Pattern(), RegexOptions.IgnoreCase) ^ IsNot())
										return true;
									continue;
								}
								catch (Exception ex)
								{
									Logging.Info(ex, "Regex is not matching pattern: " + Pattern());
									return TriState.False;
								}
							}

							switch (Condition)
							{
								case SpecialRuleConditionComparator.Equal:
									// == binds tighter than ^, so the comparison is made first and
									// its result is then flipped by the not flag.
									if (lookParam.Trim().ToLower() == Pattern().Trim().ToLower() ^ IsNot())
										return true;

									break;
								case SpecialRuleConditionComparator.Like:
									if (lookParam.Trim().ToLower().Contains(Pattern().Trim().ToLower()) ^ IsNot())
										return true;

									break;
								case SpecialRuleConditionComparator.NotEqual:
									if ((lookParam.Trim().ToLower() != Pattern().Trim().ToLower()) ^ IsNot())
										return true;

									break;
								case SpecialRuleConditionComparator.NotLike:
									if ((lookParam.Trim().ToLower().Contains(Pattern().Trim().ToLower()) == false) ^ IsNot())
										return true;

									break;
								default:
									return TriState.Null;
							}
						}
						return false;

				}
				if (lookParam == null)
					return TriState.Null;

				if (string.IsNullOrWhiteSpace(Pattern()))
					return TriState.Null;

				if (IsRegex())
				{
					try
					{
						return Regex.IsMatch(lookParam, Pattern(), RegexOptions.IgnoreCase) ^ IsNot();
					}
					catch (Exception ex)
					{
						Logging.Info(ex, "Regex is not matching pattern: " + Pattern());
						return TriState.False;
					}
				}

				switch (Condition)
				{
					case SpecialRuleConditionComparator.Equal:
						return string.Equals(lookParam.Trim(), Pattern().Trim(), StringComparison.CurrentCultureIgnoreCase) ^ IsNot();
					case SpecialRuleConditionComparator.Like:
						return lookParam.Trim().ToLower().Contains(Pattern().Trim().ToLower()) ^ IsNot();
					case SpecialRuleConditionComparator.NotEqual:
						return (lookParam.Trim().ToLower() != Pattern().Trim().ToLower()) ^ IsNot();
					case SpecialRuleConditionComparator.NotLike:
						return (lookParam.Trim().ToLower().Contains(Pattern().Trim().ToLower()) == false) ^ IsNot();
					default:
						return TriState.Null;
				}
			}
		}

		/// <summary>
		/// One change that a matched rule applies to a ticket. Depending on the action type, the
		/// target id stands for a ticket type, state, priority, team, agent alias, task type, flag
		/// value or boolean.
		/// </summary>
		public class SpecialRuleAction
		{
			public enum SpecialRuleActionType
			{
				SetTicketType = 1,
				SetState = 2,
				SetPriority = 3,
				AssignToTeam = 4,
				AssignToAgent = 5,
				AddTask = 6,
				FollowUp = 7,
				SetPersonal = 8,
				AssignToAgentAndSubscribePreviousAgent = 9
			}

			private SpecialRuleActionType _type;
			private int _targetId;

			public SpecialRuleAction(SpecialRuleActionType type, int targetId)
			{
				SetActionType(type);
				SetTargetId(targetId);
			}

			private SpecialRuleActionType ActionType()
			{
				return _type;
			}

			private void SetActionType(SpecialRuleActionType type)
			{
				this._type = type;
			}

			private int TargetId()
			{
				return _targetId;
			}

			private void SetTargetId(int targetId)
			{
				this._targetId = targetId;
			}

			/// <summary>
			/// Applies the action to t and records each change in d for the history. setPersonal
			/// reports a SetPersonal action back to the caller.
			/// </summary>
			public void Modify(Ticket t, Dictionary<HistoryItem, object> d, ref bool setPersonal)
			{
				switch (ActionType())
				{
					case SpecialRuleActionType.SetTicketType:
						t.TicketTypeId = TargetId();
						AddHistory(d, HistoryItem.TicketTypeID, t.TicketTypeId);
						// Changing the type also moves the ticket to that type's team. 0 is stored
						// when the type has no team.
						var assignTeam = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT config_ticketType_teamid FROM dbo.config_ticketTypes WHERE config_ticketTypes.config_ticketTypes_id = @TicketId", DB.Instance.NewDBParameter("@TicketId", TargetId())));
						t.TeamId = assignTeam;
						AddHistory(d, HistoryItem.TeamID, t.TeamId);
						break;
					case SpecialRuleActionType.SetState:
						t.TicketStateId = TargetId();
						AddHistory(d, HistoryItem.TicketStateID, t.TicketStateId);
						break;
					case SpecialRuleActionType.SetPriority:
						t.Priority = TargetId();
						AddHistory(d, HistoryItem.Priority, t.Priority);
						break;
					case SpecialRuleActionType.AssignToTeam:
						t.TeamId = TargetId();
						AddHistory(d, HistoryItem.TeamID, t.TeamId);
						break;
					case SpecialRuleActionType.AssignToAgent:
						// Finds the agent whose adminEmail row names the target as aliasOfAgent
						// and whose config_email_userid is above 1. The agent stays unchanged when
						// none is found.
						var assign = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT config_email_agentid FROM dbo.config_email INNER JOIN dbo.adminEmail ON config_email_agentid=adminEmail.user_id WHERE config_email_userid > @Userid AND adminEmail.aliasOfAgent = @AliasOfAgent", DB.Instance.NewDBParameter("@Userid", 1), DB.Instance.NewDBParameter("@AliasOfAgent", Utils.FixDbNullInt(TargetId()))));
						if (assign != 0)
						{
							t.AgentId = assign;
							AddHistory(d, HistoryItem.AgentID, t.AgentId);
						}
						break;
					case SpecialRuleActionType.SetPersonal:
						// Any non-zero target makes the ticket personal; 0 clears the flag.
						t.IsPersonal = Convert.ToBoolean(TargetId());
						setPersonal = t.IsPersonal;
						break;
					case SpecialRuleActionType.AddTask:
						// Only the first AddTask action that reaches a given history dictionary
						// adds tasks. Later ones find HistoryItem.Action already present and do
						// nothing.
						if (!d.ContainsKey(HistoryItem.Action))
						{
							var agents = new List<int>();
							var agentsAdded = new List<int>();
							var teamsAdded = new List<int>();
							// Collects the agents who may receive tasks. Agents assigned in the
							// task type but missing from this list are skipped.
							using (var agentDataset = DB.Instance.ExecuteDataset("SELECT * FROM dbo.config_email WHERE config_email_userid > @Userid", DB.Instance.NewDBParameter("@Userid", 1)))
							{
								foreach (DataRow row in agentDataset.Rows)
								{
									agents.Add(Utils.FixDbNullInt(row["config_email_agentid"]));
								}
							}

							using (var rulesDataset = DB.Instance.ExecuteDataset("SELECT * FROM dbo.config_tasktype WHERE config_tasktype_id = @TaskTypeId AND config_email_userid > @Userid",
								DB.Instance.NewDBParameter("@TaskTypeId", TargetId()),
								DB.Instance.NewDBParameter("@Userid", 1)))
							using (var taskTypeAgentsDataset = DB.Instance.ExecuteDataset("SELECT * FROM dbo.config_tasktype_agents WHERE config_tasktype_id = @TaskTypeId AND config_email_userid > @Userid",
								DB.Instance.NewDBParameter("@TaskTypeId", TargetId()),
								DB.Instance.NewDBParameter("@Userid", 1)))
							using (var taskTypeTeamsDataset = DB.Instance.ExecuteDataset("SELECT * FROM dbo.config_tasktype_teams WHERE config_tasktype_id = @TaskTypeId AND config_email_userid > @Userid",
								DB.Instance.NewDBParameter("@TaskTypeId", TargetId()),
								DB.Instance.NewDBParameter("@Userid", 1)))
							{
								foreach (DataRow row in rulesDataset.Rows)
								{
									var task = new Task() { Description = string.Empty, AgentDic = new Dictionary<int, bool>(), TeamDic = new Dictionary<int, bool>() };

									// Start and end are offsets in minutes from the database time.
									// startDateOffset 60 with durationMinutes 30 gives a task from
									// 60 to 90 minutes ahead.
									var assignedDate = DateTimeServiceHelper.GetDatabaseDateTime().AddMinutes(Utils.FixDbNullInt(row["startDateOffset"]));
									var finishDate = DateTimeServiceHelper.GetDatabaseDateTime().AddMinutes(Utils.FixDbNullInt(row["startDateOffset"]) + Utils.FixDbNullInt(row["durationMinutes"]));
									foreach (DataRow agentRow in taskTypeAgentsDataset.Rows)
									{
										var agent = Utils.FixDbNullInt(agentRow["config_email_agentid"]);
										var followUp = Utils.FixDbNull<bool>(agentRow["sendEmailReminder"]);
										// agentsAdded and teamsAdded live outside the row loop, so
										// an agent or team is attached only to the first task
										// created for this type.
										if (agents.Contains(agent) && !agentsAdded.Contains(agent))
										{
											agentsAdded.Add(agent);
											task.AgentDic.Add(agent, followUp);
										}
									}

									foreach (DataRow teamRow in taskTypeTeamsDataset.Rows)
									{
										var team = Utils.FixDbNullInt(teamRow["config_email_teamid"]);
										var followUp = Utils.FixDbNull<bool>(teamRow["sendEmailReminder"]);
										if (!teamsAdded.Contains(team))
										{
											teamsAdded.Add(team);
											// Team 0 stands for the default ticket type team.
											task.TeamDic.Add(team != 0 ? team : MailConfig.DefaultTicketTypeTeam, followUp);
										}
									}

									task.Date = assignedDate;
									task.EndDate = finishDate;
									task.Title = Utils.FixDbNull<string>(row["title"]);
									task.Description = Utils.FixDbNull<string>(row["description"]);
									task.TypeId = Utils.FixDbNullInt(row["config_tasktype_id"]);
									task.AllDay = Utils.FixDbNull<bool>(row["allDay"]);
									task.ShowToTeam = Utils.FixDbNull<bool>(row["showToTeam"]);
									task.RuleId = TargetId();

									if (t.TaskList == null)
									{
										t.TaskList = new List<Task>();
									}

									t.TaskList.Add(task);

									AddHistory(d, HistoryItem.Action, task.Title);
								}
							}
						}
						break;
					case SpecialRuleActionType.FollowUp:
						// Returns at once: the flag is recorded only in the history, and the
						// ticket itself is not changed.
						AddHistory(d, HistoryItem.Type, new KeyValuePair<HistoryType, int>(HistoryType.Flagged, TargetId()));
						return;
					case SpecialRuleActionType.AssignToAgentAndSubscribePreviousAgent:
						// The current agent, if any, becomes a subscriber before the new agent is
						// looked up the same way as AssignToAgent. When no agent is found, the
						// ticket keeps its old agent, who is now also a subscriber.
						var previousAgent = t.AgentId;
						if (previousAgent != null)
						{
							if (t.SubscriberIdList == null)
							{
								t.SubscriberIdList = new List<int>();
							}

							t.SubscriberIdList.Add(t.AgentId.Value);
							AddHistory(d, HistoryItem.Type, new KeyValuePair<HistoryType, int>(HistoryType.NewSubscriber, t.AgentId.Value));
						}
						var assignAgent = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT config_email_agentid FROM dbo.config_email INNER JOIN dbo.adminEmail ON config_email_agentid=adminEmail.user_id WHERE config_email_userid > @Userid AND adminEmail.aliasOfAgent = @AliasOfAgent", DB.Instance.NewDBParameter("@Userid", 1), DB.Instance.NewDBParameter("@AliasOfAgent", Utils.FixDbNullInt(TargetId()))));
						if (assignAgent != 0)
						{
							t.AgentId = assignAgent;
							AddHistory(d, HistoryItem.AgentID, t.AgentId);
						}
						break;
				}
			}

			/// <summary>
			/// For HistoryItem.Action the value is appended to a List&lt;string&gt; of titles, so
			/// every task title is kept. Every other item keeps only its latest value.
			/// </summary>
			private static void AddHistory(Dictionary<HistoryItem, object> history, HistoryItem type, object value)
			{
				if (HistoryItem.Action == type)
				{
					var titles = new List<string>();

					if (history.ContainsKey(type))
					{
						titles = (List<string>)history[type];
					}

					titles.Add(value.ToString());
					if (history.ContainsKey(type))
						history[type] = titles;
					else
						history.Add(type, titles);

					return;
				}
				if (history.ContainsKey(type) && (HistoryItem.Action != type))
					history[type] = value;
				else
					history.Add(type, value);

			}
		}

		/// <summary>
		/// Conditions are grouped by type, and a rule matches only when every condition in every
		/// group is true, a plain AND. On a match, the actions run in the order they were added.
		/// </summary>
		public class SpecialRule
		{
			private readonly Dictionary<SpecialRuleCondition.SpecialRuleConditionType, List<SpecialRuleCondition>> conditions = new Dictionary<SpecialRuleCondition.SpecialRuleConditionType, List<SpecialRuleCondition>>();
			private readonly List<SpecialRuleAction> actions = new List<SpecialRuleAction>();

			public bool StopDispatching = false;
			public int RuleId = 0;

			public void Add(SpecialRuleCondition condition)
			{
				if (!conditions.ContainsKey(condition.Type))
				{
					conditions[condition.Type] = new List<SpecialRuleCondition>();
				}
				conditions[condition.Type].Add(condition);
			}

			public void Add(SpecialRuleAction action)
			{
				actions.Add(action);
			}

			public bool Handle(Ticket t, User u, Dictionary<HistoryItem, object> d,
				ref bool setPersonal)
			{
				// A rule without conditions never matches, so its actions never run.
				if (conditions.Count == 0)
				{
					return false;
				}

				if (conditions.Values.All(x => x == null || x.Count == 0))
					return false;

				// All stops at the first condition that is not true, so later conditions are not
				// evaluated.
				bool result = conditions.Values.All(x => x.All(y => y.IsMatch(t, u)));

				if (result)
				{
					foreach (var action in actions)
					{
						action.Modify(t, d, ref setPersonal);
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Copy-in, copy-out like Accounts, so a caller iterating the rules is unaffected by a
		/// concurrent reload.
		/// </summary>
		public static IEnumerable<SpecialRule> SpecialRules
		{
			get
			{
				lock (_lockSpecialRules)
					return new List<SpecialRule>(_specialRules);
			}
			set
			{
				lock (_lockSpecialRules)
					_specialRules = (value == null
						? new List<SpecialRule>()
						: new List<SpecialRule>(value));
			}
		}

		private static readonly object _lockSpecialRules = new object();
		private static IEnumerable<SpecialRule> _specialRules = new List<SpecialRule>();
		private static readonly object _lockDefaultTicketType = new object();
		private static int _defaultTicketType = 1;

		/// <summary>
		/// Read from adminSettings. UpdateConfig also uses it to look up DefaultTicketTypeTeam.
		/// </summary>
		public static int DefaultTicketType
		{
			get { lock (_lockDefaultTicketType) return _defaultTicketType; }
			set { lock (_lockDefaultTicketType) _defaultTicketType = value; }
		}

		private static readonly object _lockDefaultTicketTypeTeam = new object();
		private static int _defaultTicketTypeTeam = 1;

		public static int DefaultTicketTypeTeam
		{
			get { lock (_lockDefaultTicketTypeTeam) return _defaultTicketTypeTeam; }
			set { lock (_lockDefaultTicketTypeTeam) _defaultTicketTypeTeam = value; }
		}

		private static readonly object _lockDefaultLanguage = new object();
		private static int _defaultLanguage = 1;

		public static int DefaultLanguage
		{
			get { lock (_lockDefaultLanguage) return _defaultLanguage; }
			set { lock (_lockDefaultLanguage) _defaultLanguage = value; }
		}

		private static readonly object _lockBuildInAdminUserId = new object();
		private static int _buildInAdminUserId = 0;

		public static int BuildInAdminUserId
		{
			get { lock (_lockBuildInAdminUserId) return _buildInAdminUserId; }
			set { lock (_lockBuildInAdminUserId) _buildInAdminUserId = value; }
		}

		private static int _buildInAdminAgentId = 0;

		/// <summary>
		/// Shares _lockBuildInAdminUserId with BuildInAdminUserId.
		/// </summary>
		public static int BuildInAdminAgentId
		{
			get { lock (_lockBuildInAdminUserId) return _buildInAdminAgentId; }
			set { lock (_lockBuildInAdminUserId) _buildInAdminAgentId = value; }
		}

		private static readonly object _lockClientReplyTicketState = new object();
		private static int _clientReplyTicketState = 0;

		public static int ClientReplyTicketState
		{
			get { lock (_lockClientReplyTicketState) return _clientReplyTicketState; }
			set { lock (_lockClientReplyTicketState) _clientReplyTicketState = value; }
		}

		private static readonly object _lockDefaultPriority = new object();
		private static int _defaultPriority = 2;

		/// <summary>
		/// Serves as the fallback priority for the automatic close history when the ticket's
		/// history row has none.
		/// </summary>
		public static int DefaultPriority
		{
			get { lock (_lockDefaultPriority) return _defaultPriority; }
			set { lock (_lockDefaultPriority) _defaultPriority = value; }
		}

		private static readonly object _lockAllowAttachments = new object();
		private static bool _allowAttachments = false;

		public static bool AllowAttachments
		{
			get { lock (_lockAllowAttachments) return _allowAttachments; }
			private set { lock (_lockAllowAttachments) _allowAttachments = value; }
		}

		private static readonly object _lockAttachmentsFolder = new object();
		private static string _attachmentsFolder = string.Empty;

		/// <summary>
		/// Always ends with a backslash after UpdateConfig.
		/// </summary>
		public static string AttachmentsFolder
		{
			get { lock (_lockAttachmentsFolder) return _attachmentsFolder; }
			set { lock (_lockAttachmentsFolder) _attachmentsFolder = value; }
		}

		private static readonly object _lockAttachmentsFolderCredential = new object();
		private static Credential _attachmentsFolderCredential = null;

		public static Credential AttachmentsFolderCredential
		{
			get { lock (_lockAttachmentsFolderCredential) return _attachmentsFolderCredential; }
			set { lock (_lockAttachmentsFolderCredential) _attachmentsFolderCredential = value; }
		}

		/// <summary>
		/// The executing assembly's directory plus webconfigdns, ending in a backslash. Used as the
		/// attachment folder whenever no custom folder applies.
		/// </summary>
		private static readonly string webconfigdnsfolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\webconfigdns\\";
		private static readonly object _lockAutoAssignEnabled = new object();
		private static bool _autoAssignEnabled = false;

		public static bool AutoAssignEnabled
		{
			get { lock (_lockAutoAssignEnabled) return _autoAssignEnabled; }
			set { lock (_lockAutoAssignEnabled) _autoAssignEnabled = value; }
		}
		public enum AutoAssignTypeEnum
		{
			Manual = 1,
			DefaultAgent = 2,
			RoundRobin = 3,
			LoadBalancing = 4
		}
		public enum HistoryStatus
		{
			created = 0,
			resolved = 1,
			error = 2,
			lowPriority = 3
		}

		private static readonly object _lockAutoAssignType = new object();
		private static AutoAssignTypeEnum _autoAssignType;

		public static AutoAssignTypeEnum AutoAssignType
		{
			get { lock (_lockAutoAssignType) return _autoAssignType; }
			set { lock (_lockAutoAssignType) _autoAssignType = value; }
		}

		public class AssignExclusions
		{
			public enum ExcludeType
			{
				Agent = 1,
				AgentTeam = 2,
				TicketType = 3,
				TicketState = 4,
				TicketPriority = 5
			}

			/// <summary>
			/// Reads every exclusion row and returns the agent ids to avoid: agents named directly
			/// plus all members of excluded teams, possibly repeated. Returns null as soon as a row
			/// matches the ticket's type, state or priority, and callers then assign nobody. An
			/// empty list means nothing is excluded.
			/// </summary>
			public static List<Int32?> Exclude(IDbConnection conn, Ticket t)
			{
				var exclude = new List<Int32?>();
				using (DataTable exclusions = DB.Instance.ExecuteDataset(conn, "SELECT dbo.config_user_exclude.exclude_type_id, dbo.config_user_exclude.target_id FROM dbo.config_user_exclude"))
				{
					foreach (DataRow row in exclusions.Rows)
					{
						if (Utils.FixDbNullInt(row["exclude_type_id"]) == ((int)ExcludeType.Agent))
						{
							exclude.Add(new Int32?(Utils.FixDbNullInt(row["target_id"])));
						}
						if (Utils.FixDbNullInt(row["exclude_type_id"]) == ((int)ExcludeType.AgentTeam))
						{
							foreach (DataRow innerRow in DB.Instance.ExecuteDataset(conn,
								@"SELECT dbo.agents_teams.agent_id FROM dbo.config_email INNER JOIN dbo.agents_teams ON dbo.agents_teams.agent_id=dbo.config_email.config_email_agentid WHERE team_id = @TeamId",
								DB.Instance.NewDBParameter("@TeamId", Utils.FixDbNullInt(row["target_id"]))
							).Rows)
							{
								exclude.Add(new Int32?(Utils.FixDbNullInt(innerRow["agent_id"])));
							}
						}
						if (Utils.FixDbNullInt(row["exclude_type_id"]) == ((int)ExcludeType.TicketType) && t.TicketTypeId == Utils.FixDbNullInt(row["target_id"]))
						{
							return null;
						}
						if (Utils.FixDbNullInt(row["exclude_type_id"]) == ((int)ExcludeType.TicketState) && t.TicketStateId == Utils.FixDbNullInt(row["target_id"]))
						{
							return null;
						}
						if (Utils.FixDbNullInt(row["exclude_type_id"]) == ((int)ExcludeType.TicketPriority) && t.Priority == Utils.FixDbNullInt(row["target_id"]))
						{
							return null;
						}
					}
				}
				return exclude;
			}
		}

		private static readonly object _lockAadLastAgentId = new object();
		/// <summary>
		/// The last agent chosen by round robin. It is shared across all teams and kept for the
		/// life of the process; 0 means start from the lowest id.
		/// </summary>
		private static int _aadLastAgentId = 0;

		/// <summary>
		/// Sets t.AgentId by the configured strategy and returns whether the ticket has an agent
		/// afterwards. This is also true when the ticket already had one and no strategy changed
		/// it. Manual and unknown types assign nothing.
		/// </summary>
		public static bool AutoAssignTicket(Ticket t, IDbConnection conn, DL.Infrastructure.ISqlRepository sqlRepository)
		{
			var inc = 3;
			var incLoadBalancing = 2;
			var agent = 0;
			var agents = string.Empty;
			switch (AutoAssignType)
			{
				case AutoAssignTypeEnum.DefaultAgent:
					agent = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn,
						"SELECT ticket_type_default_agentid FROM dbo.config_ticketTypes WHERE config_ticketTypes_id = @TicketId AND ticket_type_default_agent_active = @IsActive",
						DB.Instance.NewDBParameter("@TicketId", t.TicketTypeId),
						DB.Instance.NewDBParameter("@IsActive", 1)
					));
					// Uses the ticket type's active default agent unless that agent is excluded,
					// in which case AgentId is cleared. When the ticket itself is excluded (null),
					// AgentId is left as it was.
					if (agent > 0)
					{
						var excludedAgents = AssignExclusions.Exclude(conn, t);
						if (excludedAgents != null)
						{
							t.AgentId = !excludedAgents.Contains(agent) ? (int?)agent : null;
						}
					}
					break;
				case AutoAssignTypeEnum.RoundRobin:
					// The lock makes choosing and storing the last agent one step, so two tickets
					// handled at the same time cannot pick the same next agent.
					lock (_lockAadLastAgentId)
					{
						var IDsForNextAgent = AssignExclusions.Exclude(conn, t);
						if (IDsForNextAgent != null)
						{
							// Three fixed parameters come first. Each excluded id gets @param3,
							// @param4 and so on, and adds an AND agent_id <> clause.
							IDbDataParameter[] param = new IDbDataParameter[IDsForNextAgent.Count + inc];
							param[0] = DB.Instance.NewDBParameter("@lastagent", _aadLastAgentId);
							param[1] = DB.Instance.NewDBParameter("@userid", 1);
							param[2] = DB.Instance.NewDBParameter("@config_email_teamid", t.TeamId);
							if (IDsForNextAgent.Count > 0)
							{
								foreach (var excludedAgentID in IDsForNextAgent)
								{
									agents = agents + @" AND aTei.agent_id <> @param" + inc.ToString();
									param[inc] = DB.Instance.NewDBParameter(@"param" + inc.ToString(), excludedAgentID);
									inc = inc + 1;
								}
							}
							// Picks the lowest agent id above the last one in the ticket's team,
							// or wraps to the lowest when none is higher; ids must exceed 1. With
							// team agents 5, 8 and 12 and last 8, this gives 12, and the next call
							// wraps to 5.
							agent = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(
								conn,
								"SELECT ISNULL((SELECT TOP 1 aTei.agent_id FROM dbo.agents_teams aTei INNER JOIN dbo.config_email ON dbo.config_email.config_email_agentid = aTei.agent_id " +
								"WHERE aTei.agent_id > @lastagent AND aTei.agent_id > @userid AND aTei.team_id = @config_email_teamid" +
								agents + @" ORDER BY aTei.agent_id ASC), (SELECT TOP 1 aTei.agent_id FROM dbo.agents_teams aTei INNER JOIN dbo.config_email ON dbo.config_email.config_email_agentid = aTei.agent_id " +
								"WHERE aTei.agent_id > @userid AND aTei.team_id = @config_email_teamid" +
								agents + @" ORDER BY aTei.agent_id ASC))",
								param));

							if (agent > 0)
							{
								_aadLastAgentId = agent;
								t.AgentId = agent;
							}
						}
					}
					break;
				case AutoAssignTypeEnum.LoadBalancing:
					{
						var IDsForNextAgent = AssignExclusions.Exclude(conn, t);
						if (IDsForNextAgent != null)
						{
							// Builds the same exclusion clauses, numbered from @param2 after two
							// fixed parameters. sqlRepository.GetAgentId makes the actual choice.
							IDbDataParameter[] param = new IDbDataParameter[IDsForNextAgent.Count + incLoadBalancing];
							param[0] = DB.Instance.NewDBParameter("@config_email_userid", 1);
							param[1] = DB.Instance.NewDBParameter("@config_email_teamid", t.TeamId);
							if (IDsForNextAgent.Count > 0)
							{
								foreach (var excludedAgentID in IDsForNextAgent)
								{
									agents = agents + @" AND aTei.agent_id <> @param" + incLoadBalancing.ToString();
									param[incLoadBalancing] = DB.Instance.NewDBParameter(@"param" + incLoadBalancing.ToString(), excludedAgentID);
									incLoadBalancing = incLoadBalancing + 1;
								}
							}

							agent = sqlRepository.GetAgentId(DB.Instance, conn, agents, param);

							if (agent > 0)
							{
								t.AgentId = agent;
							}
						}
					}
					break;
				case AutoAssignTypeEnum.Manual:
				default:
					break;
			}
			return t.AgentId != null;
		}
	}
}
