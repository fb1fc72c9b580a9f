/// <summary>
/// Pairs an integer index with a byte of flags that is fixed at construction, while the index can
/// be changed later through SetIndex. Equality, the operators, hashing and ToString all read only
/// the index, so two slots with equal indexes but different flags compare equal and hash alike.
/// </summary>
internal struct Slot
{
    private int index;
    private readonly byte flags;

    public Slot(int index, byte flags)
    {
        this.index = 0;
        SetIndex(index);
        this.flags = flags;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public byte GetFlags()
    {
        return flags;
    }

    public override bool Equals(object obj)
    {
        // Any argument that is not a Slot, null included, yields false, and a boxed Slot is
        // unboxed and then compared by index.
        if (obj is Slot) {
            Slot other = (Slot)obj;
            return EqualsSlot(other);
        }
        return false;
    }

    public bool EqualsSlot(Slot other)
    {
        return other.GetIndex() == GetIndex();
    }

    public static bool operator ==(Slot left, Slot right)
    {
        return left.EqualsSlot(right);
    }

    public static bool operator !=(Slot left, Slot right)
    {
        return !(left == right);
    }

    public override int GetHashCode()
    {
        return GetIndex().GetHashCode();
    }

    public override string ToString()
    {
        return GetIndex().ToString();
    }
}
