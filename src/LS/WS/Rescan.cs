using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// rescan.aspx?type=...&amp;scantarget=...&amp;scanserver=...: asks the asset's scanning
    /// server to rescan it (type 1), fully rescan it (type 2) or wake it on LAN (type 5) through
    /// the scan queue. rescan.aspx?det=...&amp;full=1 (the report, software and scanning menus'
    /// "Rescan Assets", with wol=1 "Wake On Lan Assets") does so for each asset of that report
    /// whose columns hold the filters the request names. The answer is the JSON the scripts read
    /// (askrescanrep: AddedRows[0][0] the number of assets queued).
    /// </summary>
    public static class Rescan
    {
        public static void Load(object sender, EventArgs e, AssetController assetController, ScanningTargetRepository scanningTargetRepository)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            var result = new JsReturnObject();
            int type;
            int assetId;
            if (request["det"] != null)
            {
                type = request["wol"] == "1" ? 5 : 2;
                DataTable data = Reportaspx.GetReportData(request["det"], request);
                IEnumerable<DataRow> rows = data.Columns.Contains("AssetID") ? data.Rows.Cast<DataRow>() : new DataRow[0];
                foreach (string column in request.QueryString.AllKeys.Where(k => k != null && data.Columns.Contains(k)))
                {
                    string filter = request.QueryString[column];
                    rows = rows.Where(r => Convert.ToString(r[column], CultureInfo.InvariantCulture).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                List<int> assets = rows.Select(r => r["AssetID"]).Where(a => a != DBNull.Value).Select(Convert.ToInt32).Distinct().ToList();
                foreach (int asset in assets)
                {
                    Queue(scanningTargetRepository, null, type, asset);
                }
                result.AddedRows.Add(new[] { assets.Count.ToString(CultureInfo.InvariantCulture) });
            }
            else if (!int.TryParse(request["type"], out type) || (type != 1 && type != 2 && type != 5)
                || !int.TryParse(request["scantarget"], out assetId) || assetController.GetAssetName(assetId) == "")
            {
                result.Error = true;
                result.Emsg = Tr.Do("The asset could not be found.");
            }
            else
            {
                Queue(scanningTargetRepository, request["scanserver"], type, assetId);
            }
            context.Response.Write(result.GetJson());
        }

        // The asset's scanning server is the one the link names, else the one that scanned it.
        private static void Queue(ScanningTargetRepository repository, string server, int type, int assetId)
        {
            if (server == null)
            {
                object scanserver = DB.ExecuteScalar("SELECT Scanserver FROM tblAssets WHERE AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
                server = scanserver == null || scanserver == DBNull.Value ? "" : scanserver.ToString();
            }
            repository.QueueScan(server, type, assetId.ToString(CultureInfo.InvariantCulture));
        }
    }
}
