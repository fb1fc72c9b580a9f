using System;

/// <summary>
/// DateTime holder with kind code 23.
/// </summary>
internal sealed class DateTimeValue : DynamicValue
{
    private DateTime storedValue;

    public DateTimeValue()
        : base(23)
    {
    }

    public DateTime GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToDateTime(value);
    }
}
