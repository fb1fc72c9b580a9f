namespace PrineMex.Utilities
{
    /// <summary>
    /// Named Windows releases to compare an asset's WindowsVersion with.
    /// </summary>
    public static class WindowsVersions
    {
        public const WindowsVersion Vista = WindowsVersion.Windows_Vista;
    }
}
