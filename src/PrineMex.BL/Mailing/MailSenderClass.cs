/*
 * Holds one outgoing mail job. It bundles a Rebex MailMessage with the account and outgoing
 * protocol to send it with, the ticket and history ids it belongs to, flags for whether the ticket
 * or history record should be updated, a date, a retry count and an error text. Every field is
 * read and written through a public property with no checks, and the constructor sets all ten at
 * once. Clone passes each property back into that constructor, so the copy has its own counters
 * and flags but refers to the same MailMessage object as the original.
 */
using System;
using Rebex.Mail;

namespace PrineMex.BL.Mailing
{
	public class MailSenderClass
	{
		private MailConfig.EmailAccount email;

		private MailMessage mailMessage;

		private int ticketid;

		private int histid;

		private bool updateTicket;

		private bool updateHistory;

		private DateTime date;

		private int retries;

		private string error;

		private MailConfig.EmailAccount.OutgoingMailProtocol protocol;

		public MailConfig.EmailAccount Email
		{
			get
			{
				return email;
			}
			set
			{
				email = value;
			}
		}

		public MailMessage MailMessage
		{
			get
			{
				return mailMessage;
			}
			set
			{
				mailMessage = value;
			}
		}

		public int TicketId
		{
			get
			{
				return ticketid;
			}
			set
			{
				ticketid = value;
			}
		}

		public int HistId
		{
			get
			{
				return histid;
			}
			set
			{
				histid = value;
			}
		}

		public bool UpdateTicket
		{
			get
			{
				return updateTicket;
			}
			set
			{
				updateTicket = value;
			}
		}

		public bool UpdateHistory
		{
			get
			{
				return updateHistory;
			}
			set
			{
				updateHistory = value;
			}
		}

		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
			}
		}

		public int Retries
		{
			get
			{
				return retries;
			}
			set
			{
				retries = value;
			}
		}

		public string Error
		{
			get
			{
				return error;
			}
			set
			{
				error = value;
			}
		}

		public MailConfig.EmailAccount.OutgoingMailProtocol Protocol
		{
			get
			{
				return protocol;
			}
			set
			{
				protocol = value;
			}
		}

		/// <summary>
		/// The parameter named email is the MailMessage, while account is what goes into Email;
		/// every argument is stored as given, nulls included.
		/// </summary>
		public MailSenderClass(MailConfig.EmailAccount account, MailMessage email, int ticketId, int histid, bool updateTicket, bool updateHist, DateTime date, int retries, string error, MailConfig.EmailAccount.OutgoingMailProtocol protocol)
		{
			Email = account;
			MailMessage = email;
			TicketId = ticketId;
			HistId = histid;
			UpdateTicket = updateTicket;
			UpdateHistory = updateHist;
			Date = date;
			Retries = retries;
			Error = error;
			Protocol = protocol;
		}

		/// <summary>
		/// Changing Retries or Error on the copy leaves the original untouched, but edits to the
		/// shared message's body or headers show through both.
		/// </summary>
		public MailSenderClass Clone()
		{
			return new MailSenderClass(Email, MailMessage, TicketId, HistId, UpdateTicket, UpdateHistory, Date, Retries, Error, Protocol);
		}
	}
}
