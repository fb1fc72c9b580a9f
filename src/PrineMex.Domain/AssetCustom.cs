using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetCustomMap.
    /// </summary>
    public class AssetCustom
    {
        public int Id { get; set; }

        public int AssetID { get; set; }

        public int State { get; set; }

        public DateTime? PurchaseDate { get; set; }

        public DateTime? Warrantydate { get; set; }

        public DateTime? LastPatched { get; set; }

        public DateTime? LastFullbackup { get; set; }

        public DateTime? LastFullimage { get; set; }

        public string OrderNumber { get; set; }

        public string Comments { get; set; }

        public string Location { get; set; }

        public bool? LocationLock { get; set; }

        public string Building { get; set; }

        public string Department { get; set; }

        public string Branchoffice { get; set; }

        public string BarCode { get; set; }

        public string Manufacturer { get; set; }

        public bool? ManufacturerLock { get; set; }

        public string Contact { get; set; }

        public bool? ContactLock { get; set; }

        public string Model { get; set; }

        public bool? ModelLock { get; set; }

        public string HttpTitle { get; set; }

        public string HttpServer { get; set; }

        public string HttpsServer { get; set; }

        public string SnmpOid { get; set; }

        public string SmtPheader { get; set; }

        public string FtPheader { get; set; }

        /// <summary>Required: a new row (the cloud's asset handler, the vCenter and Azure scans) is stamped when it is made.</summary>
        public DateTime Lastchanged { get; set; } = DateTime.Now;

        public string Serialnumber { get; set; }

        public bool? SerialnumberLock { get; set; }

        public decimal? Printedpages { get; set; }

        public string Printerstatus { get; set; }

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

        public string SshServer { get; set; }

        public bool? PurchaseDateLock { get; set; }

        public bool? WarrantyDateLock { get; set; }

        public string SystemSku { get; set; }

        public bool? PreventCleanup { get; set; }

        public bool? LockSystemSku { get; set; }

        public bool DmidecodeError { get; set; }
    }
}
