/*
 * Flat set of asset detail fields: purchase, warranty, backup, patch and image dates, location and
 * organisation strings, hardware identity strings, twenty generic custom strings, and nullable
 * lock flags paired by name with some of these fields.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{

    public class AssetCustomDto
    {
        /// <summary>
        /// Non-nullable, so an unset State reads as 0, unlike the nullable fields below.
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// Every date field is nullable, so null stays distinct from any real date.
        /// </summary>
        public DateTime? PurchaseDate { get; set; }


        public DateTime? WarrantyDate { get; set; }


        public DateTime? LastBackup { get; set; }


        public DateTime? LastPatched { get; set; }


        public DateTime? LastImage { get; set; }


        public string OrderNumber { get; set; }


        public string Comments { get; set; }


        public string Location { get; set; }


        /// <summary>
        /// Lock flags are bool?, allowing null, false and true. LocationLock pairs with Location,
        /// and the same suffix pattern holds for Manufacturer, Contact, Model, Serialnumber,
        /// PurchaseDate and WarrantyDate.
        /// </summary>
        public bool? LocationLock { get; set; }


        public string Building { get; set; }


        public string Department { get; set; }


        public string BranchOffice { get; set; }


        public string BarCode { get; set; }


        public string Manufacturer { get; set; }


        public bool? ManufacturerLock { get; set; }


        public string Contact { get; set; }


        public bool? ContactLock { get; set; }


        public string Model { get; set; }


        public bool? ModelLock { get; set; }


        public string Serialnumber { get; set; }


        public bool? SerialnumberLock { get; set; }


        /// <summary>
        /// Custom1 to Custom20 are twenty plain string slots with no type or lock of their own.
        /// </summary>
        public string Custom1 { get; set; }


        public string Custom2 { get; set; }


        public string Custom3 { get; set; }


        public string Custom4 { get; set; }


        public string Custom5 { get; set; }


        public string Custom6 { get; set; }


        public string Custom7 { get; set; }


        public string Custom8 { get; set; }


        public string Custom9 { get; set; }


        public string Custom10 { get; set; }


        public string Custom11 { get; set; }


        public string Custom12 { get; set; }


        public string Custom13 { get; set; }


        public string Custom14 { get; set; }


        public string Custom15 { get; set; }


        public string Custom16 { get; set; }


        public string Custom17 { get; set; }


        public string Custom18 { get; set; }


        public string Custom19 { get; set; }


        public string Custom20 { get; set; }


        public string DnsName { get; set; }


        public bool? PurchaseDateLock { get; set; }


        public bool? WarrantyDateLock { get; set; }


        public string SystemSku { get; set; }


        public bool? PreventCleanup { get; set; }


        /// <summary>
        /// Pairs with SystemSku but puts Lock first in its name, unlike the other lock flags.
        /// </summary>
        public bool? LockSystemSku { get; set; }
    }
}
