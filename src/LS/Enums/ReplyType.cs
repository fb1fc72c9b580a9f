using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The ticket event an e-mail template answers and whom it goes to (htblemailtemplates.replytype),
    /// numbered as the scanning service's mail sender reads them (PrineMex.BL.Mailing.ReplyType).
    /// </summary>
    public enum ReplyType
    {
        None = 0,
        [Description("Ticket created, to the user")]
        Creation = 1,
        [Description("Agent assigned, to the user")]
        AgentAssignedSendToUser = 2,
        [Description("Agent assigned, to the agent")]
        AgentAssignedSendToAgent = 3,
        [Description("Ticket updated, to the user")]
        UpdateSendToUser = 4,
        [Description("Ticket updated, to the agent")]
        UpdateSendToAgent = 5,
        [Description("State changed")]
        StateChanged = 6,
        [Description("Ticket created, to the team")]
        CreationSendToTeam = 7,
        [Description("Team changed, to the team")]
        TeamChanged = 8,
        [Description("State changed, to the user")]
        StateChangedSendToUser = 9,
        [Description("State changed, to the agent")]
        StateChangedSendToAgent = 10,
        [Description("Agent replied, to the user")]
        AgentUpdateSendToUser = 11,
        [Description("Agent replied, to the agent")]
        AgentUpdateSendToAgent = 12,
        [Description("User replied, to the user")]
        UserUpdateSendToUser = 13,
        [Description("User replied, to the agent")]
        UserUpdateSendToAgent = 14
    }
}
