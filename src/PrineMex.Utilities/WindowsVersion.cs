namespace PrineMex.Utilities
{
    /// <summary>
    /// A Windows release, numbered major * 10 + minor (6.1 is 61), so releases compare by age.
    /// </summary>
    public enum WindowsVersion
    {
        Unknown = 0,
        Windows2000 = 50,
        WindowsXP = 51,
        Windows_Vista = 60,
        Windows_7 = 61,
        Windows_8 = 62,
        WIN_8_0 = Windows_8,
        Windows_8_1 = 63,
        Windows_10 = 100,
    }
}
