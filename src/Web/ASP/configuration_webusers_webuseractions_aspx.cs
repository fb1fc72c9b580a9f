/*
 * Renders a page that shows one of two fragments, chosen by the action query value. One is a small
 * add-group form with a group name box; the other is an editor that moves Windows or Active
 * Directory groups between an unused list and the list of groups allowed website access. The
 * constructor stores the file dependencies in static state once, and FrameworkInitialize then
 * builds the control tree and attaches render delegates that write the page body and the access
 * form straight to the output. The access form reads the stored comma-separated group list from
 * TsysConfig and the scanned groups cached in application state. Its client script keeps a hidden
 * field in step with the groups the user chooses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using LS;
using LS.Enums;

public partial class configuration_WebUsers_WebUserActions : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.WebControls.TextBox groupname;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addgroupform;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm changewebsiteaccessfrm;
    
    /// <summary>
    /// Casts Context.Profile to DefaultProfile, so a profile object of any other type makes this
    /// getter throw InvalidCastException.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Casts the running application instance to ASP.global_asax, and throws InvalidCastException
    /// if it is of another type.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
namespace ASP
{
    using System;
    using System.Data;
    using System.Collections;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.IO;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using LS;
    using LS.Enums;
    
    
    /// <summary>
    /// Derives from the partial page class, so the code-behind Page_Load and the build and render
    /// methods here share the same control fields.
    /// </summary>
    public class configuration_webusers_webuseractions_aspx : global::configuration_WebUsers_WebUserActions, System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependencies of the page markup and its code file; FrameworkInitialize
        /// adds them to each instance.
        /// </summary>
        private static object @__fileDependencies;
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_webusers_webuseractions_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/configuration/WebUsers/WebUserActions.aspx";
            // Only the first construction builds the two-entry dependency array; later instances
            // reuse the stored result.
            if ((@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/WebUsers/WebUserActions.aspx";
                dependencies[1] = "~/configuration/WebUsers/WebUserActions.aspx.cs";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlgroupname() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            
            this.groupname = @__ctrl;

            // Applies the theme skin before ID and CssClass are set, so these two assignments are
            // what the box ends up with.
            @__ctrl.ApplyStyleSheetSkin(this);
            
            @__ctrl.ID = "groupname";
            
            @__ctrl.CssClass = "required";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControladdgroupform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.addgroupform = @__ctrl;
            
            @__ctrl.ID = "addgroupform";
            
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            // Children are added in render order: the label literal, then the text box, then a
            // trailing line break.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <label>Groupname: </label>\r\n    "));
            
            System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.@__BuildControlgroupname();
            
            @__parser.AddParsedSubObject(@__ctrl1);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlchangewebsiteaccessfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.changewebsiteaccessfrm = @__ctrl;
            
            @__ctrl.ID = "changewebsiteaccessfrm";
            // With a render delegate set, the form writes its body through
            // @__Renderchangewebsiteaccessfrm and not through child controls, so it is given no
            // children here.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderchangewebsiteaccessfrm));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds two lists, unused groups and groups with UAC problems, and then writes two
        /// multi-select boxes, a custom entry box, a hidden result field and a refresh button.
        /// </summary>
        private void @__Renderchangewebsiteaccessfrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            @__w.Write("\r\n        ");
            
            List<string> possibleGroups = new List<string>();
            List<string> uacProblems = new List<string>();
            
            // Reads the stored access list, which is expected in the first column of the first
            // row; an empty result makes Rows[0] throw.
            DataTable dt = DB.ExecuteDataset("SELECT WebsiteAccess FROM TsysConfig");
            // Splits on commas and drops empty entries, so a stored value of "Admins,,Users" gives
            // ["Admins", "Users"].
            string[] groupsBefore = dt.Rows[0][0].ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            
            // The scanned lists are used only when both cache entries exist; otherwise the unused
            // list stays empty and the warning below is shown.
            if (Application["foundADgroups"] != null && Application["foundADgroupsproblems"] != null)
            {
                // Copies the cached list so that the removals below don't change the list shared
                // through Application; uacProblems is only read.
                possibleGroups = new List<string>((List<string>)Application["foundADgroups"]);
                uacProblems = (List<string>)Application["foundADgroupsproblems"];
                try
                {
                    // Removes each stored group from the unused list using a case-insensitive
                    // match, so a stored "admins" removes a scanned "Admins". Only the first match
                    // is removed for each stored entry.
                    foreach (string g in groupsBefore)
                    {
                        IEnumerable<string> selGroups = possibleGroups.Where(x => x.ToLower() == g.ToLower());
                        if (selGroups.Any())
                        {
                            possibleGroups.Remove(selGroups.First());
                        }
                    }

                    // Sorts the remaining groups with the default string comparer so the unused
                    // list shows them in order.
                    possibleGroups = possibleGroups.OrderBy(a => a).ToList();
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex);
                }
            }

            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\">\r\n                    <b><img widt" +
                    "h=\"16\" hspace=\"1\" align=\"absbottom\" height=\"16\" alt=\"\" src=\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/group.png\">&nbsp;Unused groups:</b>\r\n                    <br />\r\n                   " +
                    " <select multiple=\"multiple\" id=\"possiblegroups\">\r\n                        ");
            
                            // Each group is HTML-encoded into the title, value and text. data-uac
                            // is 1 only when uacProblems holds the exact, case-sensitive name, and
                            // the page script reads that flag to raise its UAC notice.
                            foreach (string group in possibleGroups)
                            {

            @__w.Write("\r\n                            <option title=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(group));
            
            @__w.Write("\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(group));
            
            @__w.Write("\" data-uac=\"");
            
            @__w.Write(uacProblems.Contains(group) ? 1 : 0);
            
            @__w.Write("\">");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(group));
            
            @__w.Write("</option>    \r\n                        ");
            
                            }
            
            @__w.Write("\r\n                    </select>\r\n                    ");
            
                // Repeats the availability check from above so the warning appears exactly when
                // the scanned lists were not used.
                if (Application["foundADgroups"] == null || Application["foundADgroupsproblems"] == null)
                {

            @__w.Write("\r\n                        <br class=\"clear\"/>\r\n                        <span style=\"color: #ff" +
                    "0000; margin-top: 5px; width: 290px; float: left;\">The website either has insuf" +
                    "ficient permissions to scan ");
            
            // Names the group source according to whether the machine is in a domain.
            @__w.Write(NetUtil.IsInDomain() ? "Active Directory" : "Windows");
            
            @__w.Write(" groups or there are too many groups to be scanned.</span>\r\n                    ");
            
                }

            @__w.Write("\r\n                </td>\r\n                <td>\r\n                    <div style=\"width: 5" +
                    "0px;\">\r\n                        <a id=\"addcf\" class=\"btn\" href=\"#\" style=\"margin-le" +
                    "ft: 11px;\">&#9658;</a>\r\n                        <br>\r\n                        <br>\r\n    " +
                    "                    <a id=\"remcf\" class=\"btn\" href=\"#\" style=\"margin-left: 11p" +
                    "x;\">&#9668;</a>\r\n                    </div>\r\n                </td>\r\n                <" +
                    "td valign=\"top\">\r\n                    <b><img width=\"16\" hspace=\"1\" align=\"absbotto" +
                    "m\" height=\"16\" alt=\"\" src=\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/group.png\">&nbsp;Current groups:</b>\r\n                    <br />\r\n                " +
                    "    <select multiple=\"multiple\" id=\"currentgroups\">\r\n                        ");
            
                            // Current groups are written in their stored order; the client script
                            // sorts them only after an add.
                            foreach (string s in groupsBefore) {

            @__w.Write("\r\n                            <option title=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s));
            
            @__w.Write("\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s));
            
            @__w.Write("\" data-uac=\"");
            
            @__w.Write(uacProblems.Contains(s) ? 1 : 0);
            
            @__w.Write("\">");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s));
            
            @__w.Write("</option>    \r\n                        ");
            
                            }
            
            @__w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        " +
                    "</table>\r\n        <div style=\"margin-top: 10px;\">\r\n            <b><img width=\"16\" " +
                    "hspace=\"1\" align=\"absbottom\" height=\"16\" alt=\"\" src=\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            // The hidden selectedgroups field starts empty, and setSelectedGroups fills it as soon
            // as the page is ready. Current options "A" and "B" give the value "A,B", which is the
            // same comma format that is split above.
            @__w.Write("images/user-edit.png\">&nbsp;Custom user or group:</b>\r\n            <br />\r\n         " +
                    "   <input type=\"text\" id=\"customgroup\" style=\"width: 300px; margin-top: 5px;\"/>\r\n   " +
                    "         <a href=\"#\" id=\"addcustomgroup\" class=\"btn\" style=\"margin-left: 7px; mar" +
                    "gin-top: 4px;\">Add</a>\r\n        </div>\r\n        <input type=\"hidden\" id=\"selectedgr" +
                    "oups\" name=\"selectedgroups\" value=\"\"/>\r\n        <a href=\"#\" id=\"refreshadgroups\" " +
                    "style=\"float: right; margin-top: -25px;\" class=\"btn\" title=\"Refresh AD Groups\">Refre" +
                    "sh AD Groups</a>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_webusers_webuseractions_aspx @__ctrl) {
            
            @__ctrl.ResponseEncoding = "utf-8";

            @__ctrl.EnableViewState = false;
            
            @__ctrl.EnableEventValidation = false;
            
            this.InitializeCulture();
            
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControladdgroupform();
            
            // Adding the forms as parsed children puts them in the page's control tree even though
            // the page's render delegate decides which of them is written.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(@__ctrl1);
            
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlchangewebsiteaccessfrm();
            
            @__parser.AddParsedSubObject(@__ctrl2);
            
            // Once this delegate is set, the children are not rendered automatically; each one is
            // written only when @__Render__control1 calls RenderControl on it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the page body for the current request: it sets no-cache headers, then renders one
        /// fragment according to Request["action"]. A postback, or any other action value, writes
        /// nothing more.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
        // These three headers ask browsers and proxies not to cache the fragment, so reopening the
        // dialog loads fresh group lists.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        
        // Request["action"] looks through the query string, form, cookies and server variables in
        // turn, and the match is exact and case-sensitive.
        if (Request["action"] == "addGroup" && !IsPostBack)
        {
            // Renders the add-group form on its own, with no style or script.
            addgroupform.RenderControl(@__w);
            @__w.Write("\r\n\r\n\r\n");
        }
        else if(Request["action"] == "changewebsiteaccess" && !IsPostBack)
        {

            // Writes the styles and the script for the access editor. The arrow buttons move
            // selected options between the two boxes, re-sort the target by text and keep the
            // moved items selected. setSelectedGroups joins every current value into the hidden
            // field and, after an add of flagged items, lists them in a UAC notice. Each handler
            // is removed with off before on, so loading the fragment again doesn't attach it
            // twice.
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        #changewebsiteaccessfrm select {\r\n            " +
                    "list-style: none;\r\n            width: 300px;\r\n            height: 380px;\r\n         " +
                    "   overflow-y: auto;\r\n            overflow-x: hidden;\r\n            padding: 6px;" +
                    "\r\n            margin: 10px 0px 0px 0px;\r\n            border-radius: 5px;\r\n        }" +
                    "\r\n        #changewebsiteaccessfrm select option {\r\n            width: 280px;\r" +
                    "\n            float: left;\r\n            white-space: nowrap;\r\n            word-bre" +
                    "ak: break-all;\r\n            word-wrap: break-word;\r\n            text-overflow: ell" +
                    "ipsis;\r\n            overflow: hidden;\r\n        }\r\n    </style>\r\n    <script type" +
                    "=\"text/javascript\">\r\n        var uacinfo = false;\r\n        $(document).ready(func" +
                    "tion () {\r\n            setSelectedGroups();\r\n        });\r\n\r\n        $(\"#changewebs" +
                    "iteaccessfrm #addcf\").off(\"click\");\r\n        $(\"#changewebsiteaccessfrm #addcf\").on" +
                    "(\"click\", function (event) {\r\n            event.preventDefault();\r\n\r\n            $" +
                    "(\"#possiblegroups option:selected\").each(function () {\r\n                $(this).at" +
                    "tr(\'data-selected\', \'1\');\r\n                if ($(this).attr(\'data-uac\') === \'1" +
                    "\') uacinfo = true;\r\n            });\r\n\r\n            $(\"#changewebsiteaccessfrm #pos" +
                    "siblegroups option:selected\").appendTo(\"#currentgroups\");\r\n\r\n            var optio" +
                    "ns = $(\'#changewebsiteaccessfrm #currentgroups option\');\r\n            var arr = o" +
                    "ptions.map(function (_, o) { return { t: $(o).text(), v: o.value, tt: $(o).attr(\'t" +
                    "itle\'), sel: $(o).attr(\'data-selected\'), uac: $(o).attr(\'data-uac\') }; }).get();" +
                    "\r\n            arr.sort(function (o1, o2) { return o1.t > o2.t ? 1 : o1.t < o2.t ? " +
                    "-1 : 0; });\r\n            options.each(function (i, o) {\r\n                o.valu" +
                    "e = arr[i].v;\r\n                $(o).text(arr[i].t);\r\n                $(o).attr(\'tit" +
                    "le\', arr[i].tt);\r\n                $(o).attr(\'data-selected\', arr[i].sel);\r\n      " +
                    "          $(o).attr(\'data-uac\', arr[i].uac);\r\n            });\r\n\r\n            $(\"#" +
                    "currentgroups option\").prop(\"selected\", false);\r\n            $(\"#currentgroups o" +
                    "ption[data-selected=\'1\']\").prop(\"selected\", true).removeAttr(\'data-selected\');\r\n" +
                    "\r\n            setSelectedGroups();\r\n        });\r\n        $(\"#changewebsiteaccessfrm " +
                    "#remcf\").off(\"click\");\r\n        $(\"#changewebsiteaccessfrm #remcf\").on(\"click\", f" +
                    "unction (event) {\r\n            event.preventDefault();\r\n\r\n            $(\"#currentgro" +
                    "ups option:selected\").each(function () {\r\n                $(this).attr(\'data-select" +
                    "ed\', \'1\');\r\n            });\r\n\r\n            $(\"#changewebsiteaccessfrm  #currentgr" +
                    "oups option:selected\").appendTo(\"#possiblegroups\");\r\n\r\n            var options = $" +
                    "(\'#changewebsiteaccessfrm  #possiblegroups option\');\r\n            var arr = option" +
                    "s.map(function (_, o) { return { t: $(o).text(), v: o.value, tt: $(o).attr(\'title\')" +
                    ", sel: $(o).attr(\'data-selected\'), uac: $(o).attr(\'data-uac\') }; }).get();\r\n      " +
                    "      arr.sort(function (o1, o2) { return o1.t > o2.t ? 1 : o1.t < o2.t ? -1 : 0; "+
                    "});\r\n            options.each(function (i, o) {\r\n                o.value = arr[i].v" +
                    ";\r\n                $(o).text(arr[i].t);\r\n                $(o).attr(\'title\', arr[i].t" +
                    "t);\r\n                $(o).attr(\'data-selected\', arr[i].sel);\r\n                $(o)" +
                    ".attr(\'data-uac\', arr[i].uac);\r\n            });\r\n\r\n            $(\"#possiblegroups " +
                    "option\").prop(\"selected\", false);\r\n            $(\"#possiblegroups option[data-sele" +
                    "cted=\'1\']\").prop(\"selected\", true).removeAttr(\'data-selected\');\r\n\r\n            setS" +
                    "electedGroups();\r\n        });\r\n\r\n        function setSelectedGroups() {\r\n          " +
                    "  var dafields = \'\';\r\n            var uacprobs = \'\';\r\n            $(\'#currentgr" +
                    "oups option\').each(function () {\r\n                if (dafields != \'\') dafields +=" +
                    " \',\';\r\n                dafields += $(this).val();\r\n                if ($(this).a" +
                    "ttr(\'data-uac\') === \'1\') {\r\n                    uacprobs += \'<ul style=\"padding:" +
                    " 0px;\">\' + $(this).html() + \'</ul>\';\r\n                }\r\n            });\r\n       " +
                    "     $(\'#selectedgroups\').val(dafields);\r\n            $(\'#changemembersfrm\').remov" +
                    "eAttr(\'data-selected\');\r\n            if (uacinfo && uacprobs != \'\') CustomAlert(\'" +
                    "These groups might not be accessible when UAC is enabled: <br/><ul>\' + uacprobs + \'" +
                    "</ul>.\', \'Info\', \'info\');\r\n            uacinfo = false;\r\n        }\r\n\r\n        $(doc" +
                    "ument).off(\'click\', \'#changewebsiteaccessfrm #addcustomgroup\');\r\n        $(documen" +
                    "t).on(\'click\', \'#changewebsiteaccessfrm #addcustomgroup\', function (e) {\r\n          " +
                    "  e.preventDefault();\r\n            if (htmlEncode($(\'#customgroup\').val()) != \'\') " +
                    "{\r\n                $(\"#currentgroups option\").prop(\"selected\", false);\r\n            " +
                    "    $(\'#changewebsiteaccessfrm #currentgroups\').append(\'<option value=\"\' + htmlEncod" +
                    "e($(\'#customgroup\').val()) + \'\" title=\"\' + htmlEncode($(\'#customgroup\').val()) + " +
                    "\'\" data-selected=\"1\">\' + htmlEncode($(\'#customgroup\').val()) + \'</option>\');\r\n    " +
                    "            $(\"#currentgroups option[data-selected=\'1\']\").prop(\"selected\", true).r" +
                    "emoveAttr(\'data-selected\');\r\n                $(\'#customgroup\').val(\'\');\r\n        " +
                    "        setSelectedGroups();\r\n            }\r\n        });\r\n\r\n        $(document).off" +
                    "(\'click\', \'#refreshadgroups\');\r\n        $(document).on(\'click\', \'#refreshadgroups" +
                    "\', function (e) {\r\n            e.preventDefault();\r\n            ShowLoading();\r\n     " +
                    "       $.post(\"");
            
            // The refresh request posts to this same page with action=refreshadgroups. The script
            // expects a JSON reply with Error and Emsg, and removes the refresh button after any
            // reply.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=refreshadgroups\", functi" +
                    "on (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Er" +
                    "ror) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                else CustomAlert(" +
                    "\'Re-open this dialog to see updated groups.\', \'Info\', \'info\');\r\n                " +
                    "$(\'#refreshadgroups\').remove();\r\n                HideLoading();\r\n            });\r\n" +
                    "        });\r\n\r\n        function ShowLoading() {\r\n            $(\"#loadingDialogx\")" +
                    ".show();\r\n            $(\"#loadingDialog2x\").show();\r\n        }\r\n        function H" +
                    "ideLoading() {\r\n            $(\"#loadingDialogx\").hide();\r\n            $(\"#loadingD" +
                    "ialog2x\").hide();\r\n        }\r\n    </script>\r\n    <div id=\'loadingDialogx\' class=" +
                    "\'ui-widget-overlay\' style=\'position:fixed;text-align: center; width: 100%; height: " +
                    "100%; z-index: 1001; display: none;\'></div>\r\n    <div id=\'loadingDialog2x\' style=" +
                    "\'padding: 5px;border: 1px solid black; background-color: white;color: black; font-s" +
                    "ize: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;\'><img style=" +
                    "\'float:left;margin-right:5px;\' src=\'");
            
            // The prefix puts the loading image under the site path, as it does for the group
            // images.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/loading.gif\' /><div style=\'float:left;\'>Refreshing ...</div></div>" +
                    "\r\n    ");
            
            // The style and script are written before the form, so the script's bindings come
            // before the elements they target. The ready handler fills the hidden field once the
            // form exists.
            changewebsiteaccessfrm.RenderControl(@__w);
            @__w.Write("\r\n");

        }
        
        }
        
    /// <summary>
    /// The base initialization runs first; then the control tree is built and the stored file
    /// dependencies are attached to this instance.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(@__fileDependencies);
    }
    
	/// <summary>
	/// Returns a constant, so every instance reports the same type hash.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public override int GetTypeHashCode() {
		return 1532867920;
	}
	
/// <summary>
/// Hands the request to the base page pipeline, which raises Page_Load and then renders through the
/// delegates set above.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
}
}

namespace __ASP {
    using ASP;

    
    // Factory
    
    internal class FastObjectFactory_app_web_tc4q5wvb {
        
        /// <summary>
        /// The private constructor permits no instances; only the static creator methods are used.
        /// </summary>
        private FastObjectFactory_app_web_tc4q5wvb() {
        }
        
        /// <summary>
        /// Creates the Default.aspx page through BuildManager from its virtual path, typed as Page.
        /// </summary>
        private static object Create_ASP_configuration_webusers_default_aspx() {
            return global::System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/configuration/WebUsers/Default.aspx", typeof(global::System.Web.UI.Page));
        }
        
        /// <summary>
        /// Constructs this page type directly, so the constructor's one-time dependency setup runs
        /// on the first call.
        /// </summary>
        private static object Create_ASP_configuration_webusers_webuseractions_aspx() {
            return new ASP.configuration_webusers_webuseractions_aspx();
        }
    }
}
