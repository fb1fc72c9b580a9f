using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Helpers;
using LS.Models.Oid;
using LS.Models.WidgetBuilder;

namespace LS.CF
{
    /// <summary>
    /// Fills the custom OID scanning dialogs: add or edit a target, export, import, the OIDs
    /// already in use and an uploaded MIB's tree.
    /// </summary>
    public class CustomOidScanningActions
    {
        private const string InvalidMibFile = "Please select a valid file with the correct file extension: .mib, .my, .txt, .sming, .smiv1 or .smiv2";

        public void Load(HttpContext context, bool isPostBack, ref List<string> manufacturers, ref List<string> models, ref List<OIDTargetType> types,
            ref OIDTarget target, ref List<OIDTarget> importExportTargets, ref string importOidError, ref List<DisplayPrintItem> mibNodesUpload,
            ref List<OidObject> oidObjects, ref bool mibShowInaccessible)
        {
            HttpRequest request = context.Request;
            string action = request["action"];
            var ctrl = new OIDTargetController();
            switch (action)
            {
                case "AddTarget":
                case "EditTarget":
                case "ExportOIDs":
                case "ImportOIDs":
                    types = ctrl.GetOidTargetTypes();
                    manufacturers = Values("Manufacturer");
                    models = Values("model");
                    if (action == "EditTarget")
                    {
                        target = ctrl.GetOidTarget(int.Parse(request["tid"]), false);
                    }
                    else if (action == "ExportOIDs")
                    {
                        importExportTargets = ctrl.GetAllOidTargetsWithOidKeys(request["targets"]);
                    }
                    else if (action == "ImportOIDs" && request.Form.AllKeys.Length > 0)
                    {
                        HttpPostedFile file = request.Files["importFile0"];
                        List<OIDTarget> imported;
                        string error;
                        if (file != null && !string.IsNullOrEmpty(file.FileName) && file.FileName.Contains(".ls.oid"))
                        {
                            if (ctrl.ImportOidTargetsFromFile(file, User.Current().UserName, out imported, out error))
                            {
                                importExportTargets = imported;
                            }
                            else
                            {
                                importOidError = error;
                            }
                        }
                    }
                    break;
                case "ImportMib":
                    if (request.HttpMethod == "POST")
                    {
                        HttpPostedFile file = request.Form.AllKeys.Length > 0 ? request.Files["importFile0"] : null;
                        List<DisplayPrintItem> nodes;
                        string error;
                        if (file == null || string.IsNullOrEmpty(file.FileName))
                        {
                            importOidError = InvalidMibFile;
                        }
                        else if (Model.OidMibManager.ProcessMibFile(file, out nodes, out error))
                        {
                            mibNodesUpload = nodes;
                        }
                        else
                        {
                            importOidError = error;
                        }
                    }
                    break;
                case "AddExistingOIDs":
                    oidObjects = new OIDController().GetAllOIDObjects();
                    break;
            }
        }

        /// <summary>
        /// The distinct non-empty values of an asset custom string category (e.g. the
        /// manufacturers), for the dialogs' suggestion lists.
        /// </summary>
        private static List<string> Values(string category)
        {
            DataTable values = new DataHelper().GetDataSet(@"SELECT DISTINCT value FROM tblAssetCustomStrings WHERE customstringid IN (
SELECT ascs.CustomStringID FROM tsysCustomStrings ascs WHERE ascs.Category = @category) AND value <> '' ORDER BY value ASC", DB.NewDBParameter("@category", category)).Tables[0];
            return values.Rows.Cast<DataRow>().Select(x => x["value"].ToString()).ToList();
        }
    }
}
