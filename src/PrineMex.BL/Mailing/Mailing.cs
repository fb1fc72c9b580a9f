/*
 * Static helpers that turn ticket data into outgoing mail. GetRc reads a ticket's row into a
 * ReplaceClass, adding translated type and state names for non-English readers. Replace fills a
 * template's %xxx% placeholders from that object, first writing localized "no agent" texts into
 * it, so the ReplaceClass passed in is changed. AddAttachments turns attachment rows into inline
 * linked resources or ordinary attachments. RemoveHtmlTags derives flat text from HTML, and
 * GetSslMode maps a stored number to a Rebex SslMode. NodePositions lists every node of a parsed
 * HTML document in source order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using HtmlAgilityPack;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using Rebex.Mail;
using Rebex.Mime;
using Rebex.Mime.Headers;
using Rebex.Net;

namespace PrineMex.BL.Mailing
{
	public class Mailing
	{
		/// <summary>
		/// Flattens an HtmlAgilityPack tree into one list: AddNodes walks it parent-first, starting
		/// with the document node. The constructor then sorts by StreamPosition, the offset where
		/// each node starts in the source text, so Nodes reads in document order.
		/// </summary>
		public class NodePositions
		{
			public List<HtmlNode> Nodes = new List<HtmlNode>();

			public NodePositions(HtmlDocument doc)
			{
				AddNodes(doc.DocumentNode);
				Nodes.Sort((HtmlNode a, HtmlNode b) => a.StreamPosition.CompareTo(b.StreamPosition));
			}

			private void AddNodes(HtmlNode currentNode)
			{
				Nodes.Add(currentNode);
				foreach (HtmlNode childNode in currentNode.ChildNodes)
				{
					AddNodes(childNode);
				}
			}
		}

		public Mailing()
		{
			
		}

		public static string Replace(string replaceString, ReplaceClass rc)
		{
			// Name and email are defaulted only when the agent id is also empty. LanguageId 1, 24,
			// 30 and 34 each pick their own text, and any other value, including 0 on an unfilled
			// ReplaceClass, falls back to the English one.
			if (string.IsNullOrEmpty(rc.AgentName) && string.IsNullOrEmpty(rc.TicketAgentId))
			{
				switch (rc.LanguageId)
				{
				case 1:
					rc.AgentName = "No agent assigned";
					break;
				case 24:
					rc.AgentName = "Geen medewerker toegewezen";
					break;
				case 30:
					rc.AgentName = "Kein Agent zugewiesen";
					break;
				case 34:
					rc.AgentName = "Nessun agente assegnato";
					break;
				default:
					rc.AgentName = "No agent assigned";
					break;
				}
			}
			if (string.IsNullOrEmpty(rc.Agentemail) && string.IsNullOrEmpty(rc.TicketAgentId))
			{
				switch (rc.LanguageId)
				{
				case 1:
					rc.Agentemail = "No agent assigned";
					break;
				case 24:
					rc.Agentemail = "Geen medewerker toegewezen";
					break;
				case 30:
					rc.Agentemail = "Kein Agent zugewiesen";
					break;
				case 34:
					rc.Agentemail = "Nessun agente assegnato";
					break;
				default:
					rc.Agentemail = "No agent assigned";
					break;
				}
			}
			// This block must stay after the two above: they test TicketAgentId for emptiness, and
			// once it is filled here they would no longer apply.
			if (string.IsNullOrEmpty(rc.TicketAgentId))
			{
				switch (rc.LanguageId)
				{
				case 1:
					rc.TicketAgentId = "No agent assigned";
					break;
				case 24:
					rc.TicketAgentId = "Geen medewerker toegewezen";
					break;
				case 30:
					rc.TicketAgentId = "Kein Agent zugewiesen";
					break;
				case 34:
					rc.TicketAgentId = "Nessun agente assegnato";
					break;
				default:
					rc.TicketAgentId = "No agent assigned";
					break;
				}
			}
			// Placeholders match ignoring case, and every field used must be non-null or
			// Regex.Replace throws ArgumentNullException. Values are read as substitution
			// patterns, so a "$0" inside a value is expanded rather than copied. Example: "Ticket
			// %tid% is %TST%" with TicketId 42 and TicketState "Open" gives "Ticket 42 is Open".
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%ukn%", rc.UserName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%agn%", rc.AgentName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%unn%", rc.Updatername, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%uke%", rc.Useremail, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%age%", rc.Agentemail, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%une%", rc.Updateremail, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%ukd%", rc.TicketUserId, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%agd%", rc.TicketAgentId, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%und%", rc.TicketUpdaterId, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%tid%", rc.TicketId.ToString(), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%tst%", rc.TicketState, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%ttn%", rc.TicketType, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			replaceString = System.Text.RegularExpressions.Regex.Replace(replaceString, "%sbj%", rc.Subject, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return replaceString;
		}

		/// <summary>
		/// Only the first row returned for the ticket is used. With no rows it returns a
		/// ReplaceClass whose strings are all null and LanguageId 0, and the finally block still
		/// disposes the table.
		/// </summary>
		public static ReplaceClass GetRc(IScanConfig scanConfig, int ticketId, UserType uType, int languageId, bool forcedEnglish)
		{
			ReplaceClass replaceClass = new ReplaceClass();
			DataTable dataForTicket = scanConfig.SqlRepository.GetDataForTicket(DB.Instance, ticketId);
			try
			{
				if (dataForTicket.Rows.Count <= 0)
				{
					return replaceClass;
				}
				DataRow row = dataForTicket.Rows[0];
				// For a user, when TypeOnwer is not blank, the type name comes from the user
				// template column; agents, or tickets with a blank owner, get TYPENAME. The next
				// three lines make the same choice for the state name and for the type and state
				// keys.
				string ticketType = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row["TypeOnwer"].ToString()) || uType == UserType.Agent) ? row["TYPENAME"].ToString() : row["TicketTypeFromUserTemplate"].ToString());
				string ticketState = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row["StateOnwer"].ToString()) || uType == UserType.Agent) ? row["STATENAME"].ToString() : row["TicketStateFromUserTemplate"].ToString());
				string typeId = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row["TypeOnwer"].ToString()) || uType == UserType.Agent) ? row["TypeIdFromAgent"].ToString() : row["TypeOnwer"].ToString());
				string stateId = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row["StateOnwer"].ToString()) || uType == UserType.Agent) ? row["StateIDFromAgent"].ToString() : row["StateOnwer"].ToString());
				// Translations are looked up only for a non-English language that isn't forced to
				// English. A missing row or a blank val1 keeps the name chosen above.
				if (languageId != 1 && !forcedEnglish)
				{
					using (DataTable typeTranslation = DB.Instance.ExecuteDataset("SELECT val1 FROM sys_translations WHERE text=@text AND language_id = @langId", DB.Instance.NewDBParameter("@text", typeId), DB.Instance.NewDBParameter("@langId", languageId)))
					{
						if (typeTranslation.Rows.Count > 0)
						{
							string translatedType = Utils.FixDbNull<string>(typeTranslation.Rows[0]["val1"].ToString());
							ticketType = ((!string.IsNullOrWhiteSpace(translatedType)) ? translatedType : ticketType);
						}
					}
					using DataTable stateTranslation = DB.Instance.ExecuteDataset("SELECT val1 FROM sys_translations WHERE text=@text AND language_id = @langId", DB.Instance.NewDBParameter("@text", stateId), DB.Instance.NewDBParameter("@langId", languageId));
					if (stateTranslation.Rows.Count > 0)
					{
						string translatedState = Utils.FixDbNull<string>(stateTranslation.Rows[0]["val1"].ToString());
						ticketState = ((!string.IsNullOrWhiteSpace(translatedState)) ? translatedState : ticketState);
					}
				}
				replaceClass.TicketType = ticketType;
				replaceClass.TicketState = ticketState;
				replaceClass.Subject = Utils.FixDbNull<string>(row["SUBJECT"].ToString());
				replaceClass.TicketUserId = Utils.FixDbNull<string>(row["TicketUserId"].ToString());
				replaceClass.UserName = Utils.FixDbNull<string>(row["ukn"].ToString());
				replaceClass.Useremail = Utils.FixDbNull<string>(row["ukemail"].ToString());
				replaceClass.TicketAgentId = Utils.FixDbNull<string>(row["TicketAgentId"].ToString());
				replaceClass.AgentName = Utils.FixDbNull<string>(row["agn"].ToString());
				replaceClass.Agentemail = Utils.FixDbNull<string>(row["agnemail"].ToString());
				replaceClass.TicketUpdaterId = Utils.FixDbNull<string>(row["PersonID"].ToString());
				replaceClass.Updatername = Utils.FixDbNull<string>(row["unn"].ToString());
				replaceClass.Updateremail = Utils.FixDbNull<string>(row["unemail"].ToString());
				replaceClass.TicketId = ticketId;
				// Forcing English stores 1, so Replace later picks the English "no agent" text
				// whatever languageId was passed.
				replaceClass.LanguageId = (forcedEnglish ? 1 : languageId);
			}
			finally
			{
				if (dataForTicket != null)
				{
					dataForTicket.Dispose();
				}
			}
			return replaceClass;
		}

		/// <summary>
		/// The file path is MailConfig.AttachmentsFolder joined to SavedName by plain
		/// concatenation. In inline mode a row is used only if its GUID occurs in the text or HTML
		/// content; it becomes a LinkedResource whose Content-ID is that GUID. Otherwise every row
		/// is added as an Attachment.
		/// </summary>
		public static void AddAttachments(int ticketId, DataTable attachmentsTable, string contentText, string contentHtml, List<LinkedResource> resources, List<Attachment> attachmentsList, bool isInline)
		{
			foreach (DataRow row in attachmentsTable.Rows)
			{
				// A failure on one row, such as a missing file or a null content string making
				// Contains throw, is logged with the ticket id and only that row is skipped.
				try
				{
					string guid = Utils.FixDbNull<string>(row["GUID"]);
					string savedFilePath = MailConfig.AttachmentsFolder + Utils.FixDbNull<string>(row["SavedName"]);
					string fileName = Utils.FixDbNull<string>(row["OrgPath"]);
					string name = Utils.FixDbNull<string>(row["ReferenceId"]);
					if (isInline)
					{
						if (contentText.Contains(guid) || contentHtml.Contains(guid))
						{
							resources.Add(new LinkedResource(new FileStream(savedFilePath, FileMode.Open, FileAccess.Read), fileName, name)
							{
								ContentId = new MessageId(guid)
							});
						}
					}
					else
					{
						attachmentsList.Add(new Attachment(savedFilePath, fileName));
					}
				}
				catch (Exception ex)
				{
					Logging.DBG(ex.ToString() + " AddAttachmentError. TicketId:" + ticketId);
				}
			}
		}

		/// <summary>
		/// Removes whole head and style blocks, every tag and each &amp;nbsp;, then trims and
		/// deletes line breaks, so "&lt;p&gt;Hi&amp;nbsp;there&lt;/p&gt;\r\n&lt;p&gt;Bye&lt;/p&gt;"
		/// gives "HithereBye". The block alternatives match only exact lower-case "&lt;head&gt;"
		/// and "&lt;style&gt;"; a "&lt;style type=...&gt;" loses just its tags and keeps its CSS
		/// text.
		/// </summary>
		public static string RemoveHtmlTags(string inputHTML)
		{
			try
			{
				// With RegexOptions.Singleline, '.' also matches a newline, so head or style
				// blocks that span several lines are removed as a whole.
				return System.Text.RegularExpressions.Regex.Replace(inputHTML, "(<head>.*?</head>)|(<style>.*?</style>)|(<.*?>)|(&nbsp;)", string.Empty, System.Text.RegularExpressions.RegexOptions.Singleline).Trim().Replace("\r\n", string.Empty)
					.Replace("\n", string.Empty);
			}
			catch (Exception ex)
			{
				Logging.DBG("Mailing.RemoveHtmlTags: " + ex.ToString());
			}
			// Reached only when the regex throws, for example on null input; the input comes back
			// unchanged.
			return inputHTML;
		}

		public static void AddAutoReplyMailHeaders(MailMessage email)
		{
			email.Headers.Add("X-Autoreply", "yes");
			email.Headers.Add("X-MS-Exchange-Organization-AutoReply", "yes");
			email.Headers.Add("X-AutoResponseSuppress", "All");
			email.Headers.Add("Precedence", string.Empty);
		}

		/// <summary>
		/// 1 maps to Explicit, 2 to Implicit, and any other value, 0 or negative included, to None.
		/// </summary>
		public static SslMode GetSslMode(int sslMode)
		{
			return sslMode switch
			{
				1 => SslMode.Explicit, 
				2 => SslMode.Implicit, 
				_ => SslMode.None, 
			};
		}
	}
}
