using System.ComponentModel;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The extra directory values of a user stored one row each in AD_PROPERTIES (TypeID, the numbers the web
    /// console's LS.Enums.AdPropertyType reads); the description is the directory attribute the value comes from.
    /// </summary>
    public enum AdPropertyType
    {
        [Description("otherTelephone")]
        Telephone = 1,
        [Description("otherHomePhone")]
        HomePhone = 2,
        [Description("otherMobile")]
        Mobile = 3,
        [Description("otherIpPhone")]
        IPPhone = 4,
        [Description("otherFacsimileTelephoneNumber")]
        Fax = 5,
        [Description("otherPager")]
        Pager = 6,
        [Description("url")]
        WebPage = 7,
        [Description("postalAddress")]
        PostalAddress = 8,
        [Description("extensionAttribute1")]
        ExtensionAttribute1 = 9,
        [Description("extensionAttribute2")]
        ExtensionAttribute2 = 10,
        [Description("extensionAttribute3")]
        ExtensionAttribute3 = 11,
        [Description("extensionAttribute4")]
        ExtensionAttribute4 = 12,
        [Description("extensionAttribute5")]
        ExtensionAttribute5 = 13,
        [Description("extensionAttribute6")]
        ExtensionAttribute6 = 14,
        [Description("extensionAttribute7")]
        ExtensionAttribute7 = 15,
        [Description("extensionAttribute8")]
        ExtensionAttribute8 = 16,
        [Description("extensionAttribute9")]
        ExtensionAttribute9 = 17,
        [Description("extensionAttribute10")]
        ExtensionAttribute10 = 18,
        [Description("extensionAttribute11")]
        ExtensionAttribute11 = 19,
        [Description("extensionAttribute12")]
        ExtensionAttribute12 = 20,
        [Description("extensionAttribute13")]
        ExtensionAttribute13 = 21,
        [Description("extensionAttribute14")]
        ExtensionAttribute14 = 22,
        [Description("extensionAttribute15")]
        ExtensionAttribute15 = 23
    }
}
