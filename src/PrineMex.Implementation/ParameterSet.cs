/// <summary>
/// Holds a description, required and read-only flags, an array of ParameterItem and a minimum and
/// maximum index, each exposed through a get/set pair with no checks. Both indexes start at -1
/// until set, the items array is null until assigned, and GetTypeCode always returns 1.
/// </summary>
internal sealed class ParameterSet : ExportBase
{
    private string description;

    private bool isRequired;

    private bool isReadOnly;

    private ParameterItem[] items;

    private int minIndex = -1;

    private int maxIndex = -1;

    public ParameterSet()
    {
    }

    public string GetDescription()
    {
        return this.description;
    }

    public void SetDescription(string value)
    {
        this.description = value;
    }

    public bool GetIsRequired()
    {
        return this.isRequired;
    }

    public void SetIsRequired(bool value)
    {
        this.isRequired = value;
    }

    public bool GetIsReadOnly()
    {
        return this.isReadOnly;
    }

    public void SetIsReadOnly(bool value)
    {
        this.isReadOnly = value;
    }

    public ParameterItem[] GetItems()
    {
        return this.items;
    }

    public void SetItems(ParameterItem[] value)
    {
        this.items = value;
    }

    public int GetMinIndex()
    {
        return this.minIndex;
    }

    public void SetMinIndex(int value)
    {
        this.minIndex = value;
    }

    public int GetMaxIndex()
    {
        return this.maxIndex;
    }

    public void SetMaxIndex(int value)
    {
        this.maxIndex = value;
    }

    public override byte GetTypeCode()
    {
        return 1;
    }
}
