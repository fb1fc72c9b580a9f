using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The asset types that have a device panel of their own in the web console (their values are those of
    /// <see cref="AssetTypes"/>); a mobile device of another type is not kept.
    /// </summary>
    public enum AssetTypePanels
    {
        AppleDevice = AssetTypes.AppleDevice,
        AndriodDevice = AssetTypes.AndriodDevice,
        AndroidDeviceSlate = AssetTypes.AndroidDeviceSlate,
        AndroidDeviceSmartPhone = AssetTypes.AndroidDeviceSmartPhone,
        AndroidDeviceTablet = AssetTypes.AndroidDeviceTablet,
        ChromeBook = AssetTypes.ChromeBook,
        WindowsDevice = AssetTypes.WindowsDevice
    }
}
