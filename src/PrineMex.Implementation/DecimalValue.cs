using System;

/// <summary>
/// Decimal holder with kind code 18.
/// </summary>
internal sealed class DecimalValue : DynamicValue
{
    private decimal storedValue;

    public DecimalValue()
        : base(18)
    {
    }

    public decimal GetValue()
    {
        return this.storedValue;
    }

    public override object GetValueObject()
    {
        return this.storedValue;
    }

    public override void SetValueObject(object value)
    {
        this.storedValue = Convert.ToDecimal(value);
    }
}
