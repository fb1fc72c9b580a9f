using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The kinds of extra directory values of a user stored one row each in AD_PROPERTIES
    /// (TypeID) by the scanning service: the "other" phone numbers, web pages, postal address
    /// lines and extension attributes. The numbers are the ones the service writes.
    /// </summary>
    public enum AdPropertyType
    {
        [Description("Telephone")]
        Telephone = 1,
        [Description("Home phone")]
        HomePhone = 2,
        [Description("Mobile")]
        Mobile = 3,
        [Description("IP phone")]
        IPPhone = 4,
        [Description("Fax")]
        Fax = 5,
        [Description("Pager")]
        Pager = 6,
        [Description("Web page")]
        WebPage = 7,
        [Description("Postal address")]
        PostalAddress = 8,
        ExtensionAttribute1 = 9,
        ExtensionAttribute2 = 10,
        ExtensionAttribute3 = 11,
        ExtensionAttribute4 = 12,
        ExtensionAttribute5 = 13,
        ExtensionAttribute6 = 14,
        ExtensionAttribute7 = 15,
        ExtensionAttribute8 = 16,
        ExtensionAttribute9 = 17,
        ExtensionAttribute10 = 18,
        ExtensionAttribute11 = 19,
        ExtensionAttribute12 = 20,
        ExtensionAttribute13 = 21,
        ExtensionAttribute14 = 22,
        ExtensionAttribute15 = 23
    }
}
