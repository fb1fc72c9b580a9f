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
                case "DeleteTarget":
                case "addoidstotarget":
                case "selectoidtarget":
                    if (action != "selectoidtarget" || isPostBack)
                    {
                        context.Response.Write(Change(request, action).GetJson());
                        context.Response.End();
                    }
                    break;
            }
        }

        /// <summary>
        /// The target list's delete link (DeleteTarget&amp;tid=: the target with its OIDs), the MIB browser's "add OIDs
        /// to target": the target chosen (selectoidtarget, ReturnValue its id) gets the OIDs selected (addoidstotarget:
        /// targetid, oids the JSON list of the MIB objects); each change moves tsysupdate.OidTargets.
        /// </summary>
        private static WS.Exclude.JsReturnObject Change(HttpRequest request, string action)
        {
            var reply = new WS.Exclude.JsReturnObject();
            try
            {
                if (action == "selectoidtarget")
                {
                    reply.ReturnValue = int.Parse(request.Form["selectedOidTarget"] ?? "");
                    return reply;
                }
                int target = int.Parse(action == "DeleteTarget" ? request["tid"] : request.Form["targetid"]);
                if (new OIDTargetController().GetOidTarget(target, true) == null)
                {
                    throw new System.ArgumentException("This OID target was not found.");
                }
                if (action == "DeleteTarget")
                {
                    DB.ExecuteNonQuery("DELETE FROM dbo.OidKey WHERE TargetId = @id; DELETE FROM dbo.OidTarget WHERE TargetId = @id", DB.NewDBParameter("@id", target));
                }
                else
                {
                    foreach (string oid in Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(request.Form["oids"] ?? "[]"))
                    {
                        OidObject mib = Newtonsoft.Json.JsonConvert.DeserializeObject<OidObject>(oid);
                        DB.ExecuteNonQuery(@"INSERT INTO dbo.OidKey (TargetId, Label, [Key]) SELECT @id, @label, @key
WHERE NOT EXISTS (SELECT 1 FROM dbo.OidKey WHERE TargetId = @id AND [Key] = @key)",
                            DB.NewDBParameter("@id", target), DB.NewDBParameter("@label", (object)mib.Name ?? System.DBNull.Value), DB.NewDBParameter("@key", mib.Oid));
                    }
                }
                DB.ExecuteNonQuery("UPDATE tsysupdate SET OidTargets = GETDATE()");
            }
            catch (System.Exception ex)
            {
                reply.Error = true;
                reply.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            return reply;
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
