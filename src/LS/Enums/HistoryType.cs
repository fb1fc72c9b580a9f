namespace LS.Enums
{
    /// <summary>
    /// The kind of a ticket history row (Histories.TypeID), numbered as the service's mail sender reads them.
    /// </summary>
    public enum HistoryType
    {
        StatusChanged = 1,
        TypeChanged = 2,
        PriorityChanged = 3,
        TeamChanged = 4,
        AgentAssigned = 5,
        Merged = 9,
        AddedPublicNote = 11,
        AddedInternalNote = 12,
        TicketCreated = 13,
        AssetRemoved = 14,
        TaskRemoved = 15,
        CustomfieldAdded = 16,
        CustomfieldRemoved = 17,
        CustomfieldAltered = 18,
        EditedNote = 22,
        UserDataAltered = 24,
        TicketuserAltered = 25,
        NoteAddedAndStateChanged = 30,
        TicketCreatedAndAgentAssigned = 31,
        Unassigned = 35,
        CreatedDuplicate = 38,
        DuplicatedFrom = 39,
        CCClientRemoved = 40,
        CCClientAdded = 41,
        UserTransfer = 45,
        TicketEdited = 46,
        TimeWorkedEdited = 47,
        TimeWorkedRemoved = 48,
        AttachmentRemoved = 49,
        InternalNoteAddedAndStateChanged = 50
    }
}
