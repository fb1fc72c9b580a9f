// Stands in for GemBox.Spreadsheet.SpreadsheetInfo (GemBox.Spreadsheet, not served). The workbooks are written by
// ClosedXML, which needs no licence key, so the key given is only kept.
namespace GemBox.Spreadsheet
{
    public static class SpreadsheetInfo
    {
        internal static string LicenseKey { get; private set; }

        public static void SetLicense(string serialKey)
        {
            LicenseKey = serialKey;
        }
    }
}
