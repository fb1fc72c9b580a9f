namespace PrineMex.SA.Recognition
{
    /// <summary>
    /// Stands in for the holder of the recognition API's retry settings that the protected
    /// (virtualized) settings code fills. That code is not in the tree, so no bundle is ever filled
    /// and the field stays null.
    /// </summary>
    public sealed class SettingsBundle
    {
    }
}
