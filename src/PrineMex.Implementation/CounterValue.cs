using System;

/// <summary>
/// Counter holder with kind code 14; the value is kept as given (a number or an array of samples).
/// </summary>
internal sealed class CounterValue : DynamicValue
{
    private object storedValue;

    public CounterValue()
        : base(14)
    {
    }

    public object GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = value;
    }
}
