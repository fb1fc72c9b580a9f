using System;

/// <summary>
/// Char holder with kind code 0.
/// </summary>
internal sealed class CharValue : DynamicValue
{
    private char storedValue;

    public CharValue()
        : base(0)
    {
    }

    public char GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToChar(value);
    }
}
