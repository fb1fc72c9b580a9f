/*
 * Each member carries a Description string; values are implicit from 0, so EndDate is 0 and
 * AssetLocation 7, and inserting a member shifts later numbers.
 */
using System.ComponentModel;

namespace PrineMex.WarrantyScanning.Helper
{
    public enum LenovoWarrantyField
    {
        [Description("End")] EndDate,
        [Description("Start")] StartDate,
        [Description("Name")] Name,
        [Description("SLA")] Sla,
        [Description("Description")] Description,
        [Description("CountryCode")] CountryCode,
        [Description("CountryName")] CountryName,
        [Description("AssetLocation")] AssetLocation
    }
}
