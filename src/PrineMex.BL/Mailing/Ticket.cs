/*
 * Plain data holder for a ticket: subject, body, state, type and routing ids, recipient addresses,
 * flag state, attached tasks and subscriber ids.
 */
using System;
using System.Collections.Generic;
using Rebex.Mime.Headers;

namespace PrineMex.BL.Mailing
{
    public class Ticket
    {
        public Ticket()
        {
        }

        public string Subject { get; set; }
        public string ReplySubject { get; set; }
        public string Body { get; set; }
        public int Priority { get; set; }
        public int TicketStateId { get; set; }
        public int FromUserId { get; set; }
        /// <summary>
        /// Nullable, so a ticket can be left without an assigned agent; TeamId below works the same
        /// way.
        /// </summary>
        public int? AgentId { get; set; }
        public int? TeamId { get; set; }
        public int TicketTypeId { get; set; }
        public int Source { get; set; }
        public bool Flagged { get; set; }
        public int AccountId { get; set; }
        public string ReplyAddress { get; set; }
        public bool ServiceChange { get; set; }
        public bool WebsiteChange { get; set; }
        /// <summary>
        /// Uses the Rebex MIME address collection type, not a list of strings.
        /// </summary>
        public MailAddressCollection ToAddresses { get; set; }
        public DateTime FlaggedDate { get; set; }
        /// <summary>
        /// Each entry is the Task type declared in this namespace, not System.Threading.Tasks.Task.
        /// </summary>
        public List<Task> TaskList { get; set; }
        public bool IsPersonal { get; set; }
        public string AliasEmail { get; set; }
        public List<Int32> SubscriberIdList { get; set; }
    }
}
