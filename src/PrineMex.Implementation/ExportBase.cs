/// <summary>
/// Base of the exported records (ExportProgress, ParameterSet): each names its type code and the
/// version of its format.
/// </summary>
internal abstract class ExportBase
{
    public virtual byte GetTypeCode()
    {
        return 0;
    }

    public virtual byte GetFormatVersion()
    {
        return 1;
    }
}
