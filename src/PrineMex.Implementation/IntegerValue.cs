using System;

/// <summary>
/// Int32 holder with kind code 21.
/// </summary>
internal sealed class IntegerValue : DynamicValue
{
    private int storedValue;

    public IntegerValue()
        : base(21)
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
