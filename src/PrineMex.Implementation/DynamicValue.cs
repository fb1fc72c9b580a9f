/// <summary>
/// Base of the typed value holders (ArrayValue, SingleValue, ...): a kind code fixed by the
/// subclass and a set of flags that travel with the value when it is cloned or converted.
/// </summary>
internal abstract class DynamicValue
{
    private readonly int kind;

    private int flags;

    protected DynamicValue(int kind)
    {
        this.kind = kind;
    }

    public int GetKind()
    {
        return this.kind;
    }

    public int GetFlags()
    {
        return this.flags;
    }

    public void SetFlags(int value)
    {
        this.flags = value;
    }

    public abstract object GetValueObject();

    public abstract void SetValueObject(object value);

    /// <summary>
    /// A shallow copy: value and flags.
    /// </summary>
    public virtual DynamicValue Clone()
    {
        return (DynamicValue)this.MemberwiseClone();
    }

    /// <summary>
    /// Takes the flags and the value of the source, converted to this holder's type.
    /// </summary>
    public virtual DynamicValue ConvertFrom(DynamicValue oneData)
    {
        SetFlags(oneData.GetFlags());
        SetValueObject(oneData.GetValueObject());
        return this;
    }
}
