using System;

/// <summary>
/// Double holder with kind code 10.
/// </summary>
internal sealed class DoubleValue : DynamicValue
{
    private double storedValue;

    public DoubleValue()
        : base(10)
    {
    }

    public double GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToDouble(value);
    }
}
