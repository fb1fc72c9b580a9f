/*
 * Renders the detail pane for a Citrix guest asset inside the asset master page. The subdet query
 * value decides what is shown: a property list of the guest, or a table for one of its extra info
 * types. Building the page sets the master and registers two content placeholders, and only
 * "assetdetail" gets content. That content is written by __RenderContent2 through a render
 * delegate, which reads assetid and subdet, loads the guest and any extra info rows, writes a tab
 * menu, then writes either the feature error page or the selected view. The file dependency list
 * is built once in static fields and attached to every instance in FrameworkInitialize.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class configcitrixguest_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Static, so it is shared by all instances of this page in the application domain. The
        /// first constructor run sets it together with __fileDependencies, and later instances skip
        /// rebuilding the list.
        /// </summary>
        private static bool @__initialized;

        private static object @__fileDependencies;
        
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false means handlers such as Page_Load are not wired up by name, so page
        /// output comes only from the render delegate set up in __BuildControlContent2.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Typed access to the asset master page. The license check in __RenderContent2 casts
        /// base.Master to assetmaster instead of using this property.
        /// </summary>
        public new ASP.asset_master Master
        {
            get
            {
                return ((ASP.asset_master)(base.Master));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configcitrixguest_aspx()
        {
            this.AppRelativeVirtualPath = "~/configcitrixguest.aspx";
            if ((global::ASP.configcitrixguest_aspx.@__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[5];
                dependencies[0] = "~/configcitrixguest.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                // The wrapped list covers the page, both master pages and their code files, five
                // paths in all. FrameworkInitialize attaches it to each request's page instance.
                global::ASP.configcitrixguest_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configcitrixguest_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Builds the "assethead" placeholder, which adds nothing to it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl)
        {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl)
        {
            // No child controls are added. The placeholder instead calls __RenderContent2 when it
            // renders, so the request parsing and database reads below happen during rendering,
            // not during load.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole detail pane as one HTML table: the tab menu, an optional extra info
        /// type menu, and then the feature error output, the extra info table or the guest property
        /// list.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n    ");
// The current user's read-access check runs before any guest data is loaded or written.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ReadAccess);


    // The guest is looked up by the numeric assetid. It may be null when no guest exists, and both
    // views below check for that.
    LS.Models.Citrix.CitrixGuest objCitrixGuest = LS.Controllers.Citrix.CitrixGuestController.GetGuestByAssetId(int.Parse(Request["assetid"]));
    LS.License LSlicense = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
    string subDet = Request["subdet"];
    // Starts as an empty table, so when subdet selects no extra info type, Rows.Count stays 0 and
    // the view writes "No information found.".
    DataTable extraInfo = new DataTable();
    string icon = "";

    // subdet of the form "ExtraInfo_<id>" selects an extra info table, for example "ExtraInfo_1"
    // passes "1" to GetExtraInfoType. Any other value leaves extraInfo empty and icon blank.
    if(subDet.Contains("_"))
    {
        // Only the first segment is compared, case-sensitively, and only the second segment is
        // used as the type id. For example, "ExtraInfo_3_x" looks up type "3", and "extrainfo_3"
        // matches nothing.
        if(subDet.Split('_')[0] == "ExtraInfo")
        {
            LS.Models.Citrix.CitrixGuestExtraInfoType EIType = LS.Controllers.Citrix.CitrixGuestController.GetExtraInfoType(subDet.Split('_')[1]);

            if(EIType != null && objCitrixGuest != null)
            {
                // objCitrixGuest is only dereferenced when a guest was found, like the property
                // view further down, which guards against a guest that was not found.
                extraInfo = LS.DB.ExecuteObject("Web50configcitrixguestExtraInfo",true,LS.DB.NewDBParameter("@guestId", objCitrixGuest.GuestId),LS.DB.NewDBParameter("@infoTypeId",EIType.InfoTypeId));

                // Name of the 16-pixel image file drawn at the start of every row in the extra
                // info table.
                icon = EIType.ExtraInfoTypeIcon16;

                //if type isnt a dictionary remove the first column
                if(EIType.IsDictionary == false)
                    extraInfo.Columns.RemoveAt(0);
            }
        }
    }
    // All extra info types are loaded on every request, but they are written only in the type
    // menu, which appears when subdet is not "citrixguest".
    List<LS.Models.Citrix.CitrixGuestExtraInfoType> EIInfoTypes = LS.Controllers.Citrix.CitrixGuestController.GetExtraInfoTypes();


    @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td valign=\"middle\">\r\n                                        <span class=\"small\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/XENServer_Guest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                        </span>\r\n                                        <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configcitrixguest.aspx?AssetID=");
            // The assetid from the request is URL-encoded back into each link, so every tab stays
            // on the same asset.
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;maindet=Citrixguest&amp;cfgname=Citrixguest&amp;subdet=Citrixguest&amp;long=0\" class=\"");
            @__w.Write(LS.General.getSubclass("Citrixguest"));
            @__w.Write("\">Citrix Guest</a>\r\n                                    </td>\r\n                                    <td valign=\"middle\">\r\n                                        <span class=\"small\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/ExtraInfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                        </span>\r\n                                        <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configcitrixguest.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // The Extra Info tab always opens type id 1, through subdet ExtraInfo_1.
            @__w.Write("&amp;maindet=ExtraInfo&amp;cfgname=ExtraInfo&amp;subdet=ExtraInfo_1&amp;long=0\" class=\"");
            @__w.Write(LS.General.getSubclass("ExtraInfo"));
            @__w.Write("\">Extra Info</a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
// Every subdet other than "citrixguest", compared without regard to case, counts as an extra info
// view and gets the type menu. This includes values with no underscore that never filled
// extraInfo.
if(subDet.ToLower() != "citrixguest") {
            @__w.Write("\r\n        <tr>\r\n            <td align=\"left\" valign=\"top\">\r\n                <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                    <tr>\r\n                        ");
// Writes one link per extra info type. Each link carries that type's InfoTypeId in subdet and its
// Name as cfgname and Title. The style key passed to getSubclass is "ExtraInfo_" plus the id, for
// example "ExtraInfo_4" for type 4.
foreach(LS.Models.Citrix.CitrixGuestExtraInfoType EIType in EIInfoTypes) {
                            @__w.Write("\r\n                        <td>\r\n                            <img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/");
                            @__w.Write(HttpUtility.HtmlEncode(EIType.ExtraInfoTypeIcon16));
                            @__w.Write(" \" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("configcitrixguest.aspx?AssetID=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                            @__w.Write("&amp;maindet=extrainfo&amp;cfgname=");
                            @__w.Write(HttpUtility.HtmlEncode(EIType.Name));
                            @__w.Write("&amp;subdet=ExtraInfo_");
                            @__w.Write(HttpUtility.HtmlEncode(EIType.InfoTypeId));
                            @__w.Write("&amp;Title=");
                            @__w.Write(HttpUtility.HtmlEncode(EIType.Name));
                            @__w.Write("\" class=\"");
                            @__w.Write(HttpUtility.HtmlEncode( LS.General.getSubclass("ExtraInfo_" + EIType.InfoTypeId.ToString())));
                            @__w.Write("\">");
                            @__w.Write(HttpUtility.HtmlEncode(EIType.Name));
                            @__w.Write(" </a>\r\n                        </td>\r\n                        ");
}
                        @__w.Write("\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
}
            @__w.Write("\r\n\r\n        ");
// When the master's license denies feature access, only the feature error output is written in
// place of the detail views. The guest and extra info data above have already been loaded by then.
if(((assetmaster)Master).license.HasAccessToFeatures() == false) {
            @__w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");
// Server.Execute runs FeatureError.aspx and writes its output into this response at this point.
// The feature is passed as the integer value of the virtualization enum member.
Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.Features.virtualization));
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
}
        else
        {
            @__w.Write("\r\n            <tr>\r\n                <td>");
// Row counter shared by both views, starting at 1. The extra info table uses it for alternate row
// styling, and the property list also increments it.
int row = 1;
            if(subDet.ToLower() != "citrixguest") {
                if(extraInfo.Rows.Count > 0)
                {
                    // The header row has a blank cell above the icon column, then one cell for
                    // each remaining column's Caption, then a cell filling the rest of the width.
                    @__w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top: 1px solid #CCCCCC;\">\r\n                                <tr>\r\n                                    <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                                    ");
foreach (DataColumn column in extraInfo.Columns)
                                    {
                                            @__w.Write("\r\n                                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
                                            @__w.Write(HttpUtility.HtmlEncode( column.Caption));
                                            @__w.Write("</td>\r\n\r\n                                    ");
                                    }
                                    @__w.Write("\r\n                                    <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                                </tr>\r\n\r\n                                ");
foreach(DataRow infoRow in extraInfo.Rows) {
                                    @__w.Write("\r\n                                <tr ");
// Even counts get the "ne" class: row 1 is plain, row 2 is "ne", row 3 is plain again.
if (row % 2 == 0) {
                                            @__w.Write("class=\"ne\"");
}
                                            @__w.Write(">\r\n                                    <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                                        <img src=\"");
                                            @__w.Write(LS.General.PathPrefix());
                                            @__w.Write("images/");
                                            @__w.Write(HttpUtility.HtmlEncode(icon));
                                            @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                        ");
 // col counts data columns from 1 within each row, so the first shown column gets the "stippel"
 // class and the others get "lef". For non-dictionary types the first shown column is the original
 // second one, because column 0 was removed.
 int col = 0; 
                                            @__w.Write("                  \r\n                                    </td>\r\n                                    ");
foreach (DataColumn column in extraInfo.Columns)
                                    {
                                        col++;

                                        @__w.Write("\r\n                                    <td valign=\"top\" class=\"");
@__w.Write(col == 1 ? "stippel" : "lef");
                                        @__w.Write("\" style=\"white-space: nowrap\">\r\n                                        ");

                                        // The cell is looked up by Caption. A DataColumn's Caption
                                        // equals its ColumnName unless set otherwise, which is
                                        // what lets this find the column. A DBNull value converts
                                        // to an empty string.
                                        string value = infoRow[column.Caption].ToString();
                                        @__w.Write(HttpUtility.HtmlEncode( value));
                                        @__w.Write("\r\n                                    </td>\r\n                                    ");

                                    }
                                    @__w.Write("\r\n                                    <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                                </tr>\r\n                                ");
row++;
                                }
                                @__w.Write("\r\n                            </table>\r\n                        ");
}
                    else
                    {
                        // Reached both when the selected type has no rows for this guest and when
                        // subdet named no valid extra info type.
                        @__w.Write("\r\n                           <div style=\"margin-left: 10px;\">No information found.</div>    \r\n                        ");

                    }
}
            else
            {
                // A guest that was not found renders an empty cell rather than failing, as
                // the extra info path above does.
                if(objCitrixGuest != null)
                {
                    // DeclaredOnly limits the list to public instance properties defined on
                    // CitrixGuest itself and leaves out inherited ones.
                    System.Reflection.PropertyInfo[] guestProps = typeof(LS.Models.Citrix.CitrixGuest).GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    // Property names are lowercased before the lookup, so entries here must be
                    // lowercase to match.
                    List<string> skipProps = new List<string>(new string[]{"guestid","hostid", "assetid", "icon", "hostid", "host", "assettype", "uuid", "instanceuuid", "show", "applianceid" });
@__w.Write("\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top: 1px solid #CCCCCC;\">\r\n                        ");

                        
                        {
                            // The appliance row comes before the sorted property rows. It is
                            // written only for a positive ApplianceId whose appliance is found and
                            // has a non-empty name.
                            if(objCitrixGuest.ApplianceId != null && objCitrixGuest.ApplianceId > 0)
                            {
                                LS.Models.Citrix.CitrixAppliance appliance = LS.Controllers.Citrix.CitrixGuestController.GetApplicanceByApplianceId(objCitrixGuest.ApplianceId.Value);
                                if(appliance != null && string.IsNullOrEmpty(appliance.Name) == false)
                                {
                                    @__w.Write("\r\n                        <tr>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\"></td>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\">Appliance</td>\r\n                            <td class=\"lef\" align=\"right\" style=\"white-space: nowrap\">\r\n                                ");
                                    @__w.Write(HttpUtility.HtmlEncode( appliance.Name));
                                    @__w.Write("\r\n                                ");
                                            // The description follows the name after " - ", and
                                            // only when it is non-empty.
                                            if(string.IsNullOrEmpty(appliance.Description) == false)
                                            {
                                                @__w.Write("\r\n                                                - ");
                                                @__w.Write(HttpUtility.HtmlEncode( appliance.Description));
                                                @__w.Write("\r\n                                ");
                                            }
                                        @__w.Write("\r\n                            </td>\r\n                            <td width=\"100%\" class=\"stippel\">&nbsp;</td>\r\n                        </tr>\r\n                        ");
row++;
                                }
                            }
                
                            // Properties are written in alphabetical order of name, not in
                            // declaration order.
                            foreach(System.Reflection.PropertyInfo prop in guestProps.OrderBy(x => x.Name))
                            {
                                // A property is shown only when its value is non-null, its string
                                // form is non-empty, and its lowercased name is not in skipProps.
                                // Values such as 0 or false still pass, because their strings are
                                // non-empty.
                                if(prop.GetValue(objCitrixGuest, null) != null && string.IsNullOrEmpty(prop.GetValue(objCitrixGuest, null).ToString()) == false && skipProps.Contains(prop.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture)) == false)
                                {
                                        @__w.Write("\r\n                        <tr>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\"></td>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\">");
                                        // The label is the property name passed through
                                        // CamelCaseSplit.
                                        @__w.Write(HttpUtility.HtmlEncode( LS.Strings.CamelCaseSplit(prop.Name)));
                                        @__w.Write("</td>\r\n                            <td class=\"lef\" align=\"right\" style=\"white-space: nowrap\">\r\n                                ");
// The cast works for DateTime? too, because a boxed nullable with a value boxes as the plain
// DateTime, and the filter above has already ruled out null. The value is formatted with the
// current user's DateTimeFormat.
if(prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))
                                        {
                                            @__w.Write(HttpUtility.HtmlEncode( ((DateTime)prop.GetValue(objCitrixGuest, null)).ToString(LS.User.Current().DateTimeFormat)));
                                            @__w.Write("\r\n                                ");
                                        }
                                        else if(prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?))
                                        {
                                            // Booleans, nullable or not, are shown as "yes" or
                                            // "no".
                                            @__w.Write(HttpUtility.HtmlEncode( (bool)prop.GetValue(objCitrixGuest, null) ? "yes" : "no"));
                                            @__w.Write("\r\n                                ");
                                        }
                                        else if(prop.Name.ToLower() == "memory")
                                        {
                                            // A property named memory, in any case, is passed as a
                                            // string to FormatMemory with true, instead of being
                                            // written raw.
                                            @__w.Write(HttpUtility.HtmlEncode( LS.General.FormatMemory(prop.GetValue(objCitrixGuest, null).ToString(), true)));
                                            @__w.Write("\r\n                                ");
                                        }
                                        else
                                        {
                                            // Every other value goes through HtmlEncode(object),
                                            // which encodes its ToString form.
                                            @__w.Write(HttpUtility.HtmlEncode( prop.GetValue(objCitrixGuest, null)));
                                            @__w.Write("\r\n                                ");
                                        }
                                        @__w.Write("\r\n                            </td>\r\n                            <td width=\"100%\" class=\"stippel\">&nbsp;</td>\r\n                            ");
row++;
                                        @__w.Write("\r\n                        </tr>\r\n                        ");
}
                        
}
                        }
                        @__w.Write("\r\n                    </table>\r\n                    ");
}
            }
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
}
        @__w.Write("\r\n    </table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.configcitrixguest_aspx @__ctrl)
        {
            // Sets the master page, UTF-8 output, and turns off view state and event validation
            // for the page. The master page is assigned here during FrameworkInitialize, before
            // the master is loaded.
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is initialized before the content templates are registered.
            this.InitializeCulture();
            // The template names must match the placeholder ids of the asset master for the
            // content to appear there. "assethead" gets an empty template.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            // "assetdetail" receives the delegate-rendered detail pane.
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // The order matters. The base class initializes first, the control tree then sets the
            // master page and templates, then this request's page takes on the shared file
            // dependencies, and finally request validation is turned on. With validation on, later
            // reads of query string, form or cookie values are checked for markup-like content.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configcitrixguest_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return -2004410673;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
