/*
 * Renders the Software Authorization page through the Software.master master page. The page has
 * two parts: a server-paged software table whose rows arrive by Ajax from AuthorActions.aspx, and
 * a table of allowed Active-X GUIDs read from the database during each render. Each of the two
 * content templates is only a render delegate that writes literal HTML, script and styles, with
 * PathPrefix() joined into image and link paths. The permission check is called at the start of
 * the head content's rendering. The constructor builds a five-entry dependency list once, and
 * FrameworkInitialize builds the tree, registers the list and turns on input validation.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    ///software_authorization_default_aspx 的類別
    ///</summary>
    /// <remarks>
    ///* Automatically generated class.
    ///* Do not modify.
    ///</remarks>
    public class software_authorization_default_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Shared by all instances. It is set once the first constructor call has stored the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the five-path dependency list after the first instance is constructed, and each
        /// FrameworkInitialize call registers it.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///取得以及設定網頁要求使用的 DefaultProfile 物件
        ///</summary>
        /// <remarks>
        ///取得且設定一個 DefaultProfile 物件提供給這個網頁所需的格式使用
        ///</remarks>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request context's profile to DefaultProfile. A profile of another type
                // makes the cast throw InvalidCastException.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///自動事件的連結
        ///</summary>
        protected override bool SupportAutoEvents {
            get {
                // Returning false stops the framework from wiring Page_Load-style methods by name;
                // this class defines no such methods.
                return false;
            }
        }


        /// <summary>
        ///取得這個應用程式個體的 Global_asax
        ///</summary>
        protected global_asax ApplicationInstance {
            get {
                // Casts the request's application object to global_asax. Any other type makes the
                // cast throw.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///__BuildControlContent1 method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            // The HeadContent container gets no child controls, only this delegate, so its output
            // is exactly what __RenderContent1 writes.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent1));
        }

        /// <summary>
        /// Writes the head content: the permission check, the title, a jQuery ready script and a
        /// style block. In the script, row links of class approvedaction post {val: rel, rowid: the
        /// row's id} to their own href and replace the link's parent with the JSON reply. On
        /// failure they show the response text in an alert. Calling off before on keeps each redraw
        /// from adding another click handler.
        /// </summary>
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n      ");

            #line 1
             // Called after only leading whitespace has been written. It is this page's only role
             // check and uses the same ManageSoftware permission as the Page_Load of both action
             // pages.
             LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageSoftware); 

            #line default
            #line hidden
            // The script turns #tblsoftware into a server-side DataTable fed by
            // AuthorActions.aspx?action=getsoftware, 100 rows per page, sorted on column 3 (Total)
            // descending. Each request sends save from window.save. An ADNResults click confirms
            // using the count in window.itotal, sets save to the button's rel, refilters so one
            // request carries it, and then clears it. Column filters use their header cell's
            // index, so search_2 filters column 2, Publisher. The page shown is ceil(start /
            // length) + 1: start 200 with length 100 gives 3, and page 1 shows blank.
            __w.Write("  \r\n  <title>Software Authorization | Software</title>\r\n    \r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n            window.save = undefined;\r\n            var height = $(window).height() - 185;\r\n            $(\"#softtablewrap\").height(height);\r\n            //set menu act\r\n            $(\"#navigationLeft a#author\").addClass(\"active\");\r\n            var table = $(\"#tblsoftware\").dataTable({\r\n                \"sDom\": '<\"top\"ilp>rt',\r\n                \"bSortCellsTop\": true,\r\n                \"bProcessing\": true,\r\n                \"iDisplayLength\": 100,\r\n                \"bServerSide\": true,\r\n                \"sAjaxSource\": \"AuthorActions.aspx?action=getsoftware\",\r\n                \"bScrollCollapse\": false,\r\n                \"aaSorting\": [[3, \"desc\"]],\r\n                \"aLengthMenu\": [[100, 250, 1000, -1], [100, 250, 1000, \"All\"]],\r\n                //\"bStateSave\": true, //cookie for saving state\r\n                \"fnServerParams\": function (aoData) { aoData.push({ \"name\": \"save\", \"value\": window.save }); },\r\n                \"fnRowCallback\": function (nRow, aData, iDisplayIndex, iDisplayIndexFull) {\r\n                    //Other links\r\n                    $(nRow).off('click', \"a.approvedaction\"); //clear fix\r\n                    $(nRow).on('click', \"a.approvedaction\", function (event) {\r\n                        event.preventDefault();\r\n                        //var ret = GetSubmitJSONrow(this, this.rel);\r\n                        var from = this;\r\n                        var row = $(this).closest(\"tr\").get(0);\r\n                        var ret = { \"val\": this.rel, \"rowid\": row.id };\r\n                        $.post(from.href, ret, function (data) {\r\n                            $(from).parent().html(data); //TODO: INJECTION fix\r\n\r\n\r\n\r\n\r\n                        }, \"json\").fail(function (xhr, status, error) {\r\n                            alert(xhr.responseText);\r\n                        });\r\n                    });\r\n                }, \"fnInitComplete\": function () {\r\n                    $(\"#tblsoftware_next\").before(\"<span class='paginate_enabled_next' id='dtpagenr'> </span>\");\r\n\r\n\r\n                }, \"fnInfoCallback\": function (oSettings, iStart, iEnd, iMax, iTotal, sPre) {\r\n                    window.itotal = iTotal;\r\n                    var page = Math.ceil(oSettings._iDisplayStart / oSettings._iDisplayLength) + 1;\r\n                    if (page == \"1\") $(\"#dtpagenr\").text(\" \");\r\n                    else $(\"#dtpagenr\").text(page);\r\n\r\n                    //  $(\"#dtpagenr\").removeClass(\"paginate_disabled_next\");\r\n                    $(\"#dtpagenr\").prop(\"class\", \"paginate_enabled_next\");\r\n\r\n\r\n                    return \"Showing \" + iStart + \" to \" + iEnd + \" of \" + iTotal;\r\n                }\r\n            });\r\n            $(\".colsearch\").on(\"keyup\", function (parameters) { table.fnFilter(this.value, $(this).parent().index()); });\r\n            $(\".colsearchselect\").on(\"change\", function (parameters) { table.fnFilter(this.value, $(this).parent().index()); });\r\n\r\n            $(\".ADNResults\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                var adn = this.rel;\r\n\r\n                CustomConfirmdialog(\"Are you sure you want to \" + adn + \" \" + window.itotal + \" items?\", function (data) {\r\n                    if (data) {\r\n                        window.save = adn;\r\n                        table.fnFilter($(\"#tblsoftware_filter input\").val() != undefined ? $(\"#tblsoftware_filter input\").val() : \"\");\r\n                        window.save = undefined;\r\n                    }\r\n                });\r\n            });\r\n\r\n\r\n            $(\"#tblsoftware_previous\").html('<img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"");

            #line 96 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            // The prefix is joined directly to the relative image path that follows, here
            // css/images/back_enabled.png inside a quoted script string. Every image and link on
            // this page uses the same pattern.
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // The next button is rebuilt the same way with forward_enabled.png. Both buttons then
            // get the prevbtn and nextbtn classes styled below.
            __w.Write("css/images/back_enabled.png\">&nbsp;Previous');\r\n            $(\"#tblsoftware_next\").html('Next&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"");

            #line 97 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // The rest of the script wires #edittblSafeguid to ActivexActions.aspx through
            // MakeConfigtablesArray with bUsesStringAsId set. After an insert it sets the new
            // row's id to returnValues[1], then moves the table's info line above the table. The
            // style block that follows only lays out the paging buttons, the processing box and
            // the column alignment.
            __w.Write("css/images/forward_enabled.png\">');\r\n            $(\"#tblsoftware_previous\").addClass('prevbtn');\r\n            $(\"#tblsoftware_next\").addClass('nextbtn');\r\n\r\n            window.tables = MakeConfigtablesArray(\"#edittblSafeguid\", \"ActivexActions.aspx\", undefined, undefined, function (id, method, returnValues, row) {\r\n                if (method == \"insert\")\r\n                    $(row).attr(\"id\", returnValues[1]);\r\n\r\n            }, undefined, {\"bUsesStringAsId\": true});\r\n            $('#edittblSafeguid').before($('#edittblSafeguid_info'));\r\n            $('#edittblSafeguid_info').css('margin-bottom', '5px').after('<br class=\"clear\"/>');\r\n        });           //end doc ready\r\n \r\n    </script>\r\n    <style type=\"text/css\">\r\n        #dtpagenr \r\n        {\r\n            width: 20px;            \r\n            width: 20px;            \r\n        }\r\n        #tblsoftware_info {\r\n            padding-top: 10px;\r\n        }\r\n        #tblsoftware_previous, #tblsoftware_next {\r\n            text-decoration: none;\r\n           -moz-border-bottom-colors: none;\r\n            -moz-border-left-colors: none;\r\n            -moz-border-right-colors: none;\r\n            -moz-border-top-colors: none;\r\n            background-color: #F5F5F5;\r\n            background-image: -moz-linear-gradient(center top , #FFFFFF, #E6E6E6);\r\n            background-repeat: repeat-x;\r\n            border-color: #CCCCCC #CCCCCC #BBBBBB;\r\n            border-image: none;\r\n            border-radius: 4px 4px 4px 4px;\r\n            border-style: solid;\r\n            border-width: 1px;\r\n            box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);\r\n            cursor: pointer;\r\n            display: inline-block;\r\n            font-size: 12px;\r\n            line-height: 14px;\r\n            margin-bottom: 0;\r\n            outline: medium none !important;\r\n            padding: 4px 5px 3px 6px;\r\n            position: relative;\r\n            text-align: center;\r\n            text-shadow: 0 1px 1px rgba(255, 255, 255, 0.75);\r\n            vertical-align: middle;\r\n            white-space: nowrap;\r\n            font-weight: bold;\r\n            margin-top: -4px;\r\n        }\r\n    \r\n        #tblsoftware_previous img, #tblsoftware_next img {\r\n            margin-top: -9px;\r\n            margin-top: -1px \\9;\r\n            *margin-top: 0px;\r\n        }\r\n    \r\n        . ie10 #tblsoftware_next img, . ie10 #tblsoftware_previous img {\r\n            margin-top: -1px;\r\n\t    }\r\n    \r\n        #tblsoftware_previous:hover, #tblsoftware_next:hover {\r\n            background-color: #E6E6E6;\r\n            -moz-transition: background-position 0.1s linear 0s;\r\n            background-color: #E6E6E6;\r\n            background-position: 0 -15px;\r\n            color: #333333;\r\n            text-decoration: none;\r\n        }\r\n    \r\n        #tblsoftware_previous.disabled, #tblsoftware_next.disabled {\r\n            background-color: #E6E6E6;\r\n            background-image: none;\r\n            box-shadow: none;\r\n            cursor: default;\r\n            opacity: 0.65;\r\n            color: #808080;\r\n        }\r\n    \r\n        #tblsoftware_previous.disabled:hover, #tblsoftware_next.disabled:hover {\r\n            color: #555;\r\n            cursor: default;\r\n        }\r\n\r\n        #tblsoftware_previous.disabled, #tblsoftware_next.disabled {\r\n            background-color: #E6E6E6;\r\n            background-image: none;\r\n            box-shadow: none;\r\n            cursor: default;\r\n            opacity: 0.65;\r\n            color: #808080;\r\n        }\r\n    \r\n        #tblsoftware_previous.disabled:hover, #tblsoftware_next.disabled:hover {\r\n            color: #555;\r\n            cursor: default;\r\n        }\r\n\r\n        .paginate_enabled_previous, .paginate_enabled_next {\r\n            color: #111111 !important;\r\n            height: auto;\r\n        }\r\n\r\n    .paginate_enabled_previous, .paginate_enabled_next {\r\n        color: #111111 !important;\r\n        height: auto;\r\n    }\r\n\r\n\r\n.dataTables_processing {\r\n    background-color: white;\r\n    border: 1px solid #DDDDDD;\r\n    color: #999999;\r\n    font-size: 14px;\r\n    height: 30px;\r\n    width: 250px;   \r\n    position: fixed;  /**/  \r\n    margin-left: -125px;\r\n    margin-top: -15px;\r\n    padding: 14px 0 2px;    \r\n    text-align: center;\r\n    top: 50%;\r\n    left: 50%;\r\n    \r\n}\r\n.dataTables_info\r\n{\r\n    float: left;  \r\n    \r\n}\r\n.dataTables_paginate {\r\n      float: right;\r\n    margin-right: 30%;   \r\n}\r\n  .dataTables_info {\r\n            display: block;\r\n            visibility: visible;\r\n        }\r\n.dataTables_length \r\n{\r\n    float: right;\r\n            \r\n        }\r\n#tblsoftware_wrapper div.top {\r\n    width: 90%;\r\n    float: left;\r\n    padding-bottom: 5px;\r\n}\r\n\r\n#tblsoftware {\r\n    border-top: none;\r\n}\r\n#tblsoftware tr td:nth-child(5){ \r\n\r\n    padding-left: 45px;\r\n}#tblsoftware tr td:nth-child(4){\r\n\r\n     text-align: right;\r\n}\r\n.dataTables_filter {\r\n    display: none;\r\n}\r\n\r\n\r\n#tblsoftware {\r\n    border: none;\r\n}\r\n#contentSite {\r\n    padding-bottom: 0px;\r\n    margin-bottom: 0px;\r\n}\r\n.dataTables_wrapper {\r\n\r\n}\r\n\r\n.paginate_disabled_previous,.paginate_disabled_next {\r\n     color: #999999!important;\r\n}\r\n\r\n    /*\r\n     * Pagination\r\n     */\r\n    .dataTables_paginate {\r\n\t    float: right;\r\n\t    text-align: right;\r\n    }\r\n\r\n    /* Two button pagination - previous / next */\r\n\r\n    .paginate_enabled_previous,\r\n    .paginate_enabled_next {\r\n\t    height: 14px;\r\n\t    float: left;\r\n\t    cursor: pointer;\r\n\t    *cursor: hand;\r\n\t    color: #111 !important;\r\n    }\r\n    .paginate_disabled_previous,\r\n    .paginate_disabled_next {  \r\n\t    float: left;\r\n\t    cursor: pointer;\r\n\t    *cursor: hand;\r\n\t    color: #b3b3b3 !important;\r\n        visibility: hidden;   \r\n    }\r\n\r\n    .paginate_disabled_previous:hover,\r\n    .paginate_enabled_previous:hover,\r\n    .paginate_disabled_next:hover,\r\n    .paginate_enabled_next:hover {\r\n\t    text-decoration: none !important;\r\n    }\r\n    .paginate_disabled_previous:active,\r\n    .paginate_enabled_previous:active,\r\n    .paginate_disabled_next:active,\r\n    .paginate_enabled_next:active {\r\n\t    outline: none;\r\n    }\r\n\r\n    .paginate_disabled_previous,\r\n    .paginate_disabled_next {\r\n\t    color: #666 !important;\r\n    }\r\n    .paginate_disabled_previous,\r\n    .paginate_enabled_previous {\r\n\t    padding-left: 23px;\r\n    }\r\n    .paginate_disabled_next,\r\n    .paginate_enabled_next {\r\n\t    padding-right: 23px;\r\n\t    margin-left: 10px;\r\n    }\r\n    </style>\r\n");
        }

        /// <summary>
        ///__BuildControlContent2 method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            // Like the head content, the MainContent container gets only a render delegate and no
            // child controls.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Writes the main content. It starts with the bulk action buttons and an empty
        /// #tblsoftware that the head script fills. It ends with the allowed Active-X section,
        /// whose rows come from a database query run during this render.
        /// </summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n     <div class=\"configbartop\">Software Authorization <a href=\"http://www.ralvorix.com/kb/116/marking-software-and-add-ons-as-authorized.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");

            #line 550 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help" +
                    "</a></div>\r\n    <div class=\"content\">\r\n        <div id=\"softtablewrap\">\r\n        " +
                    "    <a class=\"btn ADNResults\" rel=\"approve\" href=\"#\"><img src=\"");

            #line 553 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // The rel values approve, deny and unrate on the three ADNResults buttons are what the
            // head script copies into window.save and sends as the save parameter.
            __w.Write("images/ok.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Approve all result" +
                    "s</a>&nbsp;&nbsp;        <a class=\"btn ADNResults\" rel=\"deny\" href=\"#\"><img src=\"../../i" +
                    "mages/nok.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Deny all resul" +
                    "ts</a>\r\n        &nbsp;&nbsp;        <a class=\"btn ADNResults\" rel=\"unrate\" href=\"#\"><im" +
                    "g src=\"");

            #line 554 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // The header has two rows. The first holds titles for the five columns: OS, Name,
            // Publisher, Total and Approved. The second is a filter row whose controls sit at the
            // same indexes: the text boxes filter columns 1 and 2, and the select filters column 4
            // with approved, denied or neutral. Its empty option sends an empty filter. The body
            // stays empty for the Ajax rows.
            __w.Write("images/neutral.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Unrate all r" +
                    "esults</a>\r\n            <br class=\"clear\"/>\r\n            <br />\r\n        <table c" +
                    "lass=\"configtable\" id=\"tblsoftware\" width=\"90%\">\r\n            <thead>\r\n            " +
                    "    <tr>\r\n                    <th class=\"lock\" title=\"OSType\" width=\"16\">OS</th>\r\n  " +
                    "                  <th title=\"softwareName\" width=\"500\">Name</th>\r\n                   " +
                    " <th title=\"SoftwarePublisher\" width=\"200\">Publisher</th>\r\n                       <" +
                    "th class=\"lock\" title=\"total\" width=\"16\" style=\"horiz-align: right;\">Total</th>\r\n  " +
                    "                  <th class=\"lock\" title=\"Approved\" width=\"16\" style=\"horiz-align: cen" +
                    "ter;\">Approved</th>\r\n                  \r\n                </tr>\r\n               " +
                    " <tr>\r\n                    <th></th>\r\n                    <th><input type=\"text\" id=" +
                    "\"search_1\" class=\"colsearch\" style=\"width: 100%\" /></th>\r\n                    <th>" +
                    "<input type=\"text\" id=\"search_2\" class=\"colsearch\" style=\"width: 100%\" /></th>\r\n   " +
                    "                  <th></th>\r\n                    <th width=\"16\"><select class=\"col" +
                    "searchselect\"><option></option><option value=\"approved\">Approved</option><option valu" +
                    "e=\"denied\">Denied</option><option value=\"neutral\">Neutral</option></select></th>\r\n    " +
                    "               \r\n                </tr>\r\n            </thead>\r\n            <tbody>\r" +
                    "\n            </tbody>\r\n            <tfoot>\r\n            </tfoot>\r\n        </table>\r" +
                    "\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br class=\"clear\"/>\r\n   " +
                    " <div class=\"clear\"></div>\r\n          \r\n    <div class=\"configbar\">Allowed Active-X" +
                    " Controls <a href=\"http://www.ralvorix.com/kb/116/marking-software-and-add-ons-as-aut" +
                    "horized.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");

            #line 583 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help" +
                    "</a></div>\r\n    <div class=\"content\">\r\n        This information is used in the \"IE: " +
                    "unauthorized ActiveX control\" report.<br /><br />\r\n\r\n        <a href=\"");

            #line 586 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // This link requests ActivexActions.aspx with action=frmaddactivex, the one action for
            // which that page renders its GUID and Remark form. Its rel holds the id of the
            // edittblSafeguid table below.
            __w.Write("Software/Authorization/ActivexActions.aspx?action=frmaddactivex\" class=\"btn AddForm\" " +
                    "title=\"Add allowed active-X\" rel=\"edittblSafeguid\"><img src=\"");

            #line 586 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add allowed A" +
                    "ctive-X</a><br />\r\n\r\n            \r\n        <br class=\"clear\"/>\r\n\r\n        <table" +
                    " id=\"edittblSafeguid\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\">\r\n           " +
                    " <thead>\r\n                <tr>\r\n                    <th width=\"16\">&nbsp;</th>\r\n    " +
                    "                <th>Active-X GUID</th>\r\n                    <th>Remark</th>\r\n      " +
                    "              <th width=\"16\"></th>\r\n                </tr>\r\n            </thead>\r\n  " +
                    "          <tbody>\r\n                ");

            #line 600 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            // Runs on every render with no parameters and loads all rows and columns of
            // tblSafeguids. An empty result leaves only the dummy row below.
            System.Data.DataTable safeguids = LS.DB.ExecuteDataset("SELECT * FROM tblSafeguids");

            #line default
            #line hidden
            
            #line 600 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            // Each database row becomes one table row whose id is its guid, which fits the
            // bUsesStringAsId option passed to MakeConfigtablesArray.
            foreach (System.Data.DataRow row in safeguids.Rows) {

            #line default
            #line hidden
            __w.Write("\r\n                <tr id=\"");

            #line 601 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            // Values are HTML-encoded before going into the id attribute and cells, so a remark
            // such as a<b is written as a&lt;b. A DBNull value becomes an empty string through
            // ToString. A result without a guid or Remark column throws when the row is indexed.
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["guid"].ToString()));

            #line default
            #line hidden
            __w.Write("\">\r\n                  <td ><img src=\"");

            #line 602 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // The cells carry axis names guid and Remark, matching the form's fields. The guid
            // cell uses the same required class as the form's guid box.
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" /></td>\r\n                    <td clas" +
                    "s=\"required\" axis=\"guid\">");

            #line 603 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["guid"].ToString()));

            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td axis=\"Remark\">");

            #line 604 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["Remark"].ToString()));

            #line default
            #line hidden
            __w.Write("</td>\r\n\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=" +
                    "\"deltblSafeguid\" class=\"table-action-deletelink\"><img src=\"");

            #line 606 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n                ");

            #line 608 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            }

            #line default
            #line hidden
            // After the loop, one row of class dummy is always written, with the same four cells
            // but empty guid and Remark values.
            __w.Write("\r\n                <tr class=\"dummy\">\r\n                  <td><img src=\"");

            #line 610 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" /></td>\r\n                    <td clas" +
                    "s=\"required\" axis=\"guid\"></td>\r\n                     <td axis=\"Remark\"></td>\r\n    " +
                    "                <td style=\"text-align: center;\"><a href=\"#\" rel=\"deltblSafeguid\" clas" +
                    "s=\"table-action-deletelink\"><img src=\"");

            #line 612 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n            </tbody>\r\n  " +
                    "      </table>\r\n    </div>\r\n\r\n    <br class=\"clear\"/>\r\n    <br class=\"clear\"/>" +
                    "\r\n");

        }

        /// <summary>
        ///__BuildControlTree method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(software_authorization_default_aspx __ctrl) {

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            // The title is set to empty here; the head content writes its own title element
            // instead.
            __ctrl.Title = "";

            #line default
            #line hidden

            #line 3 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            // Content is placed through Software.master, whose placeholders must be named
            // HeadContent and MainContent to match the AddContentTemplate calls below.
            __ctrl.MasterPageFile = "~/Software/Software.master";

            #line default
            #line hidden

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __ctrl.ResponseEncoding = "utf-8";

            #line default
            #line hidden

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            // View state and event validation are off here too, as on the two action pages this
            // page calls.
            __ctrl.EnableViewState = false;

            #line default
            #line hidden

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\Default.aspx"
            __ctrl.EnableEventValidation = false;

            #line default
            #line hidden
            this.InitializeCulture();
            // Each template only hands its container a render delegate when the master page's
            // placeholder instantiates it, so no server controls exist inside either content area.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        ///FrameworkInitialize 方法
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so later reads of the form, query string and cookies
            // are checked for markup-like input.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        ///GetTypeHashCode 方法
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1987020559;
        }
        
        /// <summary>
        ///ProcessRequest 方法
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        ///建構函數
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public software_authorization_default_aspx() {
            this.AppRelativeVirtualPath = "~/Software/Authorization/Default.aspx";
            if ((global::ASP.software_authorization_default_aspx.@__initialized == false)) {
                string[] dependencies;
                // Five dependencies are tracked: the page itself plus main.master, Software.master
                // and their code files.
                dependencies = new string[5];
                dependencies[0] = "~/Software/Authorization/Default.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Software/Software.master";
                dependencies[4] = "~/Software/Software.master.cs";
                global::ASP.software_authorization_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.software_authorization_default_aspx.@__initialized = true;
            }
        }
    }
}

#pragma warning restore 1591
