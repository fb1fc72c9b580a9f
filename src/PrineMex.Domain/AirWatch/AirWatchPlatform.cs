namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// The AirWatch (Workspace ONE UEM) platform id of a device, as the REST API gives it in
    /// PlatformId.Id.Value.
    /// </summary>
    public enum AirWatchPlatform
    {
        WindowsMobile = 1,
        Ios = 2,
        BlackBerry = 3,
        Symbian = 4,
        Android = 5,
        Win32 = 6,
        Windows7 = 7,
        WindowsPhone = 8,
        WindowsRT = 9,
        Apple = 10,
        WindowsPhone8 = 11,
        Windows = 12,
        Qnx = 13,
        Tizen = 14,
        ChromeOs = 15,
        AppleTv = 16
    }
}
