namespace PrineMex.BL.Mailing
{
  /// <summary>The type of reply to send to the creator of the ticket.</summary>
  public enum ReplyType
  {
    /// <summary>ReplyType is undefined</summary>
    Undefined,
    /// <summary>Ticket is created, inform creator.</summary>
    Creation,
    /// <summary>An agent is assigned and SettingsAutoReplyAgentAssigned is set to send a mail to the user.</summary>
    AgentAssignedSendToUser,
    /// <summary>An agent is assigned and SettingsAutoReplyAgentAssigned is set to send a mail to the agent.</summary>
    AgentAssignedSendToAgent,
    /// <summary>Ticket is updated and SettingsAutoReplyUpdated is set to send a mail to the user.</summary>
    UpdateSendToUser,
    /// <summary>Ticket is updated and SettingsAutoReplyUpdated is set to send a mail to the agent.</summary>
    UpdateSendToAgent,
    /// <summary>Ticket's state changed, inform creator.</summary>
    StateChanged,
    /// <summary>Ticket should be forwarded to team and SettingsAutoReplyCreation is set.</summary>
    CreationSendToTeam,
    /// <summary>An team is assigned, inform creator.</summary>
    TeamChanged,
    /// <summary>Ticket's state changed, inform creator.</summary>
    StateChangedSendToUser,
    /// <summary>Ticket's state changed, inform creator.</summary>
    StateChangedSendToAgent,
    /// <summary>An agent replied on the ticket and SettingsAutoReplyAgentAssigned is set to send a mail to the user.</summary>
    AgentUpdateSendToUser,
    /// <summary>An agent replied on the ticket and SettingsAutoReplyAgentAssigned is set to send a mail to the agent.</summary>
    AgentUpdateSendToAgent,
    /// <summary>End-user replied on the ticket and SettingsAutoReplyAgentAssigned is set to send a mail to the user.</summary>
    UserUpdateSendToUser,
    /// <summary>End-user replied on the ticket and SettingsAutoReplyAgentAssigned is set to send a mail to the agent.</summary>
    UserUpdateSendToAgent,
    /// <summary>The same reply as UserUpdateSendToAgent: an end-user (client) replied, mail to the agent.</summary>
    ClientUpdateSendToAgent = UserUpdateSendToAgent,
  }
}
