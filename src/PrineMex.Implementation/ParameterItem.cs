/// <summary>
/// One entry of a ParameterSet.
/// </summary>
internal sealed class ParameterItem
{
}
