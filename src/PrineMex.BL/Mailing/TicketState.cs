namespace PrineMex.BL.Mailing
{
  /// <summary>Various possible states of a ticket</summary>
  public enum TicketState
  {
    /// <summary>Ticket state closed</summary>
    Closed = 1,
    /// <summary>Ticket state open</summary>
    Open = 2,
    /// <summary>Ticket state in progress</summary>
    InProgress = 3,
    /// <summary>Ticket state awating reply</summary>
    AwaitingReply = 4,
  }
}
