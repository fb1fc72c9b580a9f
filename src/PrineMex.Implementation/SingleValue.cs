/*
 * Holds a float as dynamic value kind 26. SetValueObject converts any value with Convert.ToSingle,
 * and ConvertFrom takes flags and value from a fixed set of other kinds, throwing
 * ArgumentOutOfRangeException for the rest.
 */
using System;

internal sealed class SingleValue : DynamicValue
{
    private float storedValue;

    public SingleValue()
        : base(26)
    {
    }

    public float GetValue()
    {
        return this.storedValue;
    }

    public void SetValue(float newValue)
    {
        this.storedValue = newValue;
    }

    public override object GetValueObject()
    {
        return this.GetValue();
    }

    public override void SetValueObject(object value)
    {
        // Convert.ToSingle accepts numbers and numeric strings; a string is parsed with the
        // current culture.
        this.SetValue(Convert.ToSingle(value));
    }

    /// <summary>
    /// The clone gets the same float and flags, so it is independent of the original.
    /// </summary>
    public override DynamicValue Clone()
    {
        var copy = new SingleValue();
        copy.SetValue(this.storedValue);
        copy.SetFlags(this.GetFlags());
        return copy;
    }

    public override DynamicValue ConvertFrom(DynamicValue oneData)
    {
        // Flags are copied before the kind check, so an unsupported kind throws after they were
        // already changed.
        SetFlags(oneData.GetFlags());
        switch (oneData.GetKind())
        {
            case 26:
                this.SetValue(((SingleValue)oneData).GetValue());
                break;
            case 10:
                // Narrowing can lose precision or overflow: 0.1 becomes the nearest float, and
                // 1e300 becomes infinity.
                this.SetValue((float)((DoubleValue)oneData).GetValue());
                break;
            case 20:
                // A long widens implicitly to float and may round, e.g. 16777217 becomes 16777216.
                this.SetValue(((Int64Value)oneData).GetValue());
                break;
            case 21:
                this.SetValue(((IntegerValue)oneData).GetValue());
                break;
            case 7:
                this.SetValue(((ByteValue)oneData).GetValue());
                break;
            case 1:
                this.SetValue(((BooleanValue)oneData).GetValue());
                break;
            case 0:
                this.SetValue(((CharValue)oneData).GetValue());
                break;
            case 19:
                this.SetValue((float)(((ColorValue)oneData).GetValue()));
                break;
            case 16:
                this.SetValue((float)(((FlagValue)oneData).GetValue()));
                break;
            case 18:
                this.SetValue((float)(((DecimalValue)oneData).GetValue()));
                break;
            case 23:
                this.SetValue(Convert.ToSingle((object)((DateTimeValue)oneData).GetValue()));
                break;
            case 14:
                this.SetValue((float)(((CounterValue)oneData).GetValue()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
