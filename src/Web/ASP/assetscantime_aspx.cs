/*
 * Renders an asset's scan-time summary inside asset.master, with an empty assethead region and an
 * assetdetail region written entirely at render time. The render method first calls
 * CheckRoleRedirect for ViewAsset. It then gets three DataTables: the asset row and the per-item
 * scan times, both keyed on the AssetID request value, and the latest client versions from
 * tsysconfig. When the asset row exists, it writes a key-value table of uptime, database type,
 * scan server and the last time of each scan method. A sortable table with one line per scan item
 * follows. The class derives directly from Page with read-only session access and has no
 * code-behind.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class assetscantime_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        #region Fields and Constructors
        
        /// <summary>
        /// The first constructor call sets this flag so that every later instance reuses the stored
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetscantime_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/AssetScanTime.aspx";
            if ((global::ASP.assetscantime_aspx.@__initialized == false)) {
                // Only five entries: the markup and the two master pages with their sources, since
                // no code-behind file is listed.
                dependencies = new string[5];
                dependencies[0] = "~/AssetScanTime.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                global::ASP.assetscantime_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.assetscantime_aspx.@__initialized = true;
            }
        }
        #endregion
        
        #region Properties
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of Page_Load-style handlers. All work happens
        /// in the render delegate, so no such handler is needed.
        /// </summary>
        protected override bool @SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        #endregion
        
        #region Control Tree Construction
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(global::System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            // The assethead region gets only a line break, so this page adds nothing to the
            // master's head area.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control9(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control9));
        }
        
        private void @__Render__control9(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
 // This call comes before any query or output for the asset, with the ViewAsset permission.
 LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAsset); 
 // The Request indexer looks in the query string, form, cookies and server variables in turn. The
 // value is passed as the @assetid parameter instead of being placed in the SQL text.
 DataTable dtAsset = DB.ExecuteDataset("select * from tblassets where assetid=@assetid",true, DB.NewDBParameter("@assetid",Request["AssetID"])); 
 // The web50scantime call takes the same @assetid parameter. Its rows drive the scan-item table
 // further down.
 DataTable dt = DB.ExecuteObject("web50scantime",true,DB.NewDBParameter("@assetid",Request["AssetID"])); 
 // Only Rows[0] of this table is read, and only when an Lspush or LsAgent time is present. In that
 // case the table must have a row, or the index throws.
 DataTable dtVersion = DB.ExecuteDataset("select LatestLspushVersion, LatestLsAgentClientVersion from tsysconfig",true); 
 // When no asset matches, nothing is written for the detail region, not even the scan-item table.
 if (dtAsset.Rows.Count>0){ 
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n  ");
   // DBNull converts to an empty string, so each != "" test in this method means the column holds
   // a value.
   if(dtAsset.Rows[0]["uptime"].ToString()!=""){ 
            @__w.Write("\r\n  <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Uptime:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\">");
 // uptime is a count of seconds: 93784 gives 1 day, 2 h, 3 m (86400 + 7200 + 180, with 4 seconds
 // dropped). The long is narrowed to int with an unchecked cast, so counts above Int32.MaxValue
 // wrap.
 TimeSpan ts = new TimeSpan(0,0,0,(int)System.Convert.ToInt64(dtAsset.Rows[0]["uptime"]));
@__w.Write(ts.Days);
            @__w.Write(" days ");
 @__w.Write(ts.Hours);
            @__w.Write(" h ");
 @__w.Write(ts.Minutes);
            @__w.Write(" m</td>\r\n  </tr>\r\n  ");
   } 
            @__w.Write("\r\n\r\n  <tr>\r\n    <td align=\"right\" valign=\"top\"><strong>Database:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\">");
// IsSqlServer must be stored in Application state as a bool. A missing entry makes the unbox
// throw.
if ((bool)HttpContext.Current.Application["IsSqlServer"]){ 
            @__w.Write("SQL Server");
 }else{ 
            @__w.Write("SQL CE");
}
            @__w.Write("</td>\r\n  </tr>\r\n  <tr>\r\n     <td width=\"130\" align=\"right\" valign=\"top\"><strong>ScanServer:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(dtAsset.Rows[0]["Scanserver"].ToString())); 
            @__w.Write(" - ");
 @__w.Write(System.Web.HttpUtility.HtmlEncode(dtAsset.Rows[0]["ServiceVersion"].ToString())); 
            @__w.Write("</td>\r\n  </tr>  ");
   if(dtAsset.Rows[0]["Firstseen"].ToString()!=""){ 
            @__w.Write("\r\n  <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>First seen:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\">");
// The First seen and Last seen rows appear only when set. They use the user's DateFormat followed
// by a fixed 24-hour time.
@__w.Write(((DateTime)dtAsset.Rows[0]["Firstseen"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
            @__w.Write("</td>\r\n  </tr>\r\n  ");
   } 
   if(dtAsset.Rows[0]["Lastseen"].ToString()!=""){ 
            @__w.Write("\r\n  <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last seen:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\">");
@__w.Write(((DateTime)dtAsset.Rows[0]["Lastseen"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss")); 
            @__w.Write("</td>\r\n  </tr>\r\n  ");
   } 
   // Last tried appears only when it is set and its text differs from Last seen's. The lowercase
   // "lastseen" resolves to the Lastseen column because DataRow name lookup falls back to a
   // case-insensitive match. The same holds for lastsccmscan below.
   if(dtAsset.Rows[0]["Lasttried"].ToString()!=dtAsset.Rows[0]["lastseen"].ToString() && dtAsset.Rows[0]["Lasttried"].ToString()!=""){ 
            @__w.Write("\r\n  <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last tried:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\"><span class=\"rred\">");
@__w.Write(((DateTime)dtAsset.Rows[0]["Lasttried"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss"));
            @__w.Write("</span></td>\r\n  </tr>\r\n  ");
   } 
            @__w.Write("\r\n   <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last Active Scan:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\"> ");
 // From here on, each scan method gets a row whether or not it has run, with "Never" written for
 // an empty column.
 if (dtAsset.Rows[0]["lastactivescan"].ToString()!=""){
 @__w.Write(((DateTime)dtAsset.Rows[0]["lastactivescan"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); } else{ @__w.Write("Never");} 
            @__w.Write("</td>\r\n  </tr>\r\n  <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last IP Range Scan:</strong>&nbsp;</td>\r\n      <td align=\"left\" class=\"stippel\"> ");
 if (dtAsset.Rows[0]["lastipscan"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["lastipscan"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); 
} else{
 @__w.Write("Never");
 } 
            @__w.Write("</td>\r\n  </tr>\r\n      <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last Workgroup Scan:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\"> ");
 if (dtAsset.Rows[0]["lastWorkgroupScan"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["lastWorkgroupScan"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); 
@__w.Write(" "); 
} else{ 
@__w.Write("Never");
} 
            @__w.Write("</td>\r\n  </tr> \r\n    <tr>\r\n        <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last SCCM Scan:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel\"> ");
 if (dtAsset.Rows[0]["lastSccmScan"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["lastsccmscan"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); 
} else{ 
@__w.Write("Never");
} 
            @__w.Write("</td>\r\n    </tr>\r\n   <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last Scheduled Scan:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\"> ");
 if (dtAsset.Rows[0]["lastscheduled"].ToString()!=""){
 @__w.Write(((DateTime)dtAsset.Rows[0]["lastscheduled"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); } else{ @__w.Write("Never");} 
            @__w.Write("</td>\r\n  </tr>\r\n   <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last Lspush Scan:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\"> ");
 // The Lspush version on the asset follows the time and is compared as text with
 // LatestLspushVersion. Any difference, whether older or newer, adds a red warning naming the
 // latest version.
 if (dtAsset.Rows[0]["lastlspush"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["lastlspush"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); 
@__w.Write(" - "); 
@__w.Write(System.Web.HttpUtility.HtmlEncode(dtAsset.Rows[0]["LsPushVersion"].ToString())); 
@__w.Write(" "); 
  if (dtAsset.Rows[0]["LsPushVersion"].ToString()!=dtVersion.Rows[0]["LatestLspushVersion"].ToString()){ @__w.Write("<span style=\"color:red\"> - Warning: Latest Lspush version is " + System.Web.HttpUtility.HtmlEncode(dtVersion.Rows[0]["LatestLspushVersion"].ToString())  + "</span>");} 
 } else{ 
@__w.Write("Never");
} 
            @__w.Write("</td>\r\n  </tr>\r\n    <tr>\r\n    <td width=\"130\" align=\"right\" valign=\"top\"><strong>Scan Last Triggered:</strong>&nbsp;</td>\r\n    <td align=\"left\" class=\"stippel\"> ");
 if (dtAsset.Rows[0]["Lasttriggered"].ToString()!=""){ 
 @__w.Write(((DateTime)dtAsset.Rows[0]["Lasttriggered"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); 
@__w.Write(" "); 
} else{ 
@__w.Write("Never");
} 
            @__w.Write("</td>\r\n  </tr> \r\n  \r\n    <tr>\r\n        <td width=\"130\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last LsFallback Scan:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel\">\r\n            ");
 if (dtAsset.Rows[0]["LastLsFallBack"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["LastLsFallBack"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); 
            @__w.Write("\r\n            ");
} else {
@__w.Write("Never") ; } 
            @__w.Write("\r\n        </td>\r\n    </tr> \r\n    <tr>\r\n        <td width=\"130\" align=\"right\" valign=\"top\"><strong>Last LsAgent Scan:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel\"> ");
 // This follows the same pattern as Lspush, checked against LatestLsAgentClientVersion.
 if (dtAsset.Rows[0]["LastLsAgent"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["LastLsAgent"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss")); 
@__w.Write(" - "); 
@__w.Write(System.Web.HttpUtility.HtmlEncode(dtAsset.Rows[0]["LsAgentVersion"].ToString())); 
@__w.Write(" "); 
  if (dtAsset.Rows[0]["LsAgentVersion"].ToString()!=dtVersion.Rows[0]["LatestLsAgentClientVersion"].ToString()){ @__w.Write("<span style=\"color:red\"> - Warning: Latest LsAgent version is " + System.Web.HttpUtility.HtmlEncode(dtVersion.Rows[0]["LatestLsAgentClientVersion"].ToString())  + "</span>");} 
 } else{ 
@__w.Write("Never");
} 
            @__w.Write("</td>\r\n    </tr>\r\n    <tr>\r\n        <td width=\"130\" align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><strong>Last Performance Scan:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel\"> ");
 if (dtAsset.Rows[0]["LastPerformanceScan"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["LastPerformanceScan"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss")); 
} else{ 
@__w.Write("Never");
} 
            @__w.Write("</td>\r\n    </tr>\r\n    <tr>\r\n        <td width=\"130\" align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><strong>Last Asset Radar Scan:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel\"> ");
 if (dtAsset.Rows[0]["LastAssetRadarScan"].ToString()!=""){ 
@__w.Write(((DateTime)dtAsset.Rows[0]["LastAssetRadarScan"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss")); 
} else{ 
@__w.Write("Never");
} 
            @__w.Write("</td>\r\n    </tr>\r\n</table>\r\n\r\n<table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" class=\"sortable\">\r\n  <tr>\r\n    <td width=\"16\" class=\"tblcell\">&nbsp;</td>\r\n    <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Scan item</td>\r\n    <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Wait time (days)</td>\r\n    <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Last scanned</td>\r\n    <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Scan time (seconds)</td>\r\n    <td width=\"100%\" align=\"left\" class=\"tblcell\">&nbsp;</td>\r\n  </tr>\r\n  ");
   // i counts rows from 1, so only the even-numbered lines (2nd, 4th, 6th…) get class ne.
   int i = 1; 
   foreach(DataRow dr in dt.Rows){ 
            @__w.Write("\r\n  <tr ");
if (i%2 == 0) { 
            @__w.Write("class=\"ne\" ");
 } 
            @__w.Write(">\r\n    <td width=\"16\" align=\"center\" valign=\"middle\">");
	// An empty lasttime shows nok.gif, and any value shows clock.gif.
	if(dr["lasttime"]==null || dr["lasttime"]==DBNull.Value){ 
            @__w.Write("\r\n      <img src=\"");
@__w.Write(LS.General.PathPrefix());
            @__w.Write("images/nok.gif\" />\r\n      ");
    } else{ 
            @__w.Write("\r\n      <img src=\"");
@__w.Write(LS.General.PathPrefix());
            @__w.Write("images/clock.gif\" />\r\n      ");
    } 
            @__w.Write("</td>\r\n    <td align=\"left\" style=\"text-transform:capitalize;white-space: nowrap;\">");
	// Waitdays is matched as text. "-1" marks the item disabled, with its name in red and
	// "Disabled" as the wait. "0" prints "Always", and any other value prints as is, so 7 prints
	// 7.
	if(dr["Waitdays"].ToString()=="-1"){ 
            @__w.Write("\r\n      <span class=\"rred\">");
// CFGname is lowercased here, and the cell's text-transform: capitalize then uppercases the first
// letter of each word in the browser.
@__w.Write(System.Web.HttpUtility.HtmlEncode(dr["CFGname"].ToString().ToLowerInvariant())); 
            @__w.Write("</span>\r\n      ");
    }else{@__w.Write(System.Web.HttpUtility.HtmlEncode(dr["CFGname"].ToString().ToLowerInvariant())); @__w.Write("\r\n      "); }
            @__w.Write("\r\n      </td>\r\n    <td align=\"right\" style=\"white-space: nowrap\">");
	if(dr["Waitdays"].ToString()=="-1"){ 
            @__w.Write("\r\n      <span class=\"rred\">Disabled</span>\r\n      ");
    }else if(dr["Waitdays"].ToString()=="0"){@__w.Write("Always"); } else{ @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["waitdays"])); } 
            @__w.Write("\r\n      &nbsp;&nbsp;</td>\r\n    <td align=\"left\" style=\"white-space: nowrap\">");
	// A DBNull lasttime fails the DateTime cast. The empty catch leaves the cell blank instead of
	// ending the render.
	try{ @__w.Write(((DateTime)dr["lasttime"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss")); 
            @__w.Write("&nbsp;\r\n      ");
 } catch{} 
            @__w.Write("</td>\r\n    <td align=\"right\" style=\"white-space: nowrap\">");
	try{ @__w.Write(Convert.ToDouble(dr["Scantime"]).ToString("N2")); 
            @__w.Write("\r\n      ");
 } catch{ 
            @__w.Write("\r\n      &nbsp;\r\n      ");
     } 
            @__w.Write("</td>\r\n    <td align=\"right\" >&nbsp;</td>\r\n  </tr>\r\n  ");
 i++; } 
            @__w.Write("\r\n</table>");
}
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(assetscantime_aspx @__ctrl) {
            // The master path is app-rooted here. The two content templates fill assethead and
            // assetdetail, and the two literal line breaks sit outside any content region.
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control4)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control9)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        #endregion

        #region Attributes
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetscantime_aspx.@__fileDependencies);
            // Marks form, query string and cookie values for validation when they are first read,
            // including the AssetID lookups in the render method.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1967116355;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        #endregion
    }
}
