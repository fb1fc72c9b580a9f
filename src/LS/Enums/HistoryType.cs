namespace LS.Enums
{
    /// <summary>
    /// The kind of a ticket history row (Histories.TypeID), numbered as the service's mail sender reads them.
    /// </summary>
    public enum HistoryType
    {
        StatusChanged = 1,
        AddedPublicNote = 11,
        AddedInternalNote = 12,
        TicketCreated = 13,
        NoteAddedAndStateChanged = 30,
        TicketCreatedAndAgentAssigned = 31,
        InternalNoteAddedAndStateChanged = 50
    }
}
