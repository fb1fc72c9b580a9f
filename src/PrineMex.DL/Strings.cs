/// <summary>
/// Stands for the decoder of the assembly's hidden strings, whose data is not in the tree: each
/// call returns a marker made from the string's id and decodes nothing.
/// </summary>
internal static class Strings
{
    internal static string yx(int id)
    {
        return "_" + id;
    }
}
