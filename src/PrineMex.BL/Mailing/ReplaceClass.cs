/*
 * Carries the values Mailing.GetRc reads for a ticket and Mailing.Replace substitutes into
 * templates, one property per field with no checks. Nothing is set at construction, so strings
 * start null and ints 0 until filled.
 */
namespace PrineMex.BL.Mailing
{
	public class ReplaceClass
	{
		private string username;

		private string agentname;

		private string updatername;

		private string useremail;

		private string agentemail;

		private string updateremail;

		private string ticketuserid;

		private string ticketagentid;

		private string ticketupdaterid;

		private int ticketid;

		private string subject;

		private string ticketstateid;

		private string tickettypeid;

		private string ticketstate;

		private string tickettype;

		private string replytype;

		private int languageid;

		/// <summary>
		/// Substituted for %ukn%. The others map the same way: AgentName %agn%, Updatername %unn%,
		/// Useremail %uke%, Agentemail %age%, Updateremail %une%, TicketUserId %ukd%,
		/// TicketUpdaterId %und%, TicketId %tid%, TicketState %tst%, TicketType %ttn%, Subject
		/// %sbj%.
		/// </summary>
		public string UserName
		{
			get
			{
				return username;
			}
			set
			{
				username = value;
			}
		}

		public string AgentName
		{
			get
			{
				return agentname;
			}
			set
			{
				agentname = value;
			}
		}

		public string Updatername
		{
			get
			{
				return updatername;
			}
			set
			{
				updatername = value;
			}
		}

		public string Useremail
		{
			get
			{
				return useremail;
			}
			set
			{
				useremail = value;
			}
		}

		public string Agentemail
		{
			get
			{
				return agentemail;
			}
			set
			{
				agentemail = value;
			}
		}

		public string Updateremail
		{
			get
			{
				return updateremail;
			}
			set
			{
				updateremail = value;
			}
		}

		public string TicketUserId
		{
			get
			{
				return ticketuserid;
			}
			set
			{
				ticketuserid = value;
			}
		}

		/// <summary>
		/// Besides filling %agd%, Replace tests this for emptiness to decide whether AgentName and
		/// Agentemail get the "no agent" text.
		/// </summary>
		public string TicketAgentId
		{
			get
			{
				return ticketagentid;
			}
			set
			{
				ticketagentid = value;
			}
		}

		public string TicketUpdaterId
		{
			get
			{
				return ticketupdaterid;
			}
			set
			{
				ticketupdaterid = value;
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

		public string Subject
		{
			get
			{
				return subject;
			}
			set
			{
				subject = value;
			}
		}

		/// <summary>
		/// GetRc doesn't set TicketStateId or TicketTypeId; it keeps the state and type keys in
		/// locals for its translation lookup.
		/// </summary>
		public string TicketStateId
		{
			get
			{
				return ticketstateid;
			}
			set
			{
				ticketstateid = value;
			}
		}

		public string TicketTypeId
		{
			get
			{
				return tickettypeid;
			}
			set
			{
				tickettypeid = value;
			}
		}

		public string TicketState
		{
			get
			{
				return ticketstate;
			}
			set
			{
				ticketstate = value;
			}
		}

		public string TicketType
		{
			get
			{
				return tickettype;
			}
			set
			{
				tickettype = value;
			}
		}

		public string ReplyType
		{
			get
			{
				return replytype;
			}
			set
			{
				replytype = value;
			}
		}

		/// <summary>
		/// Chooses the "no agent" text in Replace; GetRc stores 1 here when English is forced.
		/// </summary>
		public int LanguageId
		{
			get
			{
				return languageid;
			}
			set
			{
				languageid = value;
			}
		}

		public ReplaceClass()
		{
			
		}
	}
}
