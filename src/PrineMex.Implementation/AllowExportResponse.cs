/// <summary>
/// Whether the licence lets the report mailer export data, and the message telling why not.
/// </summary>
internal sealed class AllowExportResponse
{
    public AllowExportResponse()
        : this(true, string.Empty)
    {
    }

    public AllowExportResponse(bool isAllowed, string message)
    {
        IsAllowed = isAllowed;
        Message = message;
    }

    public bool IsAllowed { get; }

    public string Message { get; }
}
