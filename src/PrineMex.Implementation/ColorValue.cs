using System;

/// <summary>
/// Colour holder with kind code 19, kept as an ARGB int.
/// </summary>
internal sealed class ColorValue : DynamicValue
{
    private int storedValue;

    public ColorValue()
        : base(19)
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
