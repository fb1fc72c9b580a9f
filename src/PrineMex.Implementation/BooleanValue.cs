using System;

/// <summary>
/// Boolean holder with kind code 1, kept as a BOOLEAN byte (1 true, 0 false).
/// </summary>
internal sealed class BooleanValue : DynamicValue
{
    private byte storedValue;

    public BooleanValue()
        : base(1)
    {
    }

    public byte GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue != 0;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToByte(Convert.ToBoolean(value));
    }
}
