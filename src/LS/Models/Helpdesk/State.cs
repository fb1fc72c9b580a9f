using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A ticket state (htblticketstates). StatusCode: 1 active, 2 pending, 3 hold, 4 closed;
    /// ITILClockType: 1 new, 2 answered, 3 closed, 5 solved.
    /// </summary>
    [Serializable]
    public class State : TranslatedModel
    {
        public int TicketStateID { get; set; }

        public int StateID
        {
            get { return TicketStateID; }
            set { TicketStateID = value; }
        }

        public string Color { get; set; }
        public string Description { get; set; }
        public int Active { get; set; }
        public int StatusCode { get; set; }
        public int AllowCustomerAccess { get; set; }
        public int DueDateType { get; set; }
        public int ITILClockType { get; set; }
        public int HTMLType { get; set; }
        public int Locked { get; set; }
        public string CSSType { get; set; }
        public int DefaultAgentTeamId { get; set; }
        public int DefaultUserTeamId { get; set; }
        public int Order { get; set; }

        public State Clone()
        {
            return (State)CloneTranslated();
        }
    }
}
