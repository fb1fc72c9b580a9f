/// <summary>
/// Mutable value type with two public ints, copied on every assignment.
/// </summary>
internal struct IntPair
{
    public int First;
    public int Second;
}
