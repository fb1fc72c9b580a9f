/*
 * Renders one asset's comment list into the assetdetail placeholder of the asset master page, plus
 * the client script that adds, edits and deletes comments without reloading. The control tree set
 * up in FrameworkInitialize registers a content template whose render delegate does all the work:
 * it checks the Reporting permission, parses AssetID, loads that asset's comments and writes the
 * table row by row. Edit, delete and add controls appear only for users with the Commenting
 * permission, and the script reaches AssetActions.aspx through dialogs and GET calls. The list of
 * files the page depends on is built once per type and shared through static fields.
 */
using System;
using System.Web;

namespace ASP {
    
    
    /// <summary>
    /// Implements IReadOnlySessionState, so the request gets read access to session state without
    /// taking the session write lock; the page keeps no state of its own between requests.
    /// </summary>
    public class assetcomments_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static and shared by every instance, false until the first constructor run has stored
        /// the dependency list; it is read and set without a lock, so simultaneous first requests
        /// may each build the list and the last assignment stays.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the five dependency paths, attached to every instance in
        /// FrameworkInitialize, which runs after construction and so finds it already assigned.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetcomments_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/AssetComments.aspx";
            if ((global::ASP.assetcomments_aspx.@__initialized == false)) {
                dependencies = new string[5];
                dependencies[0] = "~/AssetComments.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                global::ASP.assetcomments_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the wrapped list is stored, so a later constructor that sees true
                // skips the block and relies on the stored value.
                global::ASP.assetcomments_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile, so an InvalidCastException follows if the configured
        /// profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off wiring of Page_Load-style handlers by name; this page defines
        /// none, and every step happens in the render delegate instead.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Rather than adding child controls, the placeholder gets a render delegate, so the
            // permission check, the database query and the markup below run only when the
            // placeholder renders, after the page's earlier lifecycle events.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole content of the assetdetail placeholder; parameterContainer is not used,
        /// and any exception thrown here surfaces while the response is being written.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            #line 1 "AssetComments.aspx"



// Checked before AssetID is parsed or any comment is read, so the permission test comes ahead of
// all data access on this page.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Reporting);

// int.Parse throws ArgumentNullException when AssetID is missing, FormatException when it is not
// numeric and OverflowException when it does not fit an int. The parsed value is used only in the
// add-comment link; the query binds the raw request string.
int assetid = int.Parse(Request["AssetID"]);
System.Data.DataTable Dt;
// Parameterized by @assetid and ordered with the highest commentid first; the script's AddComment
// inserts new rows directly under the header row to keep that order on screen.
Dt= LS.DB.ExecuteDataset("select * from tblAssetComments where assetid=@assetid order by commentid desc", true, LS.DB.NewDBParameter("@assetid", Request["AssetID"]));
#line default
#line hidden
            // Seeds the script's commentCount with the number of rows loaded, e.g. three comments
            // write commentCount = 3; the add and delete handlers then adjust it and rewrite the
            // Comments(n) title from it.
            @__w.Write("\r\n <script type=\"text/javascript\">\r\n     var commentCount; \r\n     $(document).ready(function ()" +
                    "  {\r\n         commentCount = ");
            
            #line 42 "AssetComments.aspx"
                      @__w.Write(Dt.Rows.Count);
            
            #line default
            #line hidden
            // Handlers are bound through $(document).on so rows inserted later by AddComment
            // respond too. Delete asks for confirmation, sends a GET to the link's href, removes
            // the row, decrements the count and hides the table once only the header row remains
            // (tr count 1). Edit opens the link in a dialog and on success replaces cells 2, 3 and
            // 4 with the returned date, comment and author; on error it shows json.Emsg in the
            // dialog's button pane. The same tr-count check hides an empty table on load.
            @__w.Write(@";

         $(document).on(""click"", ""a.deleterow"", function (event) {
             event.preventDefault();
             var dit = this;
             CustomConfirmdialog('Are you sure you want to delete this row?', function (data) {
                 if (data) {
                     //Delete POST
                     $.get(dit.href, '', function () {
                         //Delete row
                         $(dit).closest(""tr"").remove();
                         if ($(""#commentstable tr"").length == 1) {
                             $(""#commentstable"").hide();
                         }
                         commentCount--;
                         $(""#commentsTitle"").empty();
                         $(""#commentsTitle"").text(""Comments(""+commentCount+"")"");
                     });
                 }
                 else return false;
             });
         });

         $(document).on(""click"", ""a.editrow"", function () {
             var dit = this;
             StandardDialog(this.href, this.title, function (data) {
                 var json = $.parseJSON(data);
                 if (!json.Error) {
                     $(dit).closest(""tr"").find(""td:nth-child(3)"").html(json.ReturnValues.comment);
                     $(dit).closest(""tr"").find(""td:nth-child(2)"").html(json.ReturnValues.date);
                     $(dit).closest(""tr"").find(""td:nth-child(4)"").html(json.ReturnValues.addedby);
                 } else {
                     $("".ui-dialog-buttonpane .verror"").remove();
                     $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> "" + json.Emsg + ""</span><br></div>"");
                     return false;
                 }
             });
             return false;
         });


         if ($(""#commentstable tr"").length == 1) $(""#commentstable"").hide();


         $(""#addComment"").on(""click"", function (event) {
             event.preventDefault();
             StandardDialog(this.href, this.title, AddComment);
         });
     });

     function AddComment(data) {

         var json = $.parseJSON(data);
         //ADD to GUI
         //TODO:  if(prev.class != ne) this.class=ne
         if (!json.Error) {
             var newrow = ""<tr valign='top'>"";
             newrow +=
                 ""<td width='10' align='center' class='stippel'><img src='images/comment.png' width='16' height='16' /></td>"";
             newrow += ""<td class='lef' style='white-space: nowrap'>"" + json.ReturnValues.date + ""</td>"";
             newrow += ""<td class='lef' ><span>"" + json.ReturnValues.comment + ""</span></td>"";
             newrow += ""<td class='lef' style='white-space: nowrap'>"" + json.ReturnValues.addedby + ""</td>"";
             newrow +=
                 ""<td class='lef' style='white-space: nowrap'><a class='editrow' href='AssetActions.aspx?action=editcomment&commentId="" + json.ReturnValues.id + ""' title='Edit comment'><img src='images/edit.png' width='16' height='16' /></a></td>"";
             newrow +=
                 ""<td class='lef' style='white-space: nowrap'><a class='deleterow' href='AssetActions.aspx?action=delcomment&commentId="" + json.ReturnValues.id + ""'><img src='images/comment_delete.png' width='16' height='16' title='Delete comment' /></a></td>"";
             newrow += ""<td class='lef' width='100%'>&nbsp;</td>"";
             newrow += ""</tr>"";

             $(""#commentstable tr:first"").after(newrow);
             $(""#commentstable"").show();
             commentCount++;
             $(""#commentsTitle"").empty();
             $(""#commentsTitle"").text(""Comments("" + commentCount + "")"");
         } else {
             $("".ui-dialog-buttonpane .verror"").remove();
             $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> "" + json.Emsg + ""</span><br></div>"");
             return false;
         }
     }

 </script>
 <style type=""text/css"">
     #commentstable tr:first-child td {
         border-top: solid 1px #f0f0f0;
     }
 </style>
");
            
            #line 151 "AssetComments.aspx"
 // The add button is written only for users with the Commenting permission; without it the
 // script's #addComment binding matches no element.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.Commenting))
   {
    
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div style=\"margin:6px;\">\r\n        <a class=\"btn\" id=\"addComment\" href=\"");
            
            #line 154 "AssetComments.aspx"
                                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=addcomment&assetId=");
            
            #line 154 "AssetComments.aspx"
                                                                                                    // Writes the parsed integer, so the href carries
                                                                                                    // only a number; e.g. AssetID=42 yields
                                                                                                    // AssetActions.aspx?action=addcomment&assetId=42
                                                                                                    // after the path prefix.
                                                                                                    @__w.Write(assetid);
            
            #line default
            #line hidden
            @__w.Write("\" title=\"Add comment\"><img src=\"");
            
            #line 154 "AssetComments.aspx"
                                                                                                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/comment.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Add comment</a>\r\n   " +
                    " </div>\r\n");
            
            #line 156 "AssetComments.aspx"
  }
            
            #line default
            #line hidden
            // Header row with an empty icon column marked sorttable_nosort, then date, comment and
            // author columns; the script counts this row, which is why a table with one tr is
            // treated as empty.
            @__w.Write("\r\n<table id=\"commentstable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" class=\"sor" +
                    "table\">\r\n  <tr>\r\n    <td class=\"tblcell sorttable_nosort\"></td>\r\n    <td valign=" +
                    "\"middle\" class=\"tblcell\">Last changed</td>\r\n    <td valign=\"middle\" class=\"tblcell" +
                    "\" width=\"75%\">Comment</td>\r\n    <td valign=\"middle\" class=\"tblcell\" style=\"white" +
                    "-space: nowrap\">Last changed by</td>\r\n");
            
            #line 166 "AssetComments.aspx"
 // Adds the edit and delete header cells under the same permission test used for each body row, so
 // header and body keep the same number of columns.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.Commenting)) { 
            
            #line default
            #line hidden
            @__w.Write("    \r\n    <td class=\"tblcell\" style=\"white-space: nowrap\">&nbsp;</td>\r\n    <td clas" +
                    "s=\"tblcell\" style=\"white-space: nowrap\">&nbsp;</td>\r\n  ");
            
            #line 169 "AssetComments.aspx"
  } 
            
            #line default
            #line hidden
            @__w.Write("  \r\n   <td align=\"right\" valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td" +
                    ">\r\n  </tr>\r\n  ");
            
            #line 172 "AssetComments.aspx"
         // Row counter starting at 1; rows where i is even get class ne, e.g. i = 1 writes no
         // class and i = 2 writes class="ne", so every second row is striped.
         int i = 1; 
            
            #line default
            #line hidden
            
            #line 173 "AssetComments.aspx"
   foreach (System.Data.DataRow Row in Dt.Rows)
          { 
            
            #line default
            #line hidden
            @__w.Write("\r\n  <tr valign=\"top\" ");
            
            #line 175 "AssetComments.aspx"
                         if (i% 2 == 0) { 
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 175 "AssetComments.aspx"
                                                     } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n    <td align=\"center\" class=\"stippel\"><img src=\"");
            
            #line 176 "AssetComments.aspx"
                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/comment.png\" width=\"16\" height=\"16\" /></td>\r\n    <td class=\"lef\" style=\"whi" +
                    "te-space: nowrap\">");
            
            #line 177 "AssetComments.aspx"
                            // Casts Added directly, so a DBNull value throws InvalidCastException;
                            // the format string comes from the current user.
                            @__w.Write(((DateTime)Row["Added"]).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n    <td class=\"lef\"><div>");
            
            #line 178 "AssetComments.aspx"
                                        @__w.Write(LS.General.FixMessage(Server.HtmlEncode(Row["Comment"].ToString())));
            
            #line default
            #line hidden
            @__w.Write("</div></td>\r\n    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 179 "AssetComments.aspx"
                                     // The object overload of HtmlEncode encodes the value's
                                     // string form, so a DBNull author becomes an empty cell.
                                     @__w.Write(HttpUtility.HtmlEncode(Row["AddedBy"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n");
            
            #line 180 "AssetComments.aspx"
     // Same permission test as the header, so each row has the edit and delete cells exactly when
     // the header does; their links carry the editrow and deleterow classes that the script binds
     // to.
     if (LS.User.Current().IsInRole(LS.Enums.Permission.Commenting))
       { 
            
            #line default
            #line hidden
            @__w.Write("    \r\n    <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            
            #line 182 "AssetComments.aspx"
                                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=editcomment&commentId=");
            
            #line 182 "AssetComments.aspx"
                                                                                                                              // commentId comes from the row and is encoded; the
                                                                                                                              // script's delete handler sends a GET to this exact
                                                                                                                              // href.
                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(Row["CommentID"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"editrow\" title=\"Edit comment\"><img src=\"");
            
            #line 182 "AssetComments.aspx"
                                                                                                                                                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\" /></a></td>\r\n    <td class=\"lef\" style=\"whi" +
                    "te-space: nowrap\"><a href=\"");
            
            #line 183 "AssetComments.aspx"
                                                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=delcomment&commentId=");
            
            #line 183 "AssetComments.aspx"
                                                                                                               @__w.Write(HttpUtility.HtmlEncode(Row["CommentID"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"deleterow\"><img src=\"");
            
            #line 183 "AssetComments.aspx"
                                                                                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/comment_delete.png\" width=\"16\" height=\"16\" title=\"Delete comment\" /></a></td>\r" +
                    "\n   ");
            
            #line 184 "AssetComments.aspx"
  } 
            
            #line default
            #line hidden
            @__w.Write(" <td class=\"lef\">&nbsp;</td>\r\n  </tr>\r\n  ");
            
            #line 186 "AssetComments.aspx"
     i++; 
            
            #line default
            #line hidden
            
            #line 187 "AssetComments.aspx"
             } 
            
            #line default
            #line hidden
            // When Dt has no rows only the header row is written, and the script then hides the
            // table on load.
            @__w.Write("\r\n</table>\r\n");
            
            #line 189 "AssetComments.aspx"

            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.assetcomments_aspx @__ctrl) {
            // Set while the control tree is built, which happens before PreInit ends, the point
            // after which a master page can no longer be assigned.
            this.MasterPageFile = "~/asset.master";
            this.ResponseEncoding = "utf-8";
            // View state and event validation are off; the page writes plain markup and has no
            // server controls that post back.
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            // The name assetdetail must match a ContentPlaceHolder ID in asset.master; the builder
            // calls __BuildControlContent2 to attach the render delegate.
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetcomments_aspx.@__fileDependencies);
            // Turns on request validation, so values read later from Request, such as AssetID, are
            // validated when their collections are first accessed.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return -2006170615;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
