/*
 * Holds the data for one notification as a plain mutable object: ticket identifiers and the
 * ticket's team, state, type and priority; updater, client and agent identifiers; several
 * recipient and skip lists; the history type, email style and prepared MailClass messages. Every
 * property is a direct get/set over a private field, with no checks or side effects. The
 * constructor sets nothing, so each member starts at its type's default until a caller assigns it.
 * List members are shared by reference, so whoever fills the object and whoever reads it work on
 * the same List instances.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.BL.Mailing
{
    /// <summary>
    /// No property validates or converts its value, so negative or zero identifiers are stored as
    /// given. Until assigned, ints are 0, bools are false, lists and the string are null, and the
    /// DateTime is DateTime.MinValue.
    /// </summary>
    public class EmailInfo
    {
        /// <summary>
        /// Like every int field here, this stays 0 unless assigned. The class has no separate
        /// has-value flag, so a reader cannot tell an unset identifier from an explicit 0.
        /// </summary>
        private int ticketId;

        private int histId;

        private int noteId;

        /// <summary>
        /// The updater, client, ticket agent and subscribed agent each have both an agent id and a
        /// user id. Nothing in this class links the two halves of a pair, so the caller must keep
        /// them consistent.
        /// </summary>
        private int updaterUserId;

        private int updaterAgentId;

        private int clientUserId;

        private int clientAgentId;

        private int clientLanguageId;

        private int agentUserId;

        private int ticketAgentUserId;

        private int ticketAgentId;

        private int subscribedAgentId;

        private int subscribedAgentUserId;

        private int ticketTeamId;

        private int ticketStateId;

        private int ticketTypeId;

        private int ticketPriority;

        /// <summary>
        /// This field is exposed through the property spelled Agentinitiated, with a lower-case i,
        /// so code that binds by property name must use that spelling.
        /// </summary>
        private bool agentInitiated;

        private bool unauthorised;

        private bool isPersonal;

        private bool updaterIsAgentInSameTeam;

        /// <summary>
        /// The constructor creates none of the List fields, so each reads as null until a caller
        /// assigns a list. Readers must check for null before enumerating or calling Contains.
        /// </summary>
        private List<int> allClientsUserId;

        private List<int> allCcClientsUserId;

        private List<int> allRelatedAgentsAgentId;

        private List<int> allRelatedAgentsUserId;

        private List<int> allAgentList;

        private List<int> allAgentUserIdList;

        private List<int> allUpdaterUserId;

        /// <summary>
        /// This only holds the list. No member here consults it when filling the other lists, so
        /// any exclusion is left to the code that reads it.
        /// </summary>
        private List<int> skipUserIdList;

        private List<int> updaterTeamList;

        /// <summary>
        /// Defaults to DateTime.MinValue. The setter keeps whatever DateTimeKind the assigned value
        /// has.
        /// </summary>
        private DateTime dateChanged;

        /// <summary>
        /// Uses the same HistoryType enum that HistoryController.InsertHistory writes as the TypeID
        /// column. If left unassigned, it holds the enum's zero value.
        /// </summary>
        private HistoryType type;

        private EmailStyle style;

        /// <summary>
        /// Each MailClass entry bundles a UserType, a ReplyType and a Rebex MailMessage, so this
        /// list can carry several messages for different recipient kinds. It stays null until set.
        /// </summary>
        private List<MailClass> mailClassLists;

        /// <summary>
        /// Exposed as AccountID, with upper-case ID, unlike the other Id-suffixed properties.
        /// </summary>
        private int accountId;

        /// <summary>
        /// Null until assigned, and no format check is made on the address.
        /// </summary>
        private string aliasEmail;

        public int TicketId
        {
            get
            {
                return ticketId;
            }

            set
            {
                ticketId = value;
            }
        }

        public int HistId
        {
            get
            {
                return histId;
            }

            set
            {
                histId = value;
            }
        }

        public int NoteId
        {
            get
            {
                return noteId;
            }

            set
            {
                noteId = value;
            }
        }

        public int UpdaterUserId
        {
            get
            {
                return updaterUserId;
            }

            set
            {
                updaterUserId = value;
            }
        }

        public int UpdaterAgentId
        {
            get
            {
                return updaterAgentId;
            }

            set
            {
                updaterAgentId = value;
            }
        }

        public int ClientUserId
        {
            get
            {
                return clientUserId;
            }

            set
            {
                clientUserId = value;
            }
        }

        public int ClientAgentId
        {
            get
            {
                return clientAgentId;
            }

            set
            {
                clientAgentId = value;
            }
        }

        public int ClientLanguageId
        {
            get
            {
                return clientLanguageId;
            }

            set
            {
                clientLanguageId = value;
            }
        }

        public int AgentUserId
        {
            get
            {
                return agentUserId;
            }

            set
            {
                agentUserId = value;
            }
        }

        public int TicketAgentUserId
        {
            get
            {
                return ticketAgentUserId;
            }

            set
            {
                ticketAgentUserId = value;
            }
        }

        public int TicketAgentId
        {
            get
            {
                return ticketAgentId;
            }

            set
            {
                ticketAgentId = value;
            }
        }

        public int SubscribedAgentId
        {
            get
            {
                return subscribedAgentId;
            }

            set
            {
                subscribedAgentId = value;
            }
        }

        public int SubscribedAgentUserId
        {
            get
            {
                return subscribedAgentUserId;
            }

            set
            {
                subscribedAgentUserId = value;
            }
        }

        public int TicketTeamId
        {
            get
            {
                return ticketTeamId;
            }

            set
            {
                ticketTeamId = value;
            }
        }

        public int TicketStateId
        {
            get
            {
                return ticketStateId;
            }

            set
            {
                ticketStateId = value;
            }
        }

        public int TicketTypeId
        {
            get
            {
                return ticketTypeId;
            }

            set
            {
                ticketTypeId = value;
            }
        }

        public int TicketPriority
        {
            get
            {
                return ticketPriority;
            }

            set
            {
                ticketPriority = value;
            }
        }

        public bool Agentinitiated
        {
            get
            {
                return agentInitiated;
            }

            set
            {
                agentInitiated = value;
            }
        }

        public bool Unauthorised
        {
            get
            {
                return unauthorised;
            }

            set
            {
                unauthorised = value;
            }
        }

        public bool IsPersonal
        {
            get
            {
                return isPersonal;
            }

            set
            {
                isPersonal = value;
            }
        }

        public bool UpdaterIsAgentInSameTeam
        {
            get
            {
                return updaterIsAgentInSameTeam;
            }

            set
            {
                updaterIsAgentInSameTeam = value;
            }
        }

        /// <summary>
        /// The getter and setter pass the List reference through without copying. Adding to the
        /// returned list changes this object, and a list assigned here stays shared with the caller
        /// that built it.
        /// </summary>
        public List<int> AllClientsUserId
        {
            get
            {
                return allClientsUserId;
            }

            set
            {
                allClientsUserId = value;
            }
        }

        public List<int> AllCcClientsUserId
        {
            get
            {
                return allCcClientsUserId;
            }

            set
            {
                allCcClientsUserId = value;
            }
        }

        public List<int> AllRelatedAgentsAgentId
        {
            get
            {
                return allRelatedAgentsAgentId;
            }

            set
            {
                allRelatedAgentsAgentId = value;
            }
        }

        public List<int> AllRelatedAgentsUserId
        {
            get
            {
                return allRelatedAgentsUserId;
            }

            set
            {
                allRelatedAgentsUserId = value;
            }
        }

        public List<int> AllAgentList
        {
            get
            {
                return allAgentList;
            }

            set
            {
                allAgentList = value;
            }
        }

        public List<int> AllAgentUserIdList
        {
            get
            {
                return allAgentUserIdList;
            }

            set
            {
                allAgentUserIdList = value;
            }
        }

        public List<int> AllUpdaterUserId
        {
            get
            {
                return allUpdaterUserId;
            }

            set
            {
                allUpdaterUserId = value;
            }
        }

        public List<int> SkipUserIdList
        {
            get
            {
                return skipUserIdList;
            }

            set
            {
                skipUserIdList = value;
            }
        }

        public List<int> UpdaterTeamList
        {
            get
            {
                return updaterTeamList;
            }

            set
            {
                updaterTeamList = value;
            }
        }

        public DateTime DateChanged
        {
            get
            {
                return dateChanged;
            }

            set
            {
                dateChanged = value;
            }
        }

        public HistoryType Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        public EmailStyle Style
        {
            get
            {
                return style;
            }

            set
            {
                style = value;
            }
        }

        public List<MailClass> MailClassLists
        {
            get
            {
                return mailClassLists;
            }

            set
            {
                mailClassLists = value;
            }
        }

        public int AccountID
        {
            get
            {
                return accountId;
            }

            set
            {
                accountId = value;
            }
        }

        public string AliasEmail
        {
            get
            {
                return aliasEmail;
            }

            set
            {
                aliasEmail = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default, so required values must be set through the setters
        /// after construction. List properties must be assigned before any reader enumerates them.
        /// </summary>
        public EmailInfo()
        {
        }
    }
}
