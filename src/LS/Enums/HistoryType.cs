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
        AssetAdded = 7,
        Merged = 9,
        Flagged = 10,
        AddedPublicNote = 11,
        AddedInternalNote = 12,
        TicketCreated = 13,
        AssetRemoved = 14,
        TaskRemoved = 15,
        CustomfieldAdded = 16,
        CustomfieldRemoved = 17,
        CustomfieldAltered = 18,
        DeclaredAsSpam = 20,
        NotSpam = 21,
        EditedNote = 22,
        UserDataAltered = 24,
        TicketuserAltered = 25,
        TicketSLAtimeincreased = 27,
        CustomSLAadded = 28,
        SLARemoved = 29,
        NoteAddedAndStateChanged = 30,
        TicketCreatedAndAgentAssigned = 31,
        SubscriberAdded = 32,
        Subscribertypealtered = 33,
        Subscriberremoved = 34,
        Unassigned = 35,
        CreatedDuplicate = 38,
        DuplicatedFrom = 39,
        CCClientRemoved = 40,
        CCClientAdded = 41,
        SetPersonal = 42,
        UnsetPersonal = 43,
        UserTransfer = 45,
        TicketEdited = 46,
        TimeWorkedEdited = 47,
        TimeWorkedRemoved = 48,
        AttachmentRemoved = 49,
        InternalNoteAddedAndStateChanged = 50,
        FollowedUp = 51
    }
}
