/*
 * Serves the asset page's software view: it registers two content blocks for the master page and
 * then writes the selected detail section as HTML straight to the response. The constructor
 * records the page's source and master files once, in static fields shared by every instance.
 * FrameworkInitialize builds the control tree, attaches those dependencies and turns on request
 * validation. At render time __RenderContent2 writes a row of tabs, then picks one section by the
 * decoded "maindet" request value: installed software, features, license keys, antivirus, or SQL
 * Server instances. The data for each section comes from base-class members such as DsSoftware,
 * DsFeatures, DsSerials, DsAntivirus, DsAntivirusSoftware and SqlServers, which must be filled
 * before rendering begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASP
{
    /// <summary>
    /// Takes its data members and License from global::softcomp. Declaring IHttpHandler lets
    /// ASP.NET call ProcessRequest on this class directly for requests to the page.
    /// </summary>
    public class softcomp_aspx : global::softcomp, System.Web.IHttpHandler
    {
        /// <summary>
        /// Shared by every instance of the page. It stays false until the first constructor has
        /// stored the dependency object, and later constructors then skip that work.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the wrapped dependency list produced once in the constructor. FrameworkInitialize
        /// passes this same object to every instance, so each request reuses it instead of
        /// rebuilding the list.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Runs for every request's page instance. The virtual path is set on each one, but the
        /// dependency list is built only while __initialized is false, which normally means the
        /// first construction only.
        /// </summary>
        public softcomp_aspx()
        {
            string[] dependencies;
            // Lets the page resolve "~"-relative paths, including the master page file set in
            // __BuildControlTree, against ~/softcomp.aspx for this instance.
            this.AppRelativeVirtualPath = "~/softcomp.aspx";
            // Only the first construction to see false builds the list. Any later instance finds
            // the flag set and reuses the stored dependency object.
            if ((global::ASP.softcomp_aspx.__initialized == false))
            {
                // The six entries are this page, both master pages and their code files, and the
                // page's own code file. If any of them changes, ASP.NET treats the page as stale
                // and recompiles it.
                dependencies = new string[6];
                dependencies[0] = "~/softcomp.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/softcomp.aspx.cs";
                // Converts the path array into the wrapped form that AddWrappedFileDependencies
                // expects, and keeps it in the static field for all later instances.
                global::ASP.softcomp_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the field above has been assigned, so a later constructor that
                // skips the block still finds a stored dependency object.
                global::ASP.softcomp_aspx.__initialized = true;
            }
        }

        private void __BuildControlContent1(System.Web.UI.Control __ctrl)
        {
            // The cast to IParserAccessor lets the style text be added as a parsed child of the
            // content container, exactly as literal markup in a page would be.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The CSS inside this literal is plain text with no request data, so editing it
            // changes only presentation. The id and class names must stay in step with the markup
            // written by __RenderContent2.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    <style type=""text/css"">
        #softtbl a 
        {
            color: #0084b4;
        }
        #softtbl a:hover 
        {
            color: #ff6600;   
        }
        #tblfeat a {
            color: #0084b4;
        }
        #tblfeat a:hover{
            color: #ff6600;   
        }
        .sqlServerTableTr {
            border-right: 1px dotted #E1E1E1;
            border-bottom: none;
        }
        .sqlServerTable {
            margin-top: 10px; 
            border-top:1px solid #CCCCCC;
            border-right: 1px dotted #E1E1E1;
        }
        .popup:hover {
            color: #ff6600 !important;
        }
    </style>
"));
        }

        /// <summary>
        /// Builds the "assetdetail" content. It adds no child controls; it registers
        /// __RenderContent2 as the container's render delegate. The HTML is therefore produced only
        /// at render time, and it can read Request, the master page and the base-class data sets at
        /// that point.
        /// </summary>
        private void __BuildControlContent2(System.Web.UI.Control __ctrl)
        {
            // With a render delegate in place, the container writes nothing of its own. Everything
            // inside the "assetdetail" placeholder comes from the __w writes in __RenderContent2.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Produces all of the detail HTML in two parts. First it writes the tab row, which is the
        /// same for every section apart from the tabs that are gated. Then it runs an if/else-if
        /// chain on the decoded maindet value and writes at most one section. parameterContainer is
        /// not read. Every relative image and link path in this method is prefixed with the value
        /// of LS.General.PathPrefix().
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write(@"
<table width=""100%"" >
    <tr><td>
    <table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"" >
  <tr>
    <td><table border=""0"" cellpadding=""1"" cellspacing=""0"">
      <tr>
        <td align=""left"" valign=""middle""><img src=""");
            // The value of LS.General.PathPrefix() is written in front of every relative image and
            // link path in this method, so all of them resolve from the same base.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/software.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("softcomp.aspx?AssetID=");
            // Request["assetid"] reads the HttpRequest collections by name. If no assetid is sent,
            // UrlEncode returns null, Write emits nothing, and the link carries an empty AssetID.
            __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
            __w.Write("&amp;maindet=software&amp;cfgname=Software&amp;subdet=Pointing&amp;long=1&amp;Title=Software : Software\" class=\"");
            // getSubclass is passed the same key as the tab's maindet value, and whatever it
            // returns becomes the anchor's class attribute.
            __w.Write(LS.General.getSubclass("software"));
            __w.Write("\">Software</a></td>\r\n        ");

        // The Features tab appears only when the master page reports IsVistaOrLater. The cast
        // requires the master to be of type assetmaster; any other master type makes this line
        // throw InvalidCastException. Only the tab depends on this check: the features branch
        // below is chosen by maindet alone.
        if (((global::assetmaster)(this.Master)).IsVistaOrLater) {
            
            __w.Write("\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/features.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("softcomp.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
            __w.Write("&amp;maindet=features&amp;cfgname=Features&amp;subdet=Pointing&amp;long=1&amp;Title=Features : Features\" class=\"");
            __w.Write(LS.General.getSubclass("features"));
            __w.Write("\">Features</a></td>\r\n        ");
  
        }
        
 if(LS.User.Current().IsInRole(LS.Enums.Permission.Scan_Server_Products)) { 
        __w.Write("\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/key.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("softcomp.aspx?AssetID=");
        __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
        __w.Write("&amp;maindet=licenses&amp;cfgname=Licenses&amp;subdet=Pointing&amp;long=1&amp;Title=Licenses : Licenses\" class=\"");
        __w.Write(LS.General.getSubclass("licenses"));
        __w.Write("\">License Keys</a></td>\r\n        ");
}
        
        // The Antivirus and SQL Server Information tabs are written unconditionally, after the
        // optional Features and License Keys tabs.
        __w.Write("\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/bug16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("softcomp.aspx?AssetID=");
        __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
        __w.Write("&amp;maindet=antivirus&amp;cfgname=Antivirus&amp;subdet=Pointing&amp;long=1&amp;Title=Antivirus : Antivirus\" class=\"");
        __w.Write(LS.General.getSubclass("antivirus"));
        __w.Write("\">Antivirus</a></td>\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/sqlserver16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("softcomp.aspx?AssetID=");
        __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
        __w.Write("&amp;maindet=sqlserverinfo&amp;cfgname=Sqlserverinfo&amp;subdet=Pointing&amp;long=1&amp;Title=SQL Server Info : SQL Server Info\" class=\"");
        __w.Write(LS.General.getSubclass("sqlserverinfo"));
        // This closes the tab tables, so every section below starts a new top-level table.
        __w.Write("\">SQL Server Information</a></td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n</" +
                "td></tr>\r\n</table>\r\n\r\n");
 
  if (System.Web.HttpUtility.UrlDecode(Request["maindet"]) == "software") { 
        // The id "softtbl" ties this table to the link colour rules in the assethead style block.
        __w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"softtbl\">\r" +
                "\n    <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bot" +
                "tom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><" +
                "span class=\"stippel\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/software.png\" hspace=\"1\" align=\"absbottom\" /></span>Installed software </strong" +
                "></td>\r\n  </tr>\r\n          <td valign=\"top\">\r\n        <table width=\"100%\" border=\"" +
                "0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n\r\n    <tr>\r\n        <td valign=\"middle\" clas" +
                "s=\"tblcell\">&nbsp;</td>\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        <" +
                "td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n        <td valign=\"middle\" class=\"tb" +
                "lcell\">Software</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Version</td>\r\n        <" +
                "td valign=\"middle\" class=\"tblcell\">Publisher</td>\r\n        <td valign=\"middle\" class=\"t" +
                "blcell\">Install Date</td>\r\n        <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n    " +
                "    \r\n        <td align=\"right\" valign=\"middle\" class=\"tblcell\">\r\n            &nbsp;\r\n     " +
                "       <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        // Each export link passes the asset ID as "@assetid" together with a det name and a format
        // (xls, csv or xml). The ID is HTML-encoded here because it is written into an href
        // attribute.
        __w.Write("export.aspx?export=xls&amp;det=web50softwarescreen&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("\">\r\n                <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n      " +
                "      </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=csv&amp;det=web50softwarescreen&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("\">\r\n                <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            " +
                "</a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=xml&amp;det=web50softwarescreen&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("\">\r\n                <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n            <" +
                "/a>\r\n            &nbsp;&nbsp;\r\n        </td>\r\n    </tr>\r\n      ");
 // DsSoftware must be non-null at this point, or the foreach throws. count starts at 1 and is
 // increased at the end of each row, and only even counts add class "ne". With three rows, only
 // the second row gets it. An empty table writes just the header row.
 int count = 1; foreach (System.Data.DataRow DsSw in DsSoftware.Rows) { 
        __w.Write("\r\n      <tr ");
 if ((count % 2) == 0) { 
        __w.Write("class=\"ne\"");
 } 
        __w.Write(">\r\n          <td class=\"lef\" style=\"white-space: nowrap\"><span class=\"stippel\">" +
                "<a href=\"http://www.google.com/search?q=");
        // The software name is URL-encoded into a web search query, and the link opens in a new
        // window because of target="_blank".
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["software"].ToString()));
        __w.Write("\" target=\"_blank\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/google10.png\" title=\"Google software\" border=\"0\" width=\"14px\"/></a></span>" +
                "</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
        
   // The approved column is compared as text. "0" shows the Unrated icon, "1" shows Approved, and
   // anything else shows Not approved. That includes "2" and a DBNull value, whose ToString() is
   // an empty string.
   string apped = DsSw["approved"].ToString();
  if (apped == "0") { 
        __w.Write("\r\n          <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n          ");
  } else if(apped=="1") {
        __w.Write("\r\n          <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n          ");
  }else { 
        __w.Write("\r\n          <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>\r\n          ");
  } 
        __w.Write("\r\n        </td>\r\n        <td width=\"16\" align=\"center\" valign=\"middle\" class=\"" +
                "stippel\">");
          // The DBNull check comes before the cast, so an empty msi column falls through to the
          // custom-installer icon. A non-null value that is not a bool would throw here, because
          // this check is not inside a try.
          if (DsSw["msi"] != DBNull.Value && (bool)(DsSw["msi"])) { 
        __w.Write("\r\n            <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/msi.png\" title=\"Windows (MSI) installer\" hspace=\"1\" />\r\n          ");
  } else { 
        __w.Write("\r\n            <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/software.png\" title=\"Custom (non-MSI) installer\" hspace=\"1\" />              " +
                "                                             \r\n          ");
  }
        __w.Write("\r\n        </td>       \r\n        <td class=\"stippel\" style=\"white-space: nowrap\"><a " +
                "href=\"");
        __w.Write(LS.General.PathPrefix());
        // The software name is URL-encoded twice in this link: once as the @soft report parameter
        // and once in the title text.
        __w.Write("Report/report.aspx?det=Web50FindsoftwareFull&amp;@soft=");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["software"].ToString()));
        __w.Write("&amp;title=Software report for ");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["software"].ToString()));
        __w.Write("\" class=\"clicklink\">");
        // DataRow lookups by column name fall back to a case-insensitive match, so "Software" here
        // reads the same column as "software" above, as long as the names differ only in case.
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsSw["Software"]));
        __w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Report/report.aspx?det=Web50FindsoftwareFullVersion&amp;@soft=");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["software"].ToString()));
        __w.Write("&amp;@v=");
        // The version report link carries both @soft and @v. Its title joins name and version with
        // a space, for example "Software report for App 1.2".
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["version"].ToString()));
        __w.Write("&amp;title=Software report for ");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["software"].ToString()));
        __w.Write(" ");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["Version"].ToString()));
        __w.Write("\" class=\"clicklink\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsSw["Version"]));
        __w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=");
        // The publisher is URL-encoded for both the @publisher parameter and the title, and
        // HTML-encoded for the visible link text.
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["Publisher"].ToString()));
        __w.Write("&amp;title=Software by publisher ");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsSw["Publisher"].ToString()));
        __w.Write("\" class=\"clicklink\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsSw["Publisher"]));
        __w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
         
           // The cast and formatting finish before Write is called. So when "install date" is
           // DBNull or not a DateTime, the InvalidCastException is swallowed and the cell stays
           // empty. A valid date is formatted with the current user's DateFormat.
           try
           { 
        __w.Write(((DateTime)DsSw["install date"]).ToString(LS.User.Current().DateFormat));
         
           }
           catch { }
        __w.Write("</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
 
          // The user icon is written only when CurrentUser is non-null and true. A missing column
          // or a non-bool value throws inside this try, and the empty catch leaves the cell blank.
          try {
            if (DsSw["CurrentUser"] != DBNull.Value && (bool)DsSw["CurrentUser"]) { 
        __w.Write("\r\n          <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/user.png\" title=\"User specific software\" hspace=\"1\" />          \r\n          " +
                "");
  } }catch {
                }
        __w.Write("\r\n        </td>\r\n        <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r" +
                "\n      ");
  // The increment sits at the end of the loop body, so the next row's parity test sees the next
  // number.
  count++;} 
        __w.Write("</table></td>\r\n  </table><br />\r\n\r\n");
 }else if(System.Web.HttpUtility.UrlDecode(Request["maindet"])=="features"){ 
        // The id "tblfeat" gives these links the colour rules from the assethead style block.
        __w.Write("\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"tblfea" +
                "t\">\r\n    <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-b" +
                "ottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong" +
                "><span class=\"stippel\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/features.png\" hspace=\"1\" align=\"absbottom\" /></span>Installed features</s" +
                "trong></td>\r\n  </tr>\r\n        <td valign=\"top\">\r\n        <table width=\"100%\" borde" +
                "r=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n        <tr>\r\n            <td valign=\"middle" +
                "\" class=\"tblcell\" ></td>\r\n            <td valign=\"middle\" class=\"tblcell\">Feature " +
                "name</td>\r\n            <td valign=\"middle\" class=\"tblcell\">Feature caption</td>\r\n     " +
                "       <td align=\"right\" valign=\"middle\" class=\"tblcell\">\r\n                &nbsp;\r\n   " +
                "             <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        // The feature exports use det "web50hwfeatures" with the same @assetid parameter, and they
        // add a fixed title for each format.
        __w.Write("export.aspx?export=xls&amp;det=web50hwfeatures&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesXLS\">\r\n                    <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n      " +
                "              </a>\r\n                &nbsp;\r\n                <a class=\"clicklink expo" +
                "rtlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=csv&amp;det=web50hwfeatures&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesCSV\">\r\n                    <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            " +
                "    </a>\r\n                &nbsp;\r\n                <a class=\"clicklink exportlink\" hre" +
                "f=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=xml&amp;det=web50hwfeatures&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesXML\">\r\n                    <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n           " +
                "     </a>\r\n                &nbsp;&nbsp;\r\n            </td>\r\n        </tr>\r\n                " +
                "");
 // DsFeatures must be non-null here. When it has no rows, a single "No information found" row
 // replaces the data rows.
 if(DsFeatures.Rows.Count>0){
   foreach (System.Data.DataRow DsF in DsFeatures.Rows) { 
        __w.Write("\r\n             <tr>\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"" +
                "><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/feature.png\" alt=\"feature\" width=\"16px\" height=\"16px\"/></td>\r\n            " +
                "     <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Report/report.aspx?det=web50FeaturesRep&amp;@feat=");
        // In the first link, @feat is the feature name, while both the title and the visible text
        // use the caption.
        __w.Write(System.Web.HttpUtility.UrlEncode(DsF["featurename"].ToString()));
        __w.Write("&amp;title=Feature report for ");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsF["featureCaption"].ToString()));
        __w.Write("\" class=\"clicklink\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsF["featureCaption"]));
        __w.Write("</a></td>\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"><a hr" +
                "ef=\"");
        __w.Write(LS.General.PathPrefix());
        // The second link swaps the two values: @feat is the caption, the title uses the name, and
        // the visible text shows featureName. So the web50FeaturesRepCapt report is queried by
        // caption.
        __w.Write("Report/report.aspx?det=web50FeaturesRepCapt&amp;@feat=");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsF["featureCaption"].ToString()));
        __w.Write("&amp;title=Feature report for ");
        __w.Write(System.Web.HttpUtility.UrlEncode(DsF["featurename"].ToString()));
        __w.Write("\" class=\"clicklink\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsF["featureName"]));
        __w.Write("</a></td>\r\n                 <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n             " +
                "</tr>\r\n         \r\n            ");
} 
        // This closing markup is written only in the branch that had rows. The empty branch writes
        // just its message row.
        __w.Write("\r\n            </table></td>\r\n        ");
}else{ 
        // This message row is written when DsFeatures.Rows.Count is 0.
        __w.Write("<tr><td><br /> &nbsp;<b>No information found</b><br /></td></tr>\r\n        ");
} 
        __w.Write("\r\n    </table>  \r\n\r\n    ");
 }else if(System.Web.HttpUtility.UrlDecode(Request["maindet"])=="licenses"){
        // The license-keys section has one header, one data table and an explanatory note below
        // it.
        __w.Write("\r\n       \r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r" +
                "\n  <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bot" +
                "tom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><" +
                "span class=\"stippel\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/key.png\" hspace=\"1\" align=\"absbottom\" /></span> Recovered license keys</str" +
                "ong></td>\r\n  </tr>\r\n  <tr>\r\n    <td valign=\"top\">\r\n    <table width=\"100%\" border=\"" +
                "0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n      <tr>\r\n        <td valign=\"middle\" class" +
                "=\"tblcell\">&nbsp;</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Product</td>\r\n      " +
                "  <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Product ID</td>\r\n    " +
                "    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Product Key</td>" +
                "\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Change" +
                "d</td>\r\n        <td align=\"right\" valign=\"middle\" class=\"tblcell\">\r\n            &nbsp" +
                ";\r\n            <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        // This export passes the asset ID under "@comp" rather than "@assetid", and uses the det
        // "web50hwSerials".
        __w.Write("export.aspx?export=xls&amp;det=web50hwSerials&amp;@comp=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesXLS\">\r\n                <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n      " +
                "      </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=csv&amp;det=web50hwSerials&amp;@comp=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesCSV\">\r\n                <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            " +
                "</a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=xml&amp;det=web50hwSerials&amp;@comp=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesXML\" >\r\n                <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n            <" +
                "/a>\r\n            &nbsp;&nbsp;\r\n        </td>\r\n      </tr>\r\n      ");
 // This count is a separate variable from the one in the software branch, and it stripes DsSerials
 // rows the same way: even counts get class "ne". DsSerials must be non-null here.
 int count = 1; foreach (System.Data.DataRow DsK in DsSerials.Rows) { 
        __w.Write("\r\n      <tr ");
 if ((count % 2) == 0) { 
        __w.Write("class=\"ne\"");
 } 
        __w.Write(">\r\n        <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\"><img " +
                "src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/key.png\" align=\"absbottom\" /></td>\r\n        <td class=\"stippel\" style=\"white-" +
                "space: nowrap\">");
        // Each cell is HTML-encoded and followed by &nbsp;, so an empty Product, ProductID or
        // Productkey value still gives the cell some content.
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsK["Product"]));
        __w.Write("&nbsp;</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsK["ProductID"]));
        __w.Write("&nbsp;</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsK["Productkey"]));
        __w.Write("&nbsp;</td>\r\n        <td align=\"right\" class=\"lef\">");
        
           // When lastchanged is DBNull or not a DateTime, the cast throws before anything is
           // written, and the swallowed exception leaves the date cell empty.
           try { 
        __w.Write(((DateTime)DsK["lastchanged"]).ToString(LS.User.Current().DateFormat));
        __w.Write("\r\n          ");
        
            } catch { }
        
        __w.Write("</td>\r\n        <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n      </tr>\r\n      ");
  count++;} 
        // The note about limited key scanning is written for every user who opens this section,
        // whether or not any keys were listed.
        __w.Write("\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n<span style=\"font-style: italic;display:inli" +
                "ne-block; margin-top:10px;color:rgb(0, 90, 255)\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/evinformation.png\" style=\"margin: 0 3px;  vertical-align: bottom;\"/>Only a limit" +
                "ed number of keys are scanned by default. You can manually enable scanning of addi" +
                "tional keys </span>\r\n");
 // Only users with Scan_Server_Products get the "here" link to the ProductKeys page. Everyone else
 // sees the note with no link.
 if(LS.User.Current().IsInRole(LS.Enums.Permission.Scan_Server_Products)) { 
        __w.Write("\r\n      <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Software/ProductKeys\" style=\"color:orange; text-decoration: underline;font-style: it" +
                "alic;\">here</a>\r\n");
}
        __w.Write("\r\n<br/>\r\n<br/>\r\n");
 }else if(System.Web.HttpUtility.UrlDecode(Request["maindet"])=="antivirus"){
        // The antivirus section combines two sources, DsAntivirus and DsAntivirusSoftware, in one
        // table. Both must be non-null here.
        __w.Write("\r\n       <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n  " +
                "            <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"bord" +
                "er-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><stro" +
                "ng><span class=\"stippel\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/bug16.png\" hspace=\"1\" align=\"absbottom\" /></span> Antivirus</strong></td>\r\n  </" +
                "tr>\r\n  ");
 // The "No antivirus software found." row appears only when both tables are empty. If either has
 // rows, the full table is written, including the export links.
 if (DsAntivirus.Rows.Count == 0 && DsAntivirusSoftware.Rows.Count == 0){
        
        __w.Write("\r\n    <tr><td style=\"padding-left: 15px;\">No antivirus software found.</td></tr>" +
                "\r\n    ");

       }else{
        
        __w.Write("\r\n\r\n         <tr>\r\n            <td valign=\"top\"><table width=\"100%\" border=\"0\" cel" +
                "lpadding=\"1\" cellspacing=\"0\" >\r\n              <tr>\r\n                <td valign=\"mi" +
                "ddle\" class=\"tblcell\">&nbsp;</td>\r\n                <td valign=\"middle\" class=\"tblcell" +
                "\" style=\"white-space: nowrap\">Name</td>\r\n                <td valign=\"middle\" class=\"tb" +
                "lcell\" style=\"white-space: nowrap\">Last Changed</td>\r\n                <td align=\"right" +
                "\" valign=\"middle\" class=\"tblcell\">\r\n                    &nbsp;\r\n                 " +
                "   <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        // The antivirus exports use det "web50hwantivirus" with @assetid. Their titles reuse the
        // Features export titles as written.
        __w.Write("export.aspx?export=xls&amp;det=web50hwantivirus&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesXLS\">\r\n                        <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n       " +
                "             </a>\r\n                    &nbsp;\r\n                    <a class=\"cl" +
                "icklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=csv&amp;det=web50hwantivirus&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesCSV\">\r\n                        <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            " +
                "        </a>\r\n                    &nbsp;\r\n                    <a class=\"clicklink exp" +
                "ortlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=xml&amp;det=web50hwantivirus&amp;@assetid=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
        __w.Write("&amp;title=ExportFeaturesXML\">\r\n                        <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n           " +
                "         </a>\r\n                    &nbsp;&nbsp;\r\n                </td>\r\n              </" +
                "tr>\r\n              ");
 int count = 1; foreach (System.Data.DataRow DsVir in DsAntivirus.Rows) { 
        __w.Write("\r\n                <tr ");
 if ((count % 2) == 0) { 
        __w.Write("class=\"ne\"");
 } 
        __w.Write(">\r\n                    <td width=\"16\" align=\"center\" valign=\"middle\" class=\"s" +
                "tippel\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/bug16.png\" align=\"absbottom\" /></td>\r\n                    <td class=\"stippel" +
                "\" style=\"white-space: nowrap\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsVir["DisplayName"]));
        __w.Write("&nbsp;</td>\r\n                    <td align=\"right\" class=\"lef\">");
        
               try { 
        // A DBNull or non-DateTime LastChanged is swallowed by the empty catch, and the date cell
        // is left empty.
        __w.Write(((DateTime)DsVir["LastChanged"]).ToString(LS.User.Current().DateFormat));
        __w.Write("\r\n                        ");
        
               }catch {}
        
        __w.Write("</td>\r\n                    <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                " +
                "</tr>\r\n              ");
  count++;} 
 // These rows use the generic software icon and read SoftwareName and Lastchanged. Apart from that
 // they match the DsAntivirus rows above.
 foreach (System.Data.DataRow DsS in DsAntivirusSoftware.Rows) { 
        __w.Write("\r\n                <tr ");
 if ((count % 2) == 0) { 
        __w.Write("class=\"ne\"");
 } 
        __w.Write(">\r\n                    <td width=\"16\" align=\"center\" valign=\"middle\" class=\"s" +
                "tippel\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/software.png\" align=\"absbottom\" /></td>\r\n                    <td class=\"stippel" +
                "\" style=\"white-space: nowrap\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(DsS["SoftwareName"]));
        __w.Write("&nbsp;</td>\r\n                    <td align=\"right\" class=\"lef\">");
        
               try { 
        __w.Write(((DateTime)DsS["Lastchanged"]).ToString(LS.User.Current().DateFormat));
        __w.Write("\r\n                        ");
        
               }catch {}
        
        __w.Write("</td>\r\n                    <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                " +
                "</tr>\r\n              ");
  count++;} 
        __w.Write(" \r\n              \r\n            </table></td>\r\n          </tr>\r\n     ");
}
        __w.Write("\r\n</table>\r\n       \r\n");
 }else if(System.Web.HttpUtility.UrlDecode(Request["maindet"])=="sqlserverinfo"){ 
        // The SQL Server section writes one details block per distinct instance. Several fields
        // are replaced by a link to an external information page when
        // License.HasAccessToFeatures() returns false.
        __w.Write("\r\n<div style=\"height:4px\"></div>\r\n    <table width=\"100%\" border=\"0\" cellpadd" +
                "ing=\"0\" cellspacing=\"0\" id=\"sqlServerTable\">\r\n        <tr>\r\n            <td valign=" +
                "\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid" +
                " #CCCCCC;white-space: nowrap;\">\r\n                <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/sqlserver16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                "\" />\r\n                <strong> SQL Server Information</strong>\r\n            </td>\r\n     " +
                "   </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");

                // extraStyle stays empty unless feature access is missing. In that case it gets a
                // top border, which separates the inner table from the output of the executed
                // error page.
                string extraStyle = "";

                if (!License.HasAccessToFeatures())
                {
                    extraStyle = "border-top:1px solid #CCCCCC;";
                    // Server.Execute runs FeatureError.aspx within the current request and writes
                    // its output to the current response. The feature number is sent as the
                    // integer value of CLUSTER_INSTANCE_SCANNING, and assetpage=1 is sent with it.
                    Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.Feature.CLUSTER_INSTANCE_SCANNING);                    
                }
            
        __w.Write("\r\n\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0" +
                "\" style=\"");
        // The style string is HTML-encoded before it goes into the attribute. For the two values
        // possible here, encoding leaves the text unchanged.
        __w.Write(System.Web.HttpUtility.HtmlEncode(extraStyle));
        __w.Write("\">\r\n                    ");
 // SqlServers must be non-null. When it is empty, the message is written and the loop below runs
 // zero times, so only the table's closing tag follows.
 if (SqlServers.Count == 0){
        __w.Write("\r\n                        <br />&nbsp; No SQL server information found\r\n         " +
                "           ");

                      }
                      // This list holds the string form of each SqlServerId already written, so
                      // repeated entries produce one block each. Ids [5, 5, 7] give two blocks,
                      // for 5 and 7, and each block shows the first entry seen for its id.
                      List<string> instanceIds = new List<string>();
                      // The bound i <= Count - 1 works the same as i < Count. With a Count of 0
                      // the loop body never runs.
                      for (int i = 0; i <= SqlServers.Count - 1; i++)
                      {
                          LS.Models.SQL_Server.SqlServer sqlServer = SqlServers[i];
                          if (!instanceIds.Contains(sqlServer.SqlServerId.ToString()))
                          {
                              instanceIds.Add(sqlServer.SqlServerId.ToString());
        
        // For each new instance this writes a header row labelled "SQL Instance" and opens a
        // nested two-column table of labelled values.
        __w.Write("\r\n                            <tr class=\"sml\" >\r\n                                " +
                "<td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                                " +
                "<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">SQL Instance</td>\r\n\r\n" +
                "                                <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp" +
                ";</td>\r\n                            </tr>\r\n                            <tr>\r\n              " +
                "                  <td width=\"20\" align=\"center\" valign=\"top\" ><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/server_database.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                 " +
                "               <td class=\"lef sqlServerTableTr\" style=\"white-space: nowrap\">\r\n         " +
                "                           <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n        " +
                "                                <tr>\r\n                                            <td " +
                " align=\"right\"><strong>Edition:&nbsp;</strong></td>\r\n                                   " +
                "         <td class=\"stippel\">");
        // Edition is written as DisplayVersion, a space, then SkuName. The License row below shows
        // SkuName again on its own.
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.DisplayVersion));
        __w.Write(" ");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.SkuName));
        __w.Write("</td>\r\n                                        </tr>\r\n                                 " +
                "       <tr>\r\n                                            <td  align=\"right\"><strong>" +
                "License:&nbsp;</strong></td>\r\n                                            <td class=\"st" +
                "ippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.SkuName));
        __w.Write("</td>\r\n                                        </tr>\r\n                             " +
                "           <tr>\r\n                                            <td  align=\"right\"><stron" +
                "g>Service name:&nbsp;</strong></td>\r\n                                            <td cla" +
                "ss=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.ServiceName));
        __w.Write("</td>\r\n                                        </tr>\r\n                               " +
                "         ");
 // The cluster network name row appears only when InstanceName is non-empty. Its value is shown
 // only when feature access is granted; otherwise the row shows the "Information not scanned"
 // link.
 if (!string.IsNullOrEmpty(sqlServer.InstanceName)) { 
        __w.Write("\r\n                                            <tr>\r\n                                  " +
                "              <td  align=\"right\"><strong> Cluster network name:&nbsp;</strong></td>\r\n   " +
                "                                             ");

                                // HasAccessToFeatures is called again at each gated field rather
                                // than being read once, so every gated row depends on its result
                                // at that moment.
                                if (License.HasAccessToFeatures())
                                {
        
        __w.Write("\r\n                                                    <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.InstanceName));
        __w.Write("</td>\r\n                                                ");

                                }
                                else
                                {
        
        __w.Write("\r\n                                                    <td><a href=\"https://www.lansw" +
                "eeper.com/sql-server-cluster-scanning/?data=");
        // FeatureGatingQuerystring is HTML-encoded into the data parameter of the external link.
        // The same value is used in every gated cell on the page.
        __w.Write(System.Web.HttpUtility.HtmlEncode(FeatureGatingQuerystring));
        __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r" +
                "\n                                                ");
  
                                }
        
        __w.Write("\r\n                                            </tr>\r\n                                  " +
                "      ");
 
                                  }
        
 // The Instance ID row follows the same pattern as the cluster network name: it is skipped when
 // empty, and its value is gated by feature access.
 if (!string.IsNullOrEmpty(sqlServer.InstanceId)) { 
        __w.Write("\r\n                                            <tr>\r\n                                  " +
                "              <td  align=\"right\"><strong>Instance ID:&nbsp;</strong></td>\r\n               " +
                "                             ");

                                if (License.HasAccessToFeatures())
                                {
        
        __w.Write("\r\n                                                    <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.InstanceId));
        __w.Write("</td>\r\n                                                ");

                                }
                                else
                                {
        
        __w.Write("\r\n                                                    <td><a href=\"https://www.lansw" +
                "eeper.com/sql-server-cluster-scanning/?data=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(FeatureGatingQuerystring));
        __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r" +
                "\n                                                ");
  
                                }
        
        __w.Write("\r\n                                            </tr>\r\n                                  " +
                "      ");
 
                                  }
        
        __w.Write("\r\n                                        <tr>\r\n                                     " +
                "       <td  align=\"right\"><strong>Version:&nbsp;</strong></td>\r\n                          " +
                "                  <td class=\"stippel\">");
        // The Version and Service Pack rows are always written, even when the value is empty. The
        // optional fields around them skip their rows when empty.
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.Version));
        __w.Write("</td>\r\n                                        </tr>\r\n                                 " +
                "       ");

                                     // The File version row is written only when FileVersion is
                                     // neither null nor empty.
                                     if (!string.IsNullOrEmpty(sqlServer.FileVersion))
                                     {
        
        __w.Write("\r\n                                            <tr>\r\n                                  " +
                "              <td  align=\"right\"><strong>File version:&nbsp;</strong></td>\r\n               " +
                "                             <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.FileVersion));
        __w.Write("</td>\r\n                                            </tr>\r\n                             " +
                "           ");
 
                                     }
        
        __w.Write("\r\n                                        <tr>\r\n                                     " +
                "       <td  align=\"right\"><strong>Service Pack:&nbsp;</strong></td>\r\n                    " +
                "                        <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.SpLevel));
        __w.Write("</td>\r\n                                        </tr> \r\n                                 " +
                "       ");

                                     // For a null int?, ToString() gives an empty string, so the
                                     // Wow64 row is skipped when IsWow64 has no value. Any value
                                     // that is present writes the row.
                                     int? isW64bit = sqlServer.IsWow64;
                                     if (!string.IsNullOrEmpty(isW64bit.ToString()))
                                     {
        
        __w.Write("\r\n                                            <tr>\r\n                                  " +
                "              <td  align=\"right\"><strong>Wow64:&nbsp;</strong></td>\r\n                     " +
                "                       <td class=\"stippel\">");
        
                                      // Only a stored value of 1 prints "True". A value of 0, or
                                      // any other number such as 2, prints "False".
                                      if (sqlServer.IsWow64 == 1 && isW64bit != null)
                                      {
        
        __w.Write("True");

                                      }
                                      else
                                      {
        
        __w.Write("False");
 
                                      }
        
        __w.Write("</td>\r\n                                            </tr>\r\n                            " +
                "            ");
 
                                     }

                                     // The Language, Install path and Data path rows follow the
                                     // same rule: each one is written only when its string is
                                     // neither null nor empty.
                                     if (!string.IsNullOrEmpty(sqlServer.LanguageName))
                                     {
        
        __w.Write("\r\n                                            <tr>\r\n                                  " +
                "              <td  align=\"right\"><strong>Language:&nbsp;</strong></td>\r\n               " +
                "                             <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.LanguageName));
        __w.Write("</td>\r\n                                            </tr>\r\n                             " +
                "           ");
 
                                     }
        
 if (!string.IsNullOrEmpty(sqlServer.InstallPath)) { 
        __w.Write("\r\n                                            <tr>\r\n                                  " +
                "              <td  align=\"right\"><strong>Install path:&nbsp;</strong></td>\r\n               " +
                "                             <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.InstallPath));
        __w.Write("</td>\r\n                                            </tr>\r\n                             " +
                "           ");
 
                                     }
        
 if (!string.IsNullOrEmpty(sqlServer.DataPath)) { 
        __w.Write("\r\n                                            <tr>    \r\n                                  " +
                "              <td align=\"right\"><strong>Data path:&nbsp;</strong></td>\r\n                  " +
                "                          <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.DataPath));
        __w.Write("</td>\r\n                                            </tr>\r\n                             " +
                "           ");
 
                                     }
        
        __w.Write("\r\n                                        <tr>\r\n                                     " +
                "       <td  align=\"right\"><strong>Authentication:&nbsp;</strong></td>\r\n                  " +
                "                      ");
 if (License.HasAccessToFeatures()){ 
        
        __w.Write("\r\n                                                <td class=\"stippel\">");
        // Any Authentication value other than the integer value of WINDOWS is shown with MIXED's
        // description. The text comes from enum descriptions and is written without HTML encoding.
        __w.Write(sqlServer.Authentication == (int)LS.Enums.SqlServerAuthentication.WINDOWS ? LS.Extensions.EnumExtension.GetDescription(LS.Enums.SqlServerAuthentication.WINDOWS) : LS.Extensions.EnumExtension.GetDescription(LS.Enums.SqlServerAuthentication.MIXED));
        __w.Write("</td>\r\n                                            ");
                                             
            }
            else
            {
        
        __w.Write("\r\n                                                <td><a href=\"https://www.lansweepe" +
                "r.com/sql-server-cluster-scanning/?data=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(FeatureGatingQuerystring));
        __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n " +
                "                                           ");
                                         
            }
        
        __w.Write("\r\n                                        </tr>\r\n                                     " +
                "   <tr>\r\n                                            <td align=\"right\"><strong>Clus" +
                "tered:&nbsp;</strong></td>\r\n                                            ");
                 if (License.HasAccessToFeatures()){ 
        
        __w.Write("\r\n                                                <td class=\"stippel\">");
        // IsClustered is HTML-encoded as an object, so a bool prints as "True" or "False".
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.IsClustered));
        __w.Write("</td>\r\n                                            ");
                                      
            }
            else
            {
        
        __w.Write("\r\n                                                <td><a href=\"https://www.lansweepe" +
                "r.com/sql-server-cluster-scanning/?data=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(FeatureGatingQuerystring));
        __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n " +
                "                                           ");
             
            }            
        
        __w.Write("\r\n                                        </tr>\r\n                                     " +
                "   ");
 // The Cluster name row needs both a non-null Cluster and a true IsClustered. Because && evaluates
 // left to right, Cluster is checked before IsClustered is read.
 if (sqlServer.Cluster != null && sqlServer.IsClustered) { 
        
        __w.Write("\r\n                                            <tr>\r\n                                  " +
                "              <td align=\"right\"><strong>Cluster name:&nbsp;</strong></td>\r\n               " +
                "                             ");
            if (License.HasAccessToFeatures()){ 
        
        __w.Write("\r\n                                                    <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.Cluster.Name));
        __w.Write("</td>\r\n                                                ");
                                               
                }
                else
                {
        
        __w.Write("\r\n                                                    <td><a href=\"https://www.lansw" +
                "eeper.com/sql-server-cluster-scanning/?data=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(FeatureGatingQuerystring));
        __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r" +
                "\n                                                ");
                                             
                }
        
        __w.Write("\r\n                                            </tr>\r\n                                  " +
                "      ");
 } 
        __w.Write("\r\n                                    </table>\r\n                                </td>\r" +
                "\n                            </tr>\r\n                        \r\n                          " +
                "  ");
     // Services must be non-null, because Any() on null throws. When the list is empty, no
     // services subtable or header is written.
     if (sqlServer.Services.Any()) { 
        
        __w.Write("\r\n                                <tr>\r\n                                    <td al" +
                "ign=\"center\" >&nbsp;</td>\r\n                                    <td class=\"lef sql" +
                "ServerTableTr\" style=\"white-space: nowrap\">\r\n                                        <" +
                "table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"sqlServerTable\">  \r\n              " +
                "                              <tr>\r\n                                                <td" +
                " valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                                      " +
                "          <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Service Nam" +
                "e</td>\r\n                                                <td valign=\"middle\" class=\"tblcell" +
                "\" style=\"white-space: nowrap\">Start Mode</td>\r\n                                            " +
                "    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">State</td>\r\n    " +
                "                                        </tr>\r\n\r\n                                       " +
                "     ");
 foreach (LS.Models.SQL_Server.SqlServerService service in sqlServer.Services) { 
        
        __w.Write("\r\n                                                <tr>\r\n                              " +
                "                      <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/services.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                     " +
                "                   <td class=\"stippel\">");
        // A null Name, or a missing StartupType or State value, is written as an empty string
        // rather than causing an error.
        __w.Write(System.Web.HttpUtility.HtmlEncode(service.Name != null ? service.Name : ""));
        __w.Write("</td>\r\n                                                    <td class=\"stippel\" alig" +
                "n=\"right\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(service.StartupType.HasValue ? service.StartupType.ToString() : ""));
        __w.Write("</td>\r\n                                                    <td class=\"stippel\" alig" +
                "n=\"right\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(service.State.HasValue ? service.State.ToString() : ""));
        __w.Write("</td>\r\n                                                </tr>\r\n                       " +
                "                     ");
 } 
        __w.Write("\r\n                                        </table>\r\n                                 " +
                "   </td>\r\n                                </tr>\r\n                            ");
 } 
        
     // Databases must be non-null. The subtable and its header are written when the list has any
     // entries, even if the name check below skips every one of them.
     if (sqlServer.Databases.Any()) { 
        
        __w.Write("\r\n                                <tr>\r\n                                    <td align=\"center\" >&nbsp;</td>\r\n                                    <td class=\"lef sqlServerTableTr\" style=\"white-space: nowrap\">\r\n                                        <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"sqlServerTable\">  \r\n                                            <tr>\r\n                                                <td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Database</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Data size (Kb)</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Log size (Kb)</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Log used (Kb)</td>\r\n                                            </tr>\r\n\r\n                                            ");

                                            foreach (LS.Models.SQL_Server.SqlServerDatabase database in sqlServer.Databases)
                                            {
                                                // Database entries for which
                                                // LS.Strings.IsDBNullOrEmpty(database.Name) returns
                                                // true are left out of the table.
                                                if (!LS.Strings.IsDBNullOrEmpty(database.Name))
                                                {
        
        __w.Write("\r\n                                                    <tr>\r\n                          " +
                "                              <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/database_SQL.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                 " +
                "                                   <td class=\"stippel\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(database.Name));
        __w.Write("</td>\r\n                                                    <td class=\"stippel\" align=" +
                "\"right\">");
                  
                                                                    try
                                                                    {
        
        // The "##,#" format rounds to a whole number and uses the current culture's group
        // separator, so 1234567.6 prints as "1,234,568" under en-US. A zero, including a null
        // converted to 0, prints as an empty cell. A conversion failure is swallowed and writes
        // nothing.
        __w.Write(System.Web.HttpUtility.HtmlEncode(Convert.ToDouble(database.DataFilesSizeKb).ToString("##,#")));
                                                                    }
                                                                    catch { }
        
        __w.Write("</td>\r\n                                                    <td class=\"stippel\" align" +
                "=\"right\">");
                                                                                
                                                                            try
                                                                            {
        
        // The log size is converted and formatted the same way as the data size, and a failure
        // leaves its cell empty.
        __w.Write(System.Web.HttpUtility.HtmlEncode(Convert.ToDouble(database.LogFilesSizeKb).ToString("##,#")));
                                                                            }
                                                                            catch { }
        
        __w.Write("</td>\r\n                                                    <td class=\"stippel\" align" +
                "=\"right\">");
                                                                                
                                                                             try
                                                                            {
        
        // Log used space follows the same rules, so three independent try blocks let one bad value
        // blank only its own cell.
        __w.Write(System.Web.HttpUtility.HtmlEncode(Convert.ToDouble(database.LogFilesUsedSizeKb).ToString("##,#")));
                                                                            }
                                                                            catch { }
        
        __w.Write("</td>\r\n                                                    </tr>\r\n                  " +
                "                              ");

                                                }
                                            }
        
        __w.Write("\r\n                                        </table>\r\n                                 " +
                "   </td>\r\n                                </tr>\r\n                            ");
   }
        
 // The node subtable needs a non-null Cluster with at least one ClusterNode. Unlike the Cluster
 // name row, it does not check IsClustered.
 if (sqlServer.Cluster != null && sqlServer.Cluster.ClusterNodes.Any()) { 
        
        __w.Write("\r\n                                <tr>\r\n                                    <td al" +
                "ign=\"center\" >&nbsp;</td>\r\n                                    <td class=\"lef sql" +
                "ServerTableTr\" style=\"white-space: nowrap; border-bottom: 1px dotted #E1E1E1;\">\r\n        " +
                "                                <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" " +
                "class=\"sqlServerTable\">  \r\n                                            <tr>\r\n       " +
                "                                         <td valign=\"middle\" class=\"tblcellleft\">&nbsp;" +
                "</td>\r\n                                                <td valign=\"middle\" class=\"tblcel" +
                "l\" style=\"white-space: nowrap\">Cluster node</td>\r\n                                    " +
                "        </tr>\r\n                                            ");
 // With feature access, one row is written per cluster node. Without it, a single placeholder row
 // with the external link replaces the whole list.
 if (License.HasAccessToFeatures()){ 
        
  foreach (LS.Models.SQL_Server.SqlServerClusterNode clusterNode in sqlServer.Cluster.ClusterNodes) { 
        
        __w.Write("\r\n                                                    <tr>\r\n                        " +
                "                                <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/cluster16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                   " +
                "                             ");
                // Only a node whose LinkedAssetId has a value greater than 0 becomes a link to
                // asset.aspx. A null or non-positive id shows the plain node name instead.
                if (clusterNode.LinkedAssetId != null && clusterNode.LinkedAssetId > 0)
                                                            { 
        
        __w.Write("\r\n                                                               <td class=\"stippel\">" +
                "\r\n                                                                   <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("asset.aspx?AssetId=");
        // The id is written twice: in the href, and in the rel attribute of the "popup" link
        // styled in the assethead block.
        __w.Write(System.Web.HttpUtility.HtmlEncode(clusterNode.LinkedAssetId));
        __w.Write("\" class=\"popup\" rel=\"");
        __w.Write(System.Web.HttpUtility.HtmlEncode(clusterNode.LinkedAssetId));
        __w.Write("\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(clusterNode.Name));
        __w.Write("</a>\r\n                                                               </td>\r\n        " +
                "                                                   ");
 } else { 
        __w.Write("\r\n                                                               <td class=\"stippel\">" +
                "");
        __w.Write(System.Web.HttpUtility.HtmlEncode(clusterNode.Name));
        __w.Write("</td>\r\n                                                           ");
   }
        __w.Write("\r\n                                                    </tr>\r\n                   " +
                "                 ");
 } 
 } else { 
        // This placeholder row is written once, however many nodes the cluster has. It carries
        // FeatureGatingQuerystring in its external link.
        __w.Write("\r\n                                                <tr>\r\n                           " +
                "                         <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/cluster16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                   " +
                "                     <td>\r\n                                                        <a h" +
                "ref=\"https://www.ralvorix.com/sql-server-cluster-scanning/?data=");
        __w.Write(System.Web.HttpUtility.HtmlEncode(FeatureGatingQuerystring));
        __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n     " +
                "                                               </td>\r\n                                 " +
                "               </tr>\r\n                                            ");
  } 
        __w.Write("\r\n                                        </table>\r\n                                 " +
                "   </td>\r\n                                </tr>\r\n                            ");
  } 
  }} 
        __w.Write("\r\n                </table>\r\n                ");
 } 
        // These closing tags come after the whole if/else-if chain, so they are written for every
        // maindet value, including one that matches no section.
        __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
 }
        
/// <summary>
/// Applies the page settings and registers the content. The master page file is set to
/// ~/asset.master, and responses are encoded as UTF-8. View state and event validation are turned
/// off, and culture initialization runs before the templates are added. The two templates are keyed
/// by the content placeholder IDs "assethead" and "assetdetail", and those IDs must match the
/// placeholders in the master page.
/// </summary>
private void __BuildControlTree(global::ASP.softcomp_aspx __ctrl) {
  // This must be set before the master page is loaded. The cast in __RenderContent2 expects the
  // resulting master to be of type assetmaster.
  __ctrl.MasterPageFile = "~/asset.master";
  __ctrl.ResponseEncoding = "utf-8";
  // With view state off, no view state is saved for this page's controls. The content here has no
  // postback state to keep, since __RenderContent2 writes static HTML.
  __ctrl.EnableViewState = false;
  __ctrl.EnableEventValidation = false;
  // Runs the page's culture initialization while the tree is being built, before any content
  // template is registered.
  this.InitializeCulture();

      // CompiledTemplateBuilder wraps __BuildControlContent1. The master instantiates that
      // template into the placeholder with the ID "assethead".
      this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
      // The "assetdetail" placeholder receives the container whose render delegate is set by
      // __BuildControlContent2.
      this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
  System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

  // These two literals hold only line breaks. They are added to the page's own collection, outside
  // the content templates.
  __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

  __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
}


        /// <summary>
        /// The order matters here. The base call runs first, then the tree is built so that the
        /// master page file and templates are in place early. After that the shared dependencies
        /// are attached. Last, input validation is switched on, before any code reads Request.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // The constructor has already run by this point, so the static dependency object
            // stored on the first construction is available.
            this.AddWrappedFileDependencies(global::ASP.softcomp_aspx.__fileDependencies);
            // After this call, reading Request collections such as Request["assetid"] or
            // Request["maindet"] throws HttpRequestValidationException when a value looks like
            // markup.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns the same fixed value for every instance. ASP.NET uses it to identify this page
        /// type, so it must stay stable.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 674414520;
        }

        /// <summary>
        /// Hands the request to Page.ProcessRequest, which runs the whole page lifecycle, including
        /// FrameworkInitialize and the render delegate.
        /// </summary>
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
