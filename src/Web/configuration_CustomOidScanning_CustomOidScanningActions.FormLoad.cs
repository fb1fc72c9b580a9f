/*
 * Loads the data that each custom OID scanning view needs, choosing the work by the "action"
 * request value. The views cover adding or editing a target, exporting or importing targets,
 * uploading a MIB file, listing existing OIDs, and expanding one node of the OID explorer.
 * ProcessRequest runs first: for ImportMib and OidExplorer it checks the feature permission and
 * loads the inaccessible-node preference and the API key and URL. It then hands off to the normal
 * page pipeline. Results go into page properties that this file only sets, except the explorer
 * fragment, which is written straight to the response.
 */
using LS.Controllers;
using LS.Models.Oid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Widgets;
using Newtonsoft.Json;
using System.Data;

public partial class configuration_CustomOidScanning_CustomOidScanningActions : System.Web.UI.Page
{
    /// <summary>
    /// Only one branch runs per request, chosen by exact, case-sensitive string comparison. A
    /// missing or unknown action leaves every property unset.
    /// </summary>
    protected void FormLoad(object sender, EventArgs e)
    {
        if (Request["action"] == "AddTarget" || Request["action"] == "EditTarget")
        {
            var ctrl = new OIDTargetController();
            Types = ctrl.GetOidTargetTypes();
            if (Request["action"] == "EditTarget")
            {
                // int.Parse throws if "tid" is absent or not numeric, so an EditTarget request
                // must always carry a numeric target id.
                Target = ctrl.GetOidTarget(int.Parse(Request["tid"]), false);
            }

            // Gets the distinct, non-empty custom string values whose string definition has
            // category 'Manufacturer', sorted ascending. Only the first result table is read,
            // flattened to a list of strings. The same query is repeated in the export and import
            // branches.
            this.DsManufacturers = this.DbHelper.GetDataSet("SELECT DISTINCT value FROM tblAssetCustomStrings WHERE customstringid IN ("
                                                                        + "SELECT ascs.CustomStringID FROM tsysCustomStrings ascs WHERE ascs.Category = 'Manufacturer'"
                                                                        + ") AND value <> '' ORDER BY value ASC").Tables[0]
                                                                      .AsEnumerable()
                                                                      .Select(x => x.Field<string>("value"))
                                                                      .ToList();
            // Same as the manufacturer list except for the category literal 'model' and a trailing
            // semicolon.
            this.DsModels = this.DbHelper.GetDataSet("SELECT DISTINCT value FROM tblAssetCustomStrings WHERE customstringid IN ("
                                                                    + " SELECT ascs.CustomStringID FROM tsysCustomStrings ascs WHERE ascs.Category = 'model'"
                                                                    + " ) AND value <> '' ORDER BY value ASC;").Tables[0]
                                                                  .AsEnumerable()
                                                                  .Select(x => x.Field<string>("value"))
                                                                  .ToList();
        }
        else if (Request["action"] == "ExportOIDs")
        {
            var ctrl = new OIDTargetController();
            // The raw "targets" request value is passed unchanged to the controller, which decides
            // which targets to export.
            ImportExportTargets = ctrl.GetAllOidTargetsWithOidKeys(Request["targets"]);
            Types = ctrl.GetOidTargetTypes();

            this.DsManufacturers = this.DbHelper.GetDataSet("SELECT DISTINCT value FROM tblAssetCustomStrings WHERE customstringid IN ("
                                                            + "SELECT ascs.CustomStringID FROM tsysCustomStrings ascs WHERE ascs.Category = 'Manufacturer'"
                                                            + ") AND value <> '' ORDER BY value ASC").Tables[0]
                                                                          .AsEnumerable()
                                                                          .Select(x => x.Field<string>("value"))
                                                                          .ToList();

            this.DsModels = this.DbHelper.GetDataSet("SELECT DISTINCT value FROM tblAssetCustomStrings WHERE customstringid IN ("
                                                            + " SELECT ascs.CustomStringID FROM tsysCustomStrings ascs WHERE ascs.Category = 'model'"
                                                            + " ) AND value <> '' ORDER BY value ASC;").Tables[0]
                                                          .AsEnumerable()
                                                          .Select(x => x.Field<string>("value"))
                                                          .ToList();
        }
        else if (Request["action"] == "ImportOIDs")
        {
            var ctrl = new OIDTargetController();
            Types = ctrl.GetOidTargetTypes();
            // A request with no form keys, such as the first GET, only loads types and the lookup
            // lists; the upload is processed only when form fields were posted.
            if (Request.Form.AllKeys.Length > 0)
            {
                var arr = new[] { ".ls.oid" };
                var file = Request.Files["importFile0"];
                // The name only has to contain ".ls.oid" somewhere, so "site.ls.oid" passes and so
                // does "site.ls.oid.bak". A name without it is skipped silently, with no error
                // set.
                if (!string.IsNullOrEmpty(file.FileName) && arr.Any(file.FileName.Contains))
                {
                    // On success the parsed targets become ImportExportTargets. On failure only
                    // the error text is kept, so the two properties are never both set by one
                    // import.
                    if (ctrl.ImportOidTargetsFromFile(file, this.CurrentUser.UserName, out var newTargets, out var error))
                    {
                        ImportExportTargets = newTargets;
                    }
                    else
                    {
                        ImportOidError = error;
                    }
                }
            }

            this.DsManufacturers = this.DbHelper.GetDataSet("SELECT DISTINCT value FROM tblAssetCustomStrings WHERE customstringid IN ("
                                                            + "SELECT ascs.CustomStringID FROM tsysCustomStrings ascs WHERE ascs.Category = 'Manufacturer'"
                                                            + ") AND value <> '' ORDER BY value ASC").Tables[0]
                                                                          .AsEnumerable()
                                                                          .Select(x => x.Field<string>("value"))
                                                                          .ToList();

            this.DsModels = this.DbHelper.GetDataSet("SELECT DISTINCT value FROM tblAssetCustomStrings WHERE customstringid IN ("
                                                            + " SELECT ascs.CustomStringID FROM tsysCustomStrings ascs WHERE ascs.Category = 'model'"
                                                            + " ) AND value <> '' ORDER BY value ASC;").Tables[0]
                                                          .AsEnumerable()
                                                          .Select(x => x.Field<string>("value"))
                                                          .ToList();
        }
        else if (Request["action"] == "ImportMib" || Request["action"] == "LoadImportMib")
        {
            // LoadImportMib, or an ImportMib request that is not a POST, sets nothing here and
            // only renders the page.
            if (Request.HttpMethod == "POST"
                 && Request["action"] == "ImportMib")
            {
                if (Request.Form.AllKeys.Length > 0)
                {
                    var file = Request.Files["importFile0"];
                    if (!string.IsNullOrEmpty(file.FileName))
                    {
                        // The extension and content checks live in ProcessMibFile; its error text
                        // is shown as is. Parsed nodes go to MibNodesUpload.
                        if (LS.Model.OidMibManager.ProcessMibFile(file, out var mibNodes, out string error))
                        {
                            MibNodesUpload = mibNodes;
                        }
                        else
                        {
                            ImportOidError = error;
                        }
                    }
                    else
                    {
                        // An empty file name gets the same message as a post with no form fields
                        // below.
                        ImportOidError = "Please select a valid file with the correct file extension: .mib, .my, .txt, .sming, .smiv1 or .smiv2";
                    }
                }
                else
                {
                    ImportOidError = "Please select a valid file with the correct file extension: .mib, .my, .txt, .sming, .smiv1 or .smiv2";
                }
            }
        }
        else if (Request["action"] == "AddExistingOIDs")
        {
            var ctrl = new OIDController();
            OidObjects = ctrl.GetAllOIDObjects();
        }
        else if (Request["action"] == "OidExplorer")
        {
            if (Request.HttpMethod == "POST")
            {
                //Process request
                if (Request["data"] != null)
                {
                    // "data" must hold JSON for an OidObject; the MIB tree node is built from it.
                    var node = LS.Model.OidMibManager.CreateMibTreeNode(JsonConvert.DeserializeObject<OidObject>(Request["data"]));//Get Mibtree

                    // A node with an empty name writes an empty string. Otherwise only its child
                    // nodes are rendered, starting at depth 0, as an HTML fragment for the
                    // explorer to insert.
                    Response.Write(node.Name.Length > 0 ? new WidgetBuilder().RenderDisplayPrintItems(node.Childnodes, 0) : "");
                }
            }
        }
    }

