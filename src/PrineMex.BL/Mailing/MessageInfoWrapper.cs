/*
 * Gives one string-array view of a mail's subject, bodies, attachment names, sender addresses and
 * sender domains. The mail can arrive as an IMAP, POP3 or EWS message info or as a full
 * MailMessage, so the same matching code can run over all four. Instances come only from the
 * CreateWrapper overloads, since the subclasses are private and the base constructor protected.
 * Every property builds a new array on each read. Body holds HTML then text where both exist; for
 * Attachment an empty array means none, while null means names aren't available here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Rebex.Net;

namespace PrineMex.BL.Mailing
{
	public abstract class MessageInfoWrapper
	{
		private sealed class EwsWrapper : MessageInfoWrapper
		{
			private readonly EwsMessageInfo message;

			public override string[] Subject => new string[1] { message.Subject };

			/// <summary>
			/// Both slots hold the same Body.Content, so a check against either body gives the same
			/// result.
			/// </summary>
			public override string[] Body => new string[2]
			{
				message.Body.Content,
				message.Body.Content
			};

			/// <summary>
			/// Only tells "none" from "some": an empty array when the message has no attachments,
			/// null otherwise.
			/// </summary>
			public override string[] Attachment
			{
				get
				{
					if (!message.HasAttachments)
					{
						return new string[0];
					}
					return null;
				}
			}

			/// <summary>
			/// Reads the single From address, so the array always has one entry; Domain below takes
			/// its host part.
			/// </summary>
			public override string[] Sender => new List<string>
			{
				message.From.Address
			}.ToArray();

			public override string[] Domain => new List<string>
			{
				message.From.Host
			}.ToArray();

			internal EwsWrapper(EwsMessageInfo info)
			{
				message = info;
			}
		}

		private sealed class ImapWrapper : MessageInfoWrapper
		{
			private readonly ImapMessageInfo message;

			public override string[] Subject => new string[1] { message.Subject };

			public override string[] Body => new string[2] { message.BodyHtml, message.BodyText };

			public override string[] Attachment
			{
				get
				{
					if (!message.HasAttachment)
					{
						return new string[0];
					}
					return null;
				}
			}

			public override string[] Sender
			{
				get
				{
					List<string> addresses = new List<string>();
					// One entry per From address, in list order; Domain below walks the same list
					// for the host parts.
					foreach (MailAddress sender in message.From)
					{
						addresses.Add(sender.Address);
					}
					return addresses.ToArray();
				}
			}

			public override string[] Domain
			{
				get
				{
					List<string> domains = new List<string>();
					foreach (MailAddress sender in message.From)
					{
						domains.Add(sender.Host);
					}
					return domains.ToArray();
				}
			}

			internal ImapWrapper(ImapMessageInfo info)
			{
				message = info;
			}
		}

		private sealed class MailMessageWrapper : MessageInfoWrapper
		{
			private readonly MailMessage message;

			public override string[] Subject => new string[1] { message.Subject };

			public override string[] Body => new string[2] { message.BodyHtml, message.BodyText };

			public override string[] Attachment
			{
				get
				{
					// Attachment names come first, then linked-resource names, with capacity
					// preset to their total.
					List<string> names = new List<string>(message.Attachments.Count + message.Resources.Count);
					names.AddRange(from a in message.Attachments
						select a.Name);
					names.AddRange(from a in message.Resources
						select a.Name);
					return names.ToArray();
				}
			}

			public override string[] Sender
			{
				get
				{
					List<string> addresses = new List<string>();
					foreach (MailAddress sender in message.From)
					{
						addresses.Add(sender.Address);
					}
					return addresses.ToArray();
				}
			}

			public override string[] Domain
			{
				get
				{
					List<string> domains = new List<string>();
					foreach (MailAddress sender in message.From)
					{
						domains.Add(sender.Host);
					}
					return domains.ToArray();
				}
			}

			internal MailMessageWrapper(MailMessage info)
			{
				message = info;
			}
		}

		private sealed class Pop3Wrapper : MessageInfoWrapper
		{
			private readonly Pop3MessageInfo message;

			public override string[] Subject => new string[1] { message.Subject };

			/// <summary>
			/// Neither body nor attachments are read for POP3, so callers must handle null for
			/// both.
			/// </summary>
			public override string[] Body => null;

			public override string[] Attachment => null;

			public override string[] Sender
			{
				get
				{
					List<string> addresses = new List<string>();
					foreach (MailAddress sender in message.From)
					{
						addresses.Add(sender.Address);
					}
					return addresses.ToArray();
				}
			}

			public override string[] Domain
			{
				get
				{
					List<string> domains = new List<string>();
					foreach (MailAddress sender in message.From)
					{
						domains.Add(sender.Host);
					}
					return domains.ToArray();
				}
			}

			internal Pop3Wrapper(Pop3MessageInfo info)
			{
				message = info;
			}
		}

		public abstract string[] Subject { get; }

		public abstract string[] Body { get; }

		public abstract string[] Attachment { get; }

		public abstract string[] Sender { get; }

		public abstract string[] Domain { get; }

		protected MessageInfoWrapper()
		{
			
		}

		/// <summary>
		/// The overload is picked at compile time by the argument's type.
		/// </summary>
		public static MessageInfoWrapper CreateWrapper(ImapMessageInfo info)
		{
			return new ImapWrapper(info);
		}

		public static MessageInfoWrapper CreateWrapper(Pop3MessageInfo info)
		{
			return new Pop3Wrapper(info);
		}

		public static MessageInfoWrapper CreateWrapper(EwsMessageInfo info)
		{
			return new EwsWrapper(info);
		}

		public static MessageInfoWrapper CreateWrapper(MailMessage info)
		{
			return new MailMessageWrapper(info);
		}
	}
}
