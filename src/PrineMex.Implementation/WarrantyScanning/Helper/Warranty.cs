/*
 * Holds one warranty's start and end dates, service type, purchase country, ship date and an
 * IsSilly flag. GetValuesForDataTable turns the values that are set into column-name/value pairs
 * for a DataTable. A pair is added only when the field is not null and the given column collection
 * contains the matching name. IsSilly is never emitted.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Utilities.Strings;

// ReSharper disable InconsistentNaming

namespace PrineMex.WarrantyScanning.Helper
{
    public class Warranty
    {
        public System.DateTime? WarrantyStartDate;

        public System.DateTime? WarrantyEndDate;

        public string ServiceType;

        public string PurchaseCountry;

        public System.DateTime? ShipDate;

        public bool IsSilly;

        public IEnumerable<KeyValuePair<string, object>> GetValuesForDataTable(DataColumnCollection cols)
        {
            var returnValue = new List<KeyValuePair<string, object>>();
            // Null fields are skipped. A warranty with only an end date, given columns for every
            // field, yields one pair, warrantyEndDate.
            if (WarrantyStartDate.HasValue && cols.Contains("warrantyStartDate"))
            {
                returnValue.Add(new KeyValuePair<string, object>("warrantyStartDate", WarrantyStartDate));
            }

            if (WarrantyEndDate.HasValue && cols.Contains("warrantyEndDate"))
            {
                returnValue.Add(new KeyValuePair<string, object>("warrantyEndDate", WarrantyEndDate));
            }

            if (ServiceType != null && cols.Contains("serviceType"))
            {
                // Only ServiceType passes through Left(1024); every other value is added as it
                // stands.
                returnValue.Add(new KeyValuePair<string, object>("serviceType", ServiceType.Left(1024)));
            }

            if (PurchaseCountry != null && cols.Contains("PurchaseCountry"))
            {
                returnValue.Add(new KeyValuePair<string, object>("PurchaseCountry", PurchaseCountry));
            }

            if (ShipDate.HasValue && cols.Contains("ShipDate"))
            {
                returnValue.Add(new KeyValuePair<string, object>("ShipDate", ShipDate));
            }

            // Pairs come in the order of the checks above: start, end, service type, country, ship
            // date. The list is empty when nothing matches.
            return returnValue;
        }
    }
}
