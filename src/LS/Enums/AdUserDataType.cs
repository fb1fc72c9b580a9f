using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The kinds of data shown for a user on user.aspx: the tabs of the user's own directory data
    /// (the number is the tab's element id, "userdata" + value) and the asset data of the
    /// computers the user logged on to.
    /// </summary>
    public enum AdUserDataType
    {
        [Description("General")]
        General = 1,
        [Description("Address")]
        Address = 2,
        [Description("Phones")]
        Phones = 3,
        [Description("Organization")]
        Organization = 4,
        [Description("Audit")]
        Audit = 5,
        [Description("Extension Attributes")]
        ExtensionAttributes = 6,
        [Description("Office 365")]
        Office365Data = 7,
        [Description("Exchange")]
        Exchange = 8,
        [Description("Helpdesk Profile")]
        HelpdeskProfile = 9,
        [Description("Operating Systems")]
        OperatingSystems = 10,
        [Description("Installed Software")]
        InstalledSoftware = 11,
        [Description("Memory")]
        Memory = 12,
        [Description("Hardware")]
        Hardware = 13,
        [Description("Disks")]
        Disks = 14,
        [Description("Asset Software")]
        AssetSoftware = 15,
        [Description("Office 365")]
        Office365 = 16
    }
}