    /// <summary>
    /// Runs before the page lifecycle, so properties set here are ready when the page handles the
    /// request. When the feature permission is denied it still processes the page but returns
    /// early, leaving MibShowInaccessible, ApiKey and ApiUrl at their defaults.
    /// </summary>
    public override void ProcessRequest(HttpContext context)
    {
        if (context.Request["action"] == "ImportMib")
        {
            if (!Ralvorix.Middelware.AuthenticationHelper.UserIsAllowedToUseFeature(Ralvorix.Middelware.LSUser.Current, "tsysImportLibrariesAllowed"))
            {
                base.ProcessRequest(context);
                return;
            }

            // bool.Parse accepts only "True" or "False", case-insensitive, so a missing or other
            // stored preference throws. The key is ShowInaccessibleProp, looked up for the current
            // database name.
            MibShowInaccessible = bool.Parse(Ralvorix.Middelware.LSUser.Current.GetPreferenceByKey(Ralvorix.ConfigurationManager.CurrentConfiguration.DbName, ShowInaccessibleProp));

            var oidMibManager = new LS.Model.OidMibManager();
            ApiKey = oidMibManager.GetApiKey();
            ApiUrl = oidMibManager.GetApiUrl();
        }
        // A plain if rather than else-if is harmless here, since one action value can match only
        // one of the two checks.
        if (context.Request["action"] == "OidExplorer")
        {
            if (!Ralvorix.Middelware.AuthenticationHelper.UserIsAllowedToUseFeature(Ralvorix.Middelware.LSUser.Current, "tsysOidExplorerFeatureAllowed"))
            {
                base.ProcessRequest(context);
                return;
            }

            MibShowInaccessible = bool.Parse(Ralvorix.Middelware.LSUser.Current.GetPreferenceByKey(Ralvorix.ConfigurationManager.CurrentConfiguration.DbName, ShowInaccessibleProp));

            var oidMibManager = new LS.Model.OidMibManager();
            ApiKey = oidMibManager.GetApiKey();
            ApiUrl = oidMibManager.GetApiUrl();
        }

        // Every path that does not return early reaches this single call, so the page is processed
        // exactly once per request.
        base.ProcessRequest(context);
    }
}
