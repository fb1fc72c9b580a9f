/*
 * Stores protocol probe output for an asset in extra custom columns, and the scan config's
 * WWWHeaders switch gates the two data methods. SetDebugField fills a single string field during
 * scanning. UpdateAssetWWWHeaders copies eighteen debug fields into a tblAssetCustom data row.
 * CreateDbFields adds the same eighteen columns to the table. UpdateAssetWWWHeaders assumes
 * myRow's table already has every one of these columns, so the column names in the two methods
 * must stay identical.
 */
using System.Data;
using PrineMex.BL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.BaseClasses
{
    public static class ExtraDebugInfoEx
    {
        /// <summary>
        /// Overwrites field only when the switch is on and value has text. A null or empty value
        /// leaves any earlier value in place, so a later empty probe result cannot wipe an earlier
        /// one.
        /// </summary>
        public static void SetDebugField(ref string field, string value, IScanConfig scanConfig)
        {
            if (!scanConfig.WWWHeaders)
            {
                return;
            }
            if (!string.IsNullOrEmpty(value))
            {
                field = value;
            }
        }

        /// <summary>
        /// Returns without touching myRow when the switch is off, so the columns keep whatever the
        /// row already held. Each field is trimmed before being stored, so every debugInfo field
        /// must be non-null here.
        /// </summary>
        public static void UpdateAssetWWWHeaders(ExtraDebugInfo debugInfo, DataRow myRow, IScanConfig scanConfig)
        {
            if (!scanConfig.WWWHeaders)
            {
                return;
            }
            myRow["CustTTL"] = debugInfo.CustTTL.Trim();
            myRow["CustHTTPWWWAuthenticate"] = debugInfo.CustHTTPWWWAuthenticate.Trim();
            myRow["CustHTTPBODY"] = debugInfo.CustHTTPBODY.Trim();
            myRow["CustHTTPHEADERS"] = debugInfo.CustHTTPHEADERS.Trim();
            myRow["CustHTTPRESPONSEURI"] = debugInfo.CustHTTPRESPONSEURI.Trim();
            myRow["CustHTTPSWWWAuthenticate"] = debugInfo.CustHTTPSWWWAuthenticate.Trim();
            myRow["CustHTTPSBODY"] = debugInfo.CustHTTPSBODY.Trim();
            myRow["CustHTTPSHEADERS"] = debugInfo.CustHTTPSHEADERS.Trim();
            myRow["CustHTTPSRESPONSEURI"] = debugInfo.CustHTTPSRESPONSEURI.Trim();
            myRow["CustHTTPSCertificateSubject"] = debugInfo.CustHTTPSCertificateSubject.Trim();
            myRow["CustHTTPSCertificateIssuers"] = debugInfo.CustHTTPSCertificateIssuers.Trim();
            myRow["CustUPNPOutput"] = debugInfo.CustUPNPOutput.Trim();
            myRow["CustUPNPXml"] = debugInfo.CustUPNPXml.Trim();
            myRow["CustSIPResponse"] = debugInfo.CustSIPResponse.Trim();
            myRow["CustDNSSDOutput"] = debugInfo.CustDNSSDOutput.Trim();
            myRow["CustSSDPOutput"] = debugInfo.CustSSDPOutput.Trim();
            myRow["CustSSDPXML"] = debugInfo.CustSSDPXML.Trim();
            myRow["CustSSDPDevices"] = debugInfo.CustSSDPDevices.Trim();
        }
        /// <summary>
        /// Unlike the other two methods, this runs whatever the WWWHeaders switch says.
        /// </summary>
        public static void CreateDbFields(IDbConnection starterSqlConnection, IDB db)
        {
            // The COL_LENGTH test checks only CustTTL. If that column exists, nothing is added, so
            // the batch runs at most once per database and a table that already has CustTTL gets
            // no other column added.
            db.ExecuteNonQuery(starterSqlConnection, @"IF NOT COL_LENGTH('dbo.tblassetcustom', 'CustTTL') IS NOT NULL
                    BEGIN
                    ALTER TABLE tblAssetCustom ADD [CustTTL] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPWWWAuthenticate] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPBODY] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPHEADERS] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPRESPONSEURI] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPSWWWAuthenticate] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPSBODY] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPSHEADERS] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPSRESPONSEURI] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPSCertificateSubject] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustHTTPSCertificateIssuers] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustUPNPOutput] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustUPNPXml] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustSIPResponse] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustDNSSDOutput] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustSSDPOutput] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustSSDPXML] ntext NULL
                    ALTER TABLE tblAssetCustom ADD [CustSSDPDevices] ntext NULL
                    END");
        }
    }
}
