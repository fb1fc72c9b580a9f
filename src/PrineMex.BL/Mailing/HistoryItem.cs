/*
 * Names the fields of a ticket history entry; values count from zero in declared order, so
 * inserting a member shifts every later value.
 */
namespace PrineMex.BL.Mailing
{
  public enum HistoryItem
  {
    TypeID,
    UserID,
    TicketID,
    Action,
    Status,
    TicketStateID,
    TicketTypeID,
    Priority,
    TeamID,
    AgentID,
    AssetID,
    ScheduleID,
    NoteID,
    FieldID,
    RuleID,
    UserID2,
    UserID3,
    AgentID2,
    Type,
    NewValue,
    Date,
    LuceneAdded,
    OldValue,
  }
}
