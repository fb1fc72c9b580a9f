/*
 * Holds an Array reference as dynamic value kind 25 and exposes it typed through GetArray and
 * SetArray, and untyped through GetValueObject and SetValueObject. ConvertFrom accepts only
 * another ArrayValue or a kind-14 CounterValue.
 */
using System;

internal sealed class ArrayValue : DynamicValue
{
    private Array array;

    public ArrayValue()
        : base(25)
    {
    }

    public Array GetArray()
    {
        return this.array;
    }

    public void SetArray(Array value)
    {
        this.array = value;
    }

    public override object GetValueObject()
    {
        return this.GetArray();
    }

    public override void SetValueObject(object value)
    {
        // A non-array value throws InvalidCastException.
        this.SetArray((Array)value);
    }

    /// <summary>
    /// The clone points to the same array instance, so element changes show through both objects.
    /// </summary>
    public override DynamicValue Clone()
    {
        var arrayValue = new ArrayValue();
        arrayValue.SetArray(this.array);
        arrayValue.SetFlags(this.GetFlags());
        return arrayValue;
    }

    public override DynamicValue ConvertFrom(DynamicValue oneData)
    {
        // Flags are copied before the kind check, so an unsupported kind throws after the flags
        // were already overwritten.
        SetFlags(oneData.GetFlags());
        switch (oneData.GetKind())
        {
            case 14:
                // Kind 14 is read as a CounterValue whose value is cast to Array.
                this.SetArray((Array)((CounterValue)oneData).GetValue());
                break;
            case 25:
                this.SetArray(((ArrayValue)oneData).GetArray());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
