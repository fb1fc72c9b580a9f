using System;

/// <summary>
/// Flag set holder with kind code 16.
/// </summary>
internal sealed class FlagValue : DynamicValue
{
    private int storedValue;

    public FlagValue()
        : base(16)
    {
    }

    public int GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToInt32(value);
    }
}
