using System;

/// <summary>
/// Int64 holder with kind code 20.
/// </summary>
internal sealed class Int64Value : DynamicValue
{
    private long storedValue;

    public Int64Value()
        : base(20)
    {
    }

    public long GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToInt64(value);
    }
}
