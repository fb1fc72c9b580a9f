/// <summary>
/// Holds a page number and page size behind get and set methods, and reports format version 2
/// through its ExportBase override.
/// </summary>
internal sealed class ExportProgress : ExportBase
{
    private int _page;
    private int _pageSize;

    public int GetPage()
    {
        return _page;
    }

    public void SetPage(int page)
    {
        _page = page;
    }

    public int GetPageSize()
    {
        return _pageSize;
    }

    public void SetPageSize(int pageSize)
    {
        _pageSize = pageSize;
    }

    public override byte GetFormatVersion()
    {
        return 2;
    }
}
