using System;

/// <summary>
/// Byte holder with kind code 7.
/// </summary>
internal sealed class ByteValue : DynamicValue
{
    private byte storedValue;

    public ByteValue()
        : base(7)
    {
    }

    public byte GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToByte(value);
    }
}
