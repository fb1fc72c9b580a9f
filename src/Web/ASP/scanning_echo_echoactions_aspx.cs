/*
 * Renders the HTML fragments of a page for managing LsAgent groups: the group settings panel, a
 * group's asset list, scan server linking, and confirmation dialogs for adding or deleting groups
 * and assets or moving assets. The constructor records the page's file dependencies once in static
 * fields, and FrameworkInitialize then builds six forms as page children, registers those
 * dependencies and turns on request validation. The page renders only through the
 * __Render__control1 delegate, which reads the "action" request value on non-postback requests,
 * writes the matching markup and renders at most one or two of the forms by explicit RenderControl
 * calls. Forms that have their own render delegate write rows from ViewModel data, while the
 * others hold fixed literal markup.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    
    
    /// <summary>
    /// Scanning_Echo_echoactions_aspx
    /// </summary>
    public class scanning_echo_echoactions_aspx : global::Scanning_Echo_EchoActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance, so the dependency list is built only by the first constructor
        /// call that sees this flag as false.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list from GetWrappedFileDependencies, stored in the constructor and
        /// passed to AddWrappedFileDependencies in FrameworkInitialize for each instance.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the page's app-relative path on every instance, but fills the static dependency
        /// fields only once. The list names the markup file and its code file, so a change to
        /// either can be detected through the dependencies.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_echo_echoactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Scanning/Echo/EchoActions.aspx";
            if ((global::ASP.scanning_echo_echoactions_aspx.@__initialized == false)) {
                // Two entries: the markup file and its code-behind file.
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/Echo/EchoActions.aspx";
                dependencies[1] = "~/Scanning/Echo/EchoActions.aspx.cs";
                global::ASP.scanning_echo_echoactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the dependency object is stored, so later instances reuse the
                // stored value and skip this block.
                global::ASP.scanning_echo_echoactions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Builds the form used by the "AddGroupUrls" action and stores it in frmselectgroupurls,
        /// which the page render delegate later renders. The form has no child controls; its
        /// content comes from __Renderfrmselectgroupurls through the render delegate set at the
        /// end.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmselectgroupurls() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"

#line default
#line hidden
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"
                                                      
            
            #line default
            #line hidden
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"
            this.frmselectgroupurls = @__ctrl;
            
            #line default
            #line hidden
            // Both locals refer to the same HtmlForm; the second one is the handle used to set
            // attributes.
            @__ctrl1 = @__ctrl;
            @__ctrl.ID = "frmselectgroupurls";
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"
            // Posts the form with multipart encoding, the same as the frmdeleteasset and Form1
            // forms.
            @__ctrl1.Method = "post";
            
            #line default
            #line hidden
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl1.Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl1)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            // With a render delegate in place, the form's content is written by
            // __Renderfrmselectgroupurls on each render, so it reflects ViewModel.Urls at render
            // time.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmselectgroupurls));
            return @__ctrl;
        }

        /// <summary>
        /// Writes one checkbox row per scan server in ViewModel.Urls, or a "No extra scanservers
        /// available." note if the list is empty. Each checkbox carries the server name in data-id
        /// and in its id ("selecturl" + name), and its label points to that id, so clicking the
        /// name toggles the box. The script written by the AddGroupUrls branch reads these data-id
        /// values.
        /// </summary>
        private void @__Renderfrmselectgroupurls(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        ");
            
            #line 19 "..\..\Scanning\Echo\EchoActions.aspx"
            
            #line default
            #line hidden
            
            #line 19 "..\..\Scanning\Echo\EchoActions.aspx"
// An empty Urls list skips the table and writes the italic note instead; the hidden field after
// the if/else is written in both cases.
if (ViewModel.Urls.Count > 0) {
            
            #line default
            #line hidden
            @__w.Write("\r\n            <table id=\"addurltogrouptbl\">\r\n                ");
            
            #line 21 "..\..\Scanning\Echo\EchoActions.aspx"
                // Loop variable is a ScanServer; only its ServerName is written, HTML-encoded, in
                // five places per row.
                foreach (LS.Models.ScanServer u in ViewModel.Urls) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            <input type=\"checkbox\" data-id=\"");
            
            #line 24 "..\..\Scanning\Echo\EchoActions.aspx"
                                                          // data-id is what the page script collects; for
                                                          // checked servers "A" and "B" it builds the value
                                                          // "A,B".
                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" id=\"selecturl");
            
            #line 24 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                        </td>\r\n                        <td>\r\n                            <label for=\"selecturl");
            
            #line 27 "..\..\Scanning\Echo\EchoActions.aspx"
                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" title=\"");
            
            #line 27 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 27 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("</label>\r\n                        </td>\r\n                    </tr>\r\n                ");
            
            #line 30 "..\..\Scanning\Echo\EchoActions.aspx"
                }
            
            #line default
            #line hidden
            @__w.Write("\r\n            </table>\r\n            ");
            
            #line 32 "..\..\Scanning\Echo\EchoActions.aspx"
        } else {
            
            #line default
            #line hidden
            @__w.Write(" \r\n                <span style=\"font-style: italic\">No extra scanservers available.</span>\r\n            "); 
            
            #line 34 "..\..\Scanning\Echo\EchoActions.aspx"
        }
            
            #line default
            #line hidden
            // Hidden field that receives the comma-joined server names from the client script, so
            // it posts with the form even when no server was listed.
            @__w.Write(" \r\n        <input type=\"hidden\" id=\"selectedexistingurls\" name=\"selectedexistingurls\"/>\r\n    ");
        }

        /// <summary>
        /// Builds the "DeleteAsset" confirmation form, stored in frmdeleteasset. Its content is a
        /// single fixed literal with a delete warning, so it has no render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmdeleteasset() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            
            #line 40 "..\..\Scanning\Echo\EchoActions.aspx"
                                                       
            
            #line default
            #line hidden
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 40 "..\..\Scanning\Echo\EchoActions.aspx"
            this.frmdeleteasset = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl1 = @__ctrl;
            @__ctrl.ID = "frmdeleteasset";
            
            #line 40 "..\..\Scanning\Echo\EchoActions.aspx"
            // Posted as multipart form data; no input fields are part of the literal, so only the
            // form itself is submitted.
            @__ctrl1.Method = "post";
            
            #line default
            #line hidden
            
            #line 40 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl1.Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            
            #line 40 "..\..\Scanning\Echo\EchoActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl1)).SetAttribute("class", "frmConfigPopup");
            // Child controls are added through IParserAccessor, the same route the page uses for
            // its own children.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));
            
            #line default
            #line hidden

#line 40 "..\..\Scanning\Echo\EchoActions.aspx"
// Fixed table holding only the message that the echo asset will be deleted.
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td colspan=\"2\">\r\n                    This will delete the echo asset.\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }

        /// <summary>
        /// Builds the "AddGroup" form, stored in Form1, containing a label and a text box named
        /// echogroupname for the new group's name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            
            #line 52 "..\..\Scanning\Echo\EchoActions.aspx"
                                               
            
            #line default
            #line hidden
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 52 "..\..\Scanning\Echo\EchoActions.aspx"
            this.Form1 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl1 = @__ctrl;
            @__ctrl.ID = "Form1";
            
            #line 52 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl1.Method = "post";
            
            #line default
            #line hidden
            
            #line 52 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl1.Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            
            #line 52 "..\..\Scanning\Echo\EchoActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl1)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));
            
            #line default
            #line hidden

#line 52 "..\..\Scanning\Echo\EchoActions.aspx"
// The text box has the class nospecialsigns and is posted under the name echogroupname.
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <label style=\"margin-right: 15px;\">Group name</label>\r\n    <input type=\"text\" name=\"echogroupname\" style=\"width: 250px;\" class=\"nospecialsigns\"/>\r\n"));
            
            #line default
            #line hidden
            return @__ctrl;
        }

        /// <summary>
        /// Builds the confirmation form for deleting a group that holds no assets, stored in
        /// delgrpfrm. No Method is set, so HtmlForm uses its default of post; no enctype is set
        /// either.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControldelgrpfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            
            #line 58 "..\..\Scanning\Echo\EchoActions.aspx"
                                                    
            
            #line default
            #line hidden
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 58 "..\..\Scanning\Echo\EchoActions.aspx"
            this.delgrpfrm = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl1 = @__ctrl;
            @__ctrl.ID = "delgrpfrm";
            
            #line 58 "..\..\Scanning\Echo\EchoActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl1)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));
            
            #line default
            #line hidden

#line 58 "..\..\Scanning\Echo\EchoActions.aspx"
// The hidden newgroupid input is empty, so this form posts newgroupid with no value; delgrpfrm2
// posts the same name from a chosen radio button.
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            Are you sure you want to delete this group?\r\n            <input type=\"hidden\" name=\"newgroupid\" id=\"newgroupid\" value=\"\"/>\r\n        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }

        /// <summary>
        /// Builds the form for deleting a group that still holds assets, stored in delgrpfrm2; its
        /// rows come from __Renderdelgrpfrm2 so the choice of replacement group is built on each
        /// render.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControldelgrpfrm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            
            #line 63 "..\..\Scanning\Echo\EchoActions.aspx"
                                                      
            
            #line default
            #line hidden
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 63 "..\..\Scanning\Echo\EchoActions.aspx"
            this.delgrpfrm2 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl1 = @__ctrl;
            @__ctrl.ID = "delgrpfrm2";
            
            #line 63 "..\..\Scanning\Echo\EchoActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl1)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            // Content comes from the render delegate rather than child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderdelgrpfrm2));
            return @__ctrl;
        }

        /// <summary>
        /// Writes a radio button per group in ViewModel.Groups except the group named by the
        /// "groupid" request value, so the user can choose where that group's assets go. Every
        /// radio shares the name newgroupid and uses the group ID as value, so only one target
        /// posts. The script written in the DeleteGroup branch checks the first row's radio so a
        /// choice is preselected.
        /// </summary>
        private void @__Renderdelgrpfrm2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            <p style=\"font-style: italic\">Select a replacement group for the LsAgent assets in this group</p>\r\n            <table id=\"othergroupselection\">\r\n                <tbody>\r\n                    ");
            
            #line 68 "..\..\Scanning\Echo\EchoActions.aspx"
                        // The request value is parsed again on each pass through the loop and
                        // compared with each group's ID.
                        foreach (var g in ViewModel.Groups)
                        {
                            // Skips the group being deleted; if ViewModel.Groups held only that
                            // group, the table body stays empty.
                            if (g.LsAgentGroupID != Guid.Parse(Request["groupid"]))
                            {
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                <input type=\"radio\" name=\"newgroupid\" id=\"newgrp");
            
            #line 74 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                     // The radio id is "newgrp" plus the group ID, which
                                                                                     // the label's for attribute below repeats so
                                                                                     // clicking the name selects the radio.
                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(g.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" value=\"");
            
            #line 74 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(g.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                            </td>\r\n                            <td>\r\n                                <label for=\"newgrp");
            
            #line 77 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(g.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 77 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                       // Label text is the group name, HTML-encoded.
                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(g.Name));
            
            #line default
            #line hidden
            @__w.Write("</label>\r\n                            </td>\r\n                        </tr>\r\n                    ");
            
            #line 80 "..\..\Scanning\Echo\EchoActions.aspx"
                            }
                        }
            
            #line default
            #line hidden
            // Closes the tbody and table that the DeleteGroup branch's script selects by
            // "#othergroupselection tbody tr:first-child".
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        ");
        }

        /// <summary>
        /// Builds the "MoveToGroup" form, stored in Form2. No class, method or enctype is set, so
        /// it posts with HtmlForm defaults. Its content comes from __RenderForm2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            
            #line 93 "..\..\Scanning\Echo\EchoActions.aspx"
                                               
            
            #line default
            #line hidden
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 93 "..\..\Scanning\Echo\EchoActions.aspx"
            this.Form2 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl1 = @__ctrl;
            @__ctrl.ID = "Form2";
            
            #line 93 "..\..\Scanning\Echo\EchoActions.aspx"
            // Content comes from __RenderForm2 on each render.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm2));
            return @__ctrl;
        }

        /// <summary>
        /// Writes a drop-down of target groups for moving assets, or a message and a script that
        /// removes the dialog's OK button when no other group exists. The source group comes from
        /// the "groupId" request value. The choice posts as targetGroupId with the group ID as
        /// option value.
        /// </summary>
        private void @__RenderForm2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            ");
            
            #line 124 "..\..\Scanning\Echo\EchoActions.aspx"
// A missing "groupId" value falls back to the Guid.Empty text, so Guid.Parse below gets a
// parseable value and, unless some group's ID is Guid.Empty, no group is excluded.
string groupId = Request["groupId"] ?? Guid.Empty.ToString();
    // Materialized once with ToList so the Count check and the loop below use the same list.
    var otherGroups = ViewModel.Groups
        .Where(x => x.LsAgentGroupID != Guid.Parse(groupId)).ToList();
    // The count is taken before disabled groups are dropped, so when every other group is disabled
    // the select is written with no options and the OK button stays.
    if (otherGroups.Count > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <select id=\"targetGroupId\" name=\"targetGroupId\" style=\"width: 200px;\">\r\n                    ");
            
            #line 128 "..\..\Scanning\Echo\EchoActions.aspx"
                        // Filters each remaining group again by ID and drops any group whose
                        // Status is disabled, so only enabled or other non-disabled groups become
                        // options.
                        foreach (var og in otherGroups)
                        {
                            if (Guid.Parse(groupId) != og.LsAgentGroupID &&
                                og.Status != LS.Enums.LsAgentGroupState.disabled)
                            {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <option value=\"");
            
            #line 135 "..\..\Scanning\Echo\EchoActions.aspx"
                                           // Option value is the group ID, which posts as
                                           // targetGroupId.
                                           @__w.Write(og.LsAgentGroupID);
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 135 "..\..\Scanning\Echo\EchoActions.aspx"
                                                              // Option text is the group name, HTML-encoded.
                                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(og.Name));
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                            ");
            
            #line 136 "..\..\Scanning\Echo\EchoActions.aspx"
                            }
                        }
            
            #line default
            #line hidden
            @__w.Write("\r\n                </select>\r\n            ");
        }else{ 
            // Removing #dialogOK leaves no way to confirm the move; only the message is shown.
            @__w.Write("\r\n                <script>\r\n                    $(\"#dialogOK\").remove();\r\n                </script>\r\n                <span>There are no other groups to move these assets to.</span>\r\n            ");
        }
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Builds the page's control tree: runs InitializeCulture first, then builds the six forms
        /// and adds them in a fixed order as children of the page through its parser accessor.
        /// Setting the render delegate last means the page output comes from __Render__control1
        /// alone, so a form reaches the output only when that delegate calls its RenderControl.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@ASP.scanning_echo_echoactions_aspx @__ctrl) {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6;
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"
// Culture is set before any form is built, so the forms are created under the request's culture.
this.InitializeCulture();
            
            #line default
            #line hidden
            
            #line 19 "..\..\Scanning\Echo\EchoActions.aspx"
            // Each form builder also assigns its form to the matching page field, which the render
            // delegate later uses.
            @__ctrl1 = this.@__BuildControlfrmselectgroupurls();
            
            #line default
            #line hidden
            // The page itself is cast, so the forms become direct children of the page rather than
            // of another control.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 19 "..\..\Scanning\Echo\EchoActions.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 40 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl2 = this.@__BuildControlfrmdeleteasset();
            
            #line default
            #line hidden
            
            #line 40 "..\..\Scanning\Echo\EchoActions.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 52 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl3 = this.@__BuildControlForm1();
            
            #line default
            #line hidden
            
            #line 52 "..\..\Scanning\Echo\EchoActions.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line default
            #line hidden
            
            #line 58 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl4 = this.@__BuildControldelgrpfrm();
            
            #line default
            #line hidden
            
            #line 58 "..\..\Scanning\Echo\EchoActions.aspx"
            @__parser.AddParsedSubObject(@__ctrl4);
            
            #line default
            #line hidden
            
            #line 63 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl5 = this.@__BuildControldelgrpfrm2();
            
            #line default
            #line hidden
            
            #line 63 "..\..\Scanning\Echo\EchoActions.aspx"
            @__parser.AddParsedSubObject(@__ctrl5);
            
            #line default
            #line hidden
            
            #line 93 "..\..\Scanning\Echo\EchoActions.aspx"
            @__ctrl6 = this.@__BuildControlForm2();
            
            #line default
            #line hidden
            
            #line 93 "..\..\Scanning\Echo\EchoActions.aspx"
            // Form2 is the last child added; the render order in the output is decided by the
            // render delegate, not by this order.
            @__parser.AddParsedSubObject(@__ctrl6);
            
            #line default
            #line hidden
            // Replaces the default rendering of the page's children with __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole page output. After setting no-cache headers it checks the "action"
        /// request value on non-postback requests: GroupInfo writes the settings panel, GroupAssets
        /// embeds the asset list, and AddGroupUrls, DeleteAsset and AddGroup render their forms.
        /// DeleteGroup is checked in a separate if that returns at its end, and MoveToGroup also
        /// needs License.HasAccessToFeatures. Any other action, and every postback, writes only the
        /// headers and no body.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\Scanning\Echo\EchoActions.aspx"
// These three headers ask browsers and proxies not to cache the fragment, so each dialog open
// reloads current group data. Expires -1 sets an expiry in the past.
Response.CacheControl = "no-cache";
                Response.AddHeader("Pragma", "no-cache");
                Response.Expires = -1; 

                #line default
                #line hidden
            
            #line 4 "..\..\Scanning\Echo\EchoActions.aspx"
            
            #line default
            #line hidden
            
            #line 4 "..\..\Scanning\Echo\EchoActions.aspx"
// Each branch of this if/else chain checks !IsPostBack again, so a postback never writes any of
// these fragments.
if (!IsPostBack && Request["action"] == "GroupInfo")
            { 
            
            #line default
            #line hidden
            // Calls makeUrlsSortable once the document is ready; the list it acts on is the
            // "groupurls" list written further down in this branch.
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            makeUrlsSortable();\r\n        });\r\n    </script>\r\n    <div class=\"echoGroupPanel\" data-groupid=\"");
            
            #line 16 "..\..\Scanning\Echo\EchoActions.aspx"
                                                        // Each control in the panel carries the group ID in
                                                        // data-groupid, so client code can tell which group
                                                        // it belongs to.
                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(this.ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n        <div class=\"echoGroupContent\">\r\n            <table class=\"echoGroupTable\">\r\n                ");
            
            #line 19 "..\..\Scanning\Echo\EchoActions.aspx"
                    // Only a non-default group gets the info note and the Enabled checkbox; the
                    // default group has no status toggle.
                    if (!ViewModel.Group.Default)
                    { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td colspan=\"3\">\r\n                            <div class=\"infoBlock\">\r\n                                <table><tr><td><img src=\"");
            
            #line 23 "..\..\Scanning\Echo\EchoActions.aspx"
                                                  // PathPrefix is placed in front of every image and
                                                  // link path written in this method.
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/></td><td d style=\"white-space: normal\">Changing the status of a group will also enable\\disable all LsAgent clients currently in that group.</td></tr></table>\r\n                            </div>\r\n                        </td>\r\n                        </tr>\r\n                        <tr>\r\n                        <td style=\"width: 100px;\">\r\n                            <label for=\"enableGroup");
            
            #line 28 "..\..\Scanning\Echo\EchoActions.aspx"
                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(this.ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">Enabled:</label>\r\n                        </td>\r\n                        <td>\r\n                            <input type=\"checkbox\" class=\"enableGroup\" id=\"enableGroup");
            
            #line 31 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(this.ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" data-groupid=\"");
            
            #line 31 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(this.ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 31 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                         // Writes checked="checked" only when Status is
                                                                                                                                                                                                                         // exactly enabled; any other status leaves the box
                                                                                                                                                                                                                         // unchecked.
                                                                                                                                                                                                                         if (ViewModel.Group.Status == LS.Enums.LsAgentGroupState.enabled) { 
            
            #line default
            #line hidden
            @__w.Write("checked=\"checked\"");
            
            #line 31 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                                                                                               } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                        </td>\r\n                    </tr>\r\n                    \r\n                    ");
            
            #line 34 "..\..\Scanning\Echo\EchoActions.aspx"
                    } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td colspan=\"3\">\r\n                        <div class=\"infoBlock\">\r\n                            <table><tr><td><img src=\"");
            
            #line 38 "..\..\Scanning\Echo\EchoActions.aspx"
                                              // Shown to every group: an info note that clients
                                              // scan once per day when no schedule is chosen.
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/></td><td d style=\"white-space: normal\">When no schedule is selected LsAgent clients will scan once per day.</td></tr></table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"width: 100px;\">Scan Schedule:</td>\r\n                    <td>\r\n                        <select class=\"echoSchedule stylish\" name=\"echoschedule\" data-groupid=\"");
            
            #line 44 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                       // The select posts as echoschedule and starts with a
                                                                                       // "None selected..." option of value 0.
                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(this.ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                            <option value=\"0\">None selected...</option>\r\n                            ");
            
            #line 46 "..\..\Scanning\Echo\EchoActions.aspx"
                                // One option per row of ViewModel.Schedules, using its ScheduleID
                                // and ScheduleName columns.
                                foreach (System.Data.DataRow r in this.ViewModel.Schedules.Rows) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <option value=\"");
            
            #line 47 "..\..\Scanning\Echo\EchoActions.aspx"
                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(r["ScheduleID"]));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 47 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                           // The DBNull check runs first, so the int cast only
                                                                           // runs on rows with a ScheduleID; the option
                                                                           // matching the group's ScheduleID gets "selected",
                                                                           // and if none matches the browser shows the first
                                                                           // option, "None selected...".
                                                                           if (r["ScheduleID"] != DBNull.Value && ViewModel.Group.ScheduleID == (int)r["ScheduleID"]) { 
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 47 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                 } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                                ");
            
            #line 48 "..\..\Scanning\Echo\EchoActions.aspx"
                           @__w.Write(System.Web.HttpUtility.HtmlEncode(r["ScheduleName"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </option>               \r\n                            ");
            
            #line 50 "..\..\Scanning\Echo\EchoActions.aspx"
                                } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </select>\r\n                    </td>\r\n                    <td>\r\n                        <a href=\"");
            
            #line 54 "..\..\Scanning\Echo\EchoActions.aspx"
                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("deployment/deploymentSchedules.aspx\">Adjust schedules</a>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 57 "..\..\Scanning\Echo\EchoActions.aspx"
                    // The scan server section appears only when there is more than one scan
                    // server; with one or none, the group's server list and its link button are
                    // left out.
                    if (this.ViewModel.Scanservers.Rows.Count > 1)
                    { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td colspan=\"3\">\r\n                            <div class=\"infoBlock\" style=\"margin-top: 10px;\">\r\n                                <table><tr><td><img src=\"");
            
            #line 61 "..\..\Scanning\Echo\EchoActions.aspx"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/></td><td style=\"white-space: normal\">You can configure" +
                    " which scanning servers LsAgent clients should try sending scanned data to and" +
                    " in which order. Drag the scanning servers up or down to change the order.</td" +
                    "></tr></table>\r\n                            </div>\r\n                        </td>" +
                    "\r\n                    </tr>\r\n                    <tr>\r\n                        <" +
                    "td valign=\"top\">\r\n                            <label for=\"echogroupurl\" style" +
                    "=\"white-space: nowrap;\">\r\n                                Linked Scanservers:\r\n  " +
                    "                          </label>\r\n                        </td>\r\n               " +
                    "         <td valign=\"top\">\r\n                            <a href=\"#\" id=\"groupurl" +
                    "add\" class=\"groupAction btn\">\r\n                                <img src=\"");
            
            #line 71 "..\..\Scanning\Echo\EchoActions.aspx"
                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plusbl.png\" width=\"12\" height=\"12\"/>&nbsp;\r\n                             " +
                    "   <span>Link Scanserver</span>\r\n                            </a>\r\n            " +
                    "                <ul id=\"groupurls\" style=\" padding: 0px; list-style: none; wi" +
                    "dth: 300px; margin: 5px 0 0 0;\">\r\n                                ");
            
            #line 75 "..\..\Scanning\Echo\EchoActions.aspx"
                                    // One draggable list item per entry in Group.Urls, in list
                                    // order, with the server name in data-id; this order is what
                                    // the text above says users change by dragging.
                                    foreach (var x in this.ViewModel.Group.Urls)
                                    { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <li data-id=\"");
            
            #line 76 "..\..\Scanning\Echo\EchoActions.aspx"
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(x.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"draggable\" style=\"padding: 2px 0;\">\r\n                                        <img al" +
                    "t=\"drag\" src=\"");
            
            #line 77 "..\..\Scanning\Echo\EchoActions.aspx"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/drag.png\" style=\"vertical-align: middle\" width=\"12\" height=\"12\"/>\r\n         " +
                    "                               <span class=\"addgroupurl\" title=\"");
            
            #line 78 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(x.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" style=\"vertical-align: middle\">");
            
            #line 78 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(x.ServerName));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n                                        ");
            
            #line 79 "..\..\Scanning\Echo\EchoActions.aspx"
                                        // The delete link is left off the item whose ServerName
                                        // equals the first entry's, so the first server, and any
                                        // later entry with that same name, cannot be removed here.
                                        // The comparison only runs inside the loop, so an empty
                                        // Urls list never reads Urls[0].
                                        if (x.ServerName != this.ViewModel.Group.Urls[0].ServerName)
                                        { 
            
            #line default
            #line hidden
            @__w.Write("<a href=\"#\" class=\"delgroupurl\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
            
            #line 79 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                               @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete.png\" style=\"vertical-align: middle; margin-top: -1px;\"/></a>"); 
            
            #line 79 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                              } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </li>\r\n                                ");
            
            #line 81 "..\..\Scanning\Echo\EchoActions.aspx"
                                }
            
            #line default
            #line hidden
            // The hidden selectedgroupurls field closes the section and is posted with that name.
            @__w.Write("\r\n                            </ul>\r\n                            <input type=\"hidde" +
                    "n\" id=\"selectedgroupurls\" name=\"selectedgroupurls\"/>\r\n                        <" +
                    "/td>\r\n                    </tr>\r\n                ");
            
            #line 85 "..\..\Scanning\Echo\EchoActions.aspx"
                    } 
            
            #line default
            #line hidden
            @__w.Write("\r\n            </table>\r\n        </div>\r\n    </div>\r\n");
            
            #line 89 "..\..\Scanning\Echo\EchoActions.aspx"
            }else if (!IsPostBack && Request["action"] == "GroupAssets") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div class=\"echoGroupPanel\" data-groupid=\"");
            
            #line 90 "..\..\Scanning\Echo\EchoActions.aspx"
                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n        ");
            
            #line 91 "..\..\Scanning\Echo\EchoActions.aspx"
         // The default group shows a note that all new LsAgent assets are put into it.
         if (this.ViewModel.Group.Default) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n            <div class=\"infoBlock\" style=\"margin-bottom: 10px;\"><img src=\"");
            
            #line 92 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/><span>All new LsAgent assets will be pu" +
                    "t into the default group.</span></div>\r\n        ");
            
            #line 93 "..\..\Scanning\Echo\EchoActions.aspx"
         } 
            
            #line default
            #line hidden
            
            #line 93 "..\..\Scanning\Echo\EchoActions.aspx"
// Runs EchoAssets.aspx in the same request with the group ID and the query sort=2 and order=ASC,
// so its output appears inside this panel.
Server.Execute(LS.General.PathPrefix() + "Scanning/Echo/EchoAssets.aspx?groupid=" +
            this.ViewModel.Group.LsAgentGroupID + "&sort=2&order=ASC"); 
            
            #line default
            #line hidden
            @__w.Write("\r\n    </div>\r\n");
            
            #line 95 "..\..\Scanning\Echo\EchoActions.aspx"
                }else if (!IsPostBack && Request["action"] == "AddGroupUrls") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        #addurltogrouptbl label {\r\n            width" +
                    ": 210px;\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n  " +
                    "      }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        function fea" +
                    "tureNotAllowed() {\r\n            ");
            
            #line 102 "..\..\Scanning\Echo\EchoActions.aspx"
                         // Chooses the body of the client-side featureNotAllowed function on the
                         // server: without feature access it shows a warning alert and returns
                         // nothing, otherwise it returns true.
                         if (!License.HasAccessToFeatures()) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n            CustomAlert(\"This feature is disabled for your license type.\", \"Warning\", \"warning\");\r\n            ");
            
            #line 103 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                             } else { 
            
            #line default
            #line hidden
            @__w.Write(" return true; ");
            
            #line 103 "..\..\Scanning\Echo\EchoActions.aspx"
                                                                                            } 
            
            #line default
            #line hidden
            // Detaching the handler first keeps repeated loads of this fragment from stacking
            // duplicate change handlers on document. The hidden field is rewritten after the each
            // loop on every change, so unchecking all boxes clears it.
            @__w.Write("\r\n        }\r\n\r\n        $(document).off(\'change\', \'#addurltogrouptbl input\');\r\n" +
                    "        $(document).on(\'change\', \'#addurltogrouptbl input\', function () {\r\n        " +
                    "    var selected = \'\';\r\n            $(\'#addurltogrouptbl input:checked\').each" +
                    "(function () {\r\n                if (selected != \'\') selected += \',\';\r\n         " +
                    "       selected += $(this).attr(\'data-id\');\r\n            });\r\n            $(\'#selectedexist" +
                    "ingurls\').val(selected);\r\n        });\r\n    </script>\r\n    ");
            
            #line 114 "..\..\Scanning\Echo\EchoActions.aspx"
    // The checkbox rows and the hidden selectedexistingurls field come from this form, and the
    // script above fills that field from them.
    this.frmselectgroupurls.RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 115 "..\..\Scanning\Echo\EchoActions.aspx"
                }else if (!IsPostBack && Request["action"] == "DeleteAsset") { 
            
            #line default
            #line hidden
            
            #line 116 "..\..\Scanning\Echo\EchoActions.aspx"
    // DeleteAsset writes only the fixed confirmation form.
    this.frmdeleteasset.RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 117 "..\..\Scanning\Echo\EchoActions.aspx"
                }else if (!IsPostBack && Request["action"] == "AddGroup") { 
            
            #line default
            #line hidden
            
            #line 118 "..\..\Scanning\Echo\EchoActions.aspx"
    // AddGroup writes only the group name form.
    this.Form1.RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 119 "..\..\Scanning\Echo\EchoActions.aspx"
}

            #line default
            #line hidden
            
            #line 120 "..\..\Scanning\Echo\EchoActions.aspx"
            
            #line default
            #line hidden
            
            #line 120 "..\..\Scanning\Echo\EchoActions.aspx"
// Separate from the chain above; DeleteGroup is not one of that chain's actions, so only this
// block produces output for it.
if (!IsPostBack && Request["action"] == "DeleteGroup")
            { 
            
                
            #line default
            #line hidden
            
            #line 121 "..\..\Scanning\Echo\EchoActions.aspx"
                 // A group with no assets gets a plain yes/no confirmation; a group with assets
                 // gets the replacement group picker instead.
                 if (this.ViewModel.GroupAssets.Count == 0) { 
            
            #line default
            #line hidden
            // Relabels the shared dialog buttons to Yes and No for this simple confirmation.
            @__w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n            " +
                    "    $(\'#dialogOK span\').html(\'Yes\');\r\n                $(\'#dialogCancel span\').ht" +
                    "ml(\'No\');\r\n            });\r\n        </script>\r\n        ");
            
            #line 129 "..\..\Scanning\Echo\EchoActions.aspx"
    this.delgrpfrm.RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
            #line 130 "..\..\Scanning\Echo\EchoActions.aspx"
     }else{ 
            
            #line default
            #line hidden
            // Checks the first radio in the replacement list so a target group is preselected; if
            // the list is empty nothing is checked.
            @__w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n  " +
                    "              $(\'#othergroupselection tbody tr:first-child input\').prop(\'checked" +
                    "\', true);\r\n            });\r\n        </script>\r\n        ");
            
            #line 138 "..\..\Scanning\Echo\EchoActions.aspx"
    this.delgrpfrm2.RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
            #line 139 "..\..\Scanning\Echo\EchoActions.aspx"
}
    // Ends rendering here for DeleteGroup, so the MoveToGroup check below is not reached for this
    // action.
    return;
}

            #line default
            #line hidden
            
            #line 142 "..\..\Scanning\Echo\EchoActions.aspx"
            
            #line default
            #line hidden
            
            #line 142 "..\..\Scanning\Echo\EchoActions.aspx"
// MoveToGroup renders Form2 only with feature access from the license; without it the response has
// no body beyond the headers.
if (!IsPostBack && Request["action"] == "MoveToGroup" && License.HasAccessToFeatures()) { 
            
            #line default
            #line hidden
            
            #line 143 "..\..\Scanning\Echo\EchoActions.aspx"
    this.Form2.RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 144 "..\..\Scanning\Echo\EchoActions.aspx"
}

            #line default
            #line hidden
        }
        
        /// <summary>
        /// Runs base initialization, then builds the control tree, then adds the dependencies
        /// stored by the constructor, then turns on request validation. The tree must exist before
        /// the page lifecycle goes on, because the render delegate uses the form fields that the
        /// build step assigns.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanning_echo_echoactions_aspx.@__fileDependencies);
            // ValidateInput marks the request so that form, query string and cookie values are
            // checked when they are read, including the Request["action"] and group ID reads in
            // the render code.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value for this page type; it does not depend on instance state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1886103092;
        }
        
        /// <summary>
        /// Adds no work of its own; request handling, including FrameworkInitialize and rendering,
        /// runs in the base page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
