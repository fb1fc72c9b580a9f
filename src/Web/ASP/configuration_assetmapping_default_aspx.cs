/*
 * Renders the asset mapping configuration page as an ASP.NET page class that derives from
 * Configuration_AssetMapping_Default and fills two content placeholders of its master page.
 * FrameworkInitialize builds the control tree, which registers two template builders. When the
 * framework instantiates those builders, each one sets its control to render through a method that
 * writes markup straight to the response. The head content carries the browser script that drives
 * the SNMP OID table through AJAX calls to AssetMappingActions.aspx and getJson.aspx. The main
 * content writes one table row per asset type from data held by the base class. File dependencies
 * are computed once per type in the constructor and attached to each instance during
 * initialization, so construction must come before FrameworkInitialize.
 */
namespace ASP {
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    using System.Data;
    using System.Linq;


    /// <summary>
    /// The static fields below are shared by every instance, so the dependency list is built by
    /// whichever instance is constructed first and reused by all later ones.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_assetmapping_default_aspx : global::Configuration_AssetMapping_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true once the first constructor run has filled __fileDependencies, so later
        /// constructions skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency set returned by GetWrappedFileDependencies, which
        /// FrameworkInitialize hands to AddWrappedFileDependencies on each instance. It is null
        /// until the first constructor finishes.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_assetmapping_default_aspx() {
            string[] dependencies;
            // This is set on every instance, before the static check, so each page carries its own
            // virtual path even when the dependency setup is skipped.
            base.AppRelativeVirtualPath = "~/configuration/AssetMapping/Default.aspx";
            if ((ASP.configuration_assetmapping_default_aspx.@__initialized == false)) {
                // The five paths are the page itself, both master pages in its chain and the two
                // code files, so the framework treats a change to any of them as affecting this
                // page.
                dependencies = new string[5];
                dependencies[0] = "~/configuration/AssetMapping/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/AssetMapping/Default.aspx.cs";
                ASP.configuration_assetmapping_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_assetmapping_default_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // This replaces child-control rendering for the HeadContent placeholder. When the
            // control renders, __RenderContent1 writes the markup directly.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head markup in this order: the title, the jEditable script include, then an
        /// inline script that runs on document ready. The result of LS.General.PathPrefix() is
        /// written unencoded inside double-quoted JavaScript strings, in front of each action URL.
        /// The table wrapper is sized to the window height minus 185 and the width minus 200. For
        /// example, a 985 by 1400 window gives an 800 px tall, 1200 px wide #tblWrap.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The DataTable on #assetmapping uses server-side processing. Every sort, filter or
            // scroll requests rows from the getassetmapping action, 40 rows per display page,
            // across four columns.
            @__w.Write("\r\n     <title>Asset Mapping | Configuration</title>\r\n   \r\n    <script s" +
                    "rc=\"../../js/jquery.jeditable.js\" type=\"text/javascript\"></script>\r\n\r\n\r\n    <s" +
                    "cript type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n\r\n    " +
                    "        //set menu act\r\n            $(\"#navigationLeft a#assetmap\").addClass(\"a" +
                    "ctive\");\r\n\r\n            var height = $(window).height() - 185;\r\n            var w" +
                    "idth = $(window).width() - 200;\r\n\r\n            $(\"#tblWrap\").width(width);\r\n     " +
                    "       $(\"#tblWrap\").height(height);\r\n\r\n            window.idTable = $(\"#assetm" +
                    "apping\").dataTable({\r\n                \"bSortCellsTop\": true,\r\n                \"bP" +
                    "rocessing\": true,\r\n                \"bServerSide\": true,\r\n                \"sAjax" +
                    "Source\": \"");
            @__w.Write(LS.General.PathPrefix());
            // In the row callback, each cell becomes an inline editor except cells that hold a
            // select and the fourth cell. The submitted data carries the row id plus the current
            // OID (first cell) and model (third cell). A cell that still holds the editor form
            // starts with "<form" and is sent as an empty string. The intercept hook parses the
            // reply: without Error it shows AddedRows[0][0] as the new text, otherwise it alerts
            // Emsg and restores aData[0].
            @__w.Write("Configuration/Assetmapping/AssetMappingActions.aspx?action=getassetmapping\",\r\n" +
                    "                \"bScrollInfinite\": true,\r\n                \"bScrollCollapse\":" +
                    " false,\r\n                \"width\": \"100%\",\r\n                \"bAutoWidth\": fa" +
                    "lse, //speed boost\r\n                \"bDeferRender\": true, //speed boost\r\n      " +
                    "          //\"bStateSave\": true, //cookie for saving state\r\n                \"sScr" +
                    "ollY\": height,\r\n                \"iDisplayLength\": 40,\r\n                \"aoColum" +
                    "ns\": [{ \"sWidth\": \"40%\" }, { \"sWidth\": \"102px\" }, { \"sWidth\": \"40%\" }, { \"sW" +
                    "idth\": \"100%\"}],\r\n\r\n                \"fnRowCallback\": function (nRow, aData, iDi" +
                    "splayIndex, iDisplayIndexFull) {\r\n                    var originalValue = aData[" +
                    "0];\r\n                    $($(nRow).children().not(\":has(select),:eq(3)\")).editabl" +
                    "e(\"");
            @__w.Write(LS.General.PathPrefix());
            // Before submitting, the editor's input is marked required and its form validated, and
            // a false result from onsubmit stops the save. Changing the type select in a row posts
            // SelectDevice at once, with the row id and the new option value, outside the editor.
            // A failed post shows the server's response text.
            @__w.Write("Configuration/Assetmapping/AssetMappingActions.aspx?action=SaveAsset\",\r\n      " +
                    "                  {\r\n                            \"submitdata\": function (value," +
                    " settings) {\r\n                                var id = $(this).closest(\"tr\").at" +
                    "tr(\"id\");\r\n                                var oid = $(this).closest(\"tr\").children" +
                    "().eq(0).html();\r\n                                var model = $(this).closest(\"tr\"" +
                    ").children().eq(2).html();\r\n\r\n\r\n\r\n                                if (oid.substr(0" +
                    ", 5) == \"<form\") oid = \"\";\r\n                                if (model.substr(0, 5)" +
                    " == \"<form\") model = \"\";\r\n\r\n                                return { \"row_id\": id" +
                    ", \"model\": model, \"oid\": oid };\r\n                            },\r\n              " +
                    "              onerror: function (settings, original, xhr) { CustomAlert(xhr.respon" +
                    "seText, \"Error\", \"error\"); },\r\n                            \"select\": true,\r\n    " +
                    "                        \"tooltip\": \"Click to edit\",\r\n                            " +
                    "\"onsubmit\": function (settings, original) {\r\n                                var" +
                    " input = $(this).children().first();\r\n                                input.addClas" +
                    "s(\"required\");\r\n\r\n\r\n\r\n                                //Validate !!!\r\n                " +
                    "                $(this).validate();\r\n\r\n                                return ($(this" +
                    ").valid());\r\n\r\n                            },\r\n                            \"callback\": " +
                    "function (parameters) {\r\n                                HighlightObject(this); //a" +
                    "nimate\r\n\r\n                            },\r\n                            intercept:" +
                    " function (jsondata,x ,y ) {\r\n                                obj = jQuery.parseJSO" +
                    "N(jsondata);\r\n                                // do something with obj.status and " +
                    "obj.other\r\n                                if (!obj.Error) {\r\n                    " +
                    "                return (obj.AddedRows[0][0]);\r\n\r\n                                }" +
                    " else {\r\n                                    CustomAlert(obj.Emsg, \"Error\", \"error\")" +
                    ";\r\n                                    return originalValue;\r\n                       " +
                    "         }\r\n                            }\r\n                        });\r\n\r\n      " +
                    "              $(nRow).find(\"select\").on(\"change\", function (parameters) {\r\n      " +
                    "                      //POST!!!\r\n                        $.post(\"");
            @__w.Write(LS.General.PathPrefix());
            // fnInfoCallback replaces the info line with "Results: " and the total, which is also
            // kept in window.itotal. fnServerData turns off jQuery AJAX caching, fetches the rows
            // and stores json.assettypes on window. It then calls fnCallback so the table redraws.
            // Header filters use their cell's column index, so typing in the model box in the
            // third header cell calls fnFilter(value, 2). The type select filters by the chosen
            // option's text, not its value.
            @__w.Write("Configuration/Assetmapping/AssetMappingActions.aspx?action=SelectDevice&id=\" + $" +
                    "(this).closest(\"tr\").attr(\"id\") + \"&val=\" + this.value).fail(function (xhr, statu" +
                    "s, error) { //Save changes\r\n                            CustomAlert(xhr.responseTe" +
                    "xt, \"\", \"info\");\r\n                        });\r\n                    });\r\n\r\n    " +
                    "            }\r\n                , \"fnInfoCallback\": function (oSettings, iStart, i" +
                    "End, iMax, iTotal, sPre) {\r\n                    window.itotal = iTotal;\r\n           " +
                    "         return \"Results: \" + iTotal;\r\n                }, \"fnServerData\": function" +
                    " (sSource, aoData, fnCallback) {\r\n\r\n                    $.ajaxSetup(({ cache: fal" +
                    "se }));\r\n                    $.getJSON(sSource, aoData, function (json) {\r\n        " +
                    "                //Here you can do whatever you want with the additional data\r\n" +
                    "                        window.assettypes = json.assettypes;\r\n\r\n                 " +
                    "       //Call the standard callback to redraw the table\r\n                        fn" +
                    "Callback(json);\r\n                    });\r\n\r\n                }\r\n            });\r\n\r" +
                    "\n\r\n            $(\".colsearch\").on(\"keyup\", function (parameters) { window.idTable" +
                    ".fnFilter(this.value, $(this).parent().index()); });\r\n            $(\".colsearchs" +
                    "elect\").on(\"change\", function (parameters) { window.idTable.fnFilter(this.options[" +
                    "this.selectedIndex].text, $(this).parent().index()); });\r\n\r\n            $(\".AddFo" +
                    "rm2\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n\r" +
                    "\n                StandardDialog(\"");
            @__w.Write(LS.General.PathPrefix());
            // The Add Snmp OID button opens a dialog on the adddevice action. An Error reply
            // alerts and returns false, and any other reply redraws the table. Clicking a
            // .SLassetType select reloads the type list from getJson.aspx. window.from keeps the
            // last select clicked, so further clicks on that same select do nothing.
            @__w.Write("Configuration/Assetmapping/AssetMappingActions.aspx?action=adddevice\", \"Add devic" +
                    "e\", function (data) {\r\n\r\n                    var dat = $.parseJSON(data);\r\n      " +
                    "              if (dat.Error) {\r\n                        CustomAlert(\"Error: \" + da" +
                    "t.Emsg, \"Error\", \"error\");\r\n\r\n                        return false;\r\n\r\n\r\n            " +
                    "        } else {\r\n                        //refresh table\r\n                        " +
                    "window.idTable.fnDraw();\r\n                    }\r\n\r\n\r\n                });\r\n            " +
                    "});\r\n\r\n\r\n\r\n            $(document).on(\"click\", \".SLassetType\", function (eve" +
                    "nt) {\r\n\r\n                //TODO: if open -> return better solution\r\n                " +
                    "if (window.from == this) return;\r\n                window.from = this;\r\n\r\n         " +
                    "       //get assettypes reload from server --> window.assettypes\r\n                $" +
                    ".ajaxSetup(({ cache: false }));\r\n                $.getJSON(\"");
            @__w.Write(LS.General.PathPrefix());
            // Options are rebuilt from AddedRows, starting with an empty entry. Each pair gives
            // its first item as the text and its second as the value, so a row ["Printer", 7]
            // becomes an option with value 7 and text Printer. The option whose text matches the
            // previously selected text stays selected.
            @__w.Write("Configuration/Assetmapping/getJson.aspx?action=getassettypes\", function (data) {\r" +
                    "\n                    var assettypes = data;\r\n\r\n                    window.assettypes" +
                    " = assettypes.AddedRows;\r\n\r\n                    var select = $(window.from);\r\n      " +
                    "              var itt = $(window.from).find(\"option[selected=\'selected\']\").text();\r\n" +
                    "                    select.find(\"option\").remove();\r\n                    select.ap" +
                    "pend($(\"<option value=\'\' />\").val(\"\").text(\"\"));\r\n\r\n                    for (var i " +
                    "= 0; i < window.assettypes.length; i++) {\r\n\r\n                        var v = window." +
                    "assettypes[i][0];\r\n                        var k = window.assettypes[i][1];\r\n\r\n     " +
                    "                   if (itt == v) select.append($(\"<option selected=\'selected\' />\")." +
                    "val(k).text(v));\r\n                        else select.append($(\"<option />\").val(k)" +
                    ".text(v));\r\n                    }\r\n\r\n                });\r\n\r\n\r\n            }); \r\n\r\n" +
                    "            $(\"#assetmapping_filter\").hide();\r\n\r\n\r\n            $(document).on(\"cl" +
                    "ick\", \".removesnmp\", function (event) {\r\n                event.preventDefault();\r" +
                    "\n                var element = this;\r\n                CustomConfirmdialog(\'Are you " +
                    "sure you want to delete this row?\', function (data) {\r\n                    if (dat" +
                    "a) {\r\n                        var $id = $(element).closest(\"tr\").attr(\"id\");\r\n       " +
                    "                 $.get(element.href + \"&id=\" + $id, function (dat) {\r\n             " +
                    "               //reload table\r\n\r\n                            //refresh table\r\n  " +
                    "                          window.idTable.fnDraw();\r\n                        });\r\n  " +
                    "                  }\r\n                    else return false;\r\n                });\r\n " +
                    "           });\r\n\r\n            var changeingimg = -1;\r\n            $(document).on(" +
                    "\'click\', \'#edittsysassettypes td\', function () {\r\n                if ($(this).attr" +
                    "(\'axis\') === \'AssetTypeIcon16\') changeingimg = $(this).parent().index();\r\n            " +
                    "    else changeingimg = -1;\r\n            });\r\n\r\n            window.tables = MakeCo" +
                    "nfigtablesArray(\"#edittsysassettypes\", \"AssetMappingActions.aspx\", \'{\"bDestroy\": " +
                    "true}\', \'\', function (data) {\r\n                var items = \'\';\r\n                try" +
                    " { items = data.split(\'||\'); } catch (ex) {}\r\n                if (data[0] == changei" +
                    "ngimg != -1) $(\"#edittsysassettypes tbody tr:nth-child(\" + (changeingimg + 1) + \")" +
                    " td:first-child\").find(\'img\').attr(\'src\', \'");
            // Delete links of class removesnmp ask for confirmation, then send a GET to the link's
            // href with &id= and the row id appended, and redraw the table. Clicking an
            // AssetTypeIcon16 cell in #edittsysassettypes records its row index in changeingimg,
            // and clicking any other cell there resets it to -1. When its condition holds, the
            // save callback points the first-cell image at images/ plus the third '||' piece of
            // the reply. It uses nth-child with index plus one because nth-child counts from 1.
            @__w.Write(LS.General.PathPrefix());
            // Closes the script and adds the page styles. Locked rows carry the disabled class,
            // which shows them in grey.
            @__w.Write("images/\' + items[2]);\r\n            });\r\n        });\r\n    </script>\r\n    <style" +
                    " type=\"text/css\">\r\n    #assetmapping_wrapper {\r\n        width: 100%;\r\n        f" +
                    "loat: left;\r\n    }\r\n    .disabled {\r\n        color: grey;\r\n    }\r\n    #assetmapp" +
                    "ing {\r\n        border-top: none; \r\n        \r\n    }\r\n    .dataTables_scroll {\r\n" +
                    "        border-right: 1px solid #B6B6B6;\r\n        border-bottom: 1px solid #B6B6B6" +
                    ";\r\n    }\r\n    </style>\r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Same hookup as for the head: the MainContent placeholder renders through
            // __RenderContent2.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the Asset Types block, then the SNMP OID block. The asset type table is built on
        /// the server from TsysAssetTypes. The #assetmapping table is written with an empty body
        /// that the head script fills through AJAX.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n <div class=\"configbartop\">Asset Types <a href=\"http://help.example/kb" +
                    "/95/changing-an-assets-asset-type.html\" class=\"onlinehelp\" target=\"_blank\"><img sr" +
                    "c=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online" +
                    " Help</a></div>    \r\n<div class=\"content\">\r\n    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Configuration/AssetMapping/AssetMappingActions.aspx?action=addassettype\" rel=\"edi" +
                    "ttsysassettypes\" class=\"btn AddForm\" title=\"Add Asset Type\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Asse" +
                    "t Type</a><br />\r\n<br />\r\n\r\n<table class=\"configtable\" id=\"edittsysassettypes\">\r\n" +
                    "<thead>\r\n    <tr>\r\n        <th></th>\r\n        <th class=\"dummy\"></th>\r\n        " +
                    "<th >Name</th>\r\n        <th>Icon 10x10</th>\r\n        <th>" +
                    "Icon 16x16</th>\r\n        <th>Icon 48x48</th>\r\n        <th width=\"16\"></th>\r\n    </" +
                    "tr>\r\n</thead>\r\n<tbody>\r\n");

            // Reassigned at the top of every row, so a lock never carries over to the next row.
            bool isLocked = false;

            // A row is locked when Lockeditems contains its AssetType. The unboxing cast needs the
            // column to hold an Int32, and any other boxed type or DBNull throws
            // InvalidCastException.
            foreach(DataRow row in TsysAssetTypes.Rows) { isLocked = Lockeditems.Contains((Int32) row["AssetType"]);
            
            @__w.Write("\r\n     <tr ");
 // Locked rows get the disabled class on the row and the lock class on their editable cells. The
 // axis attributes name the column each cell maps to for the editing script.
 if (isLocked) { 
            @__w.Write(" class=\"disabled\"");
 } 
            @__w.Write(" id=\"");
            // The row id is the AssetType value, which the head script reads back from the row.
            // Every data value is HTML-encoded before it is written.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetType"]));
            @__w.Write("\">\r\n        <td ");
 if (isLocked) { 
            @__w.Write("class=\"lock\"");
 } 
            // The icon is the AssetTypeIcon16 file name under the relative path ../../images/.
            @__w.Write("><img src=\"../../images/");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypeIcon16"]));
            @__w.Write("\"/></td>\r\n         <td class=\"dummy lock\" axis=\"AssetType\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetType"]));
            @__w.Write("</td>\r\n        <td axis=\"AssetTypename\" ");
 if (isLocked) { 
            @__w.Write("class=\"lock\"");
 } 
            @__w.Write(">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"]));
            @__w.Write("</td>\r\n       \r\n        <td axis=\"AssetTypeIcon10\" ");
 if (isLocked) { 
            @__w.Write("class=\"lock\"");
 } 
            @__w.Write(">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypeIcon10"]));
            // The AssetTypeIcon16 cell always gets exactly one class: changeingimg when the row is
            // unlocked, lock when it is locked. The head script's click handler finds this cell by
            // its axis value.
            @__w.Write("</td>\r\n        <td axis=\"AssetTypeIcon16\" class=\"");
 if (isLocked) { 
            @__w.Write("lock");
 } else { 
            @__w.Write("changeingimg");
 } 
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypeIcon16"]));
            @__w.Write("</td>\r\n        <td axis=\"AssetTypeIcon48\" ");
 if (isLocked) { 
            @__w.Write("class=\"lock\"");
 } 
            @__w.Write(">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypeIcon48"]));
            @__w.Write("</td>\r\n        <td style=\"text-align: center;\" class=\"lock\">\r\n            ");
 // Only types numbered 900 or above get a delete link. For example, 905 shows one and 12 does not,
 // whether or not the row is locked.
 if ((Int32)row["AssetType"] >= 900) { 
            @__w.Write("\r\n            <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Configuration/AssetMapping/AssetMappingActions.aspx\" rel=\"removeassettype\" cl" +
                    "ass=\"table-action-deletelink\"><img src=\"../../images/delete16.png\" /></a>\r\n      " +
                    "      ");
 } 
            @__w.Write("\r\n        </td>\r\n    </tr>\r\n   ");
}
            // After the loop, one extra row of class dummy is written with empty cells and an
            // image source of #. It is written even when TsysAssetTypes has no rows.
            @__w.Write("\r\n      <tr class=\"dummy\">\r\n        <td><img src=\"#\" /></td>\r\n        \r\n  " +
                    "      <td axis=\"AssetTypename\" ></td>\r\n         <td class=\"dummy lock\" axis=\"Ass" +
                    "etType\"></td>\r\n        <td axis=\"AssetTypeIcon10\"></td>\r\n        <td axis=\"Asset" +
                    "TypeIcon16\"></td>\r\n        <td axis=\"AssetTypeIcon48\"></td>\r\n        <td style" +
                    "=\"text-align: center;\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The SNMP section follows. Its Add Snmp OID button has the AddForm2 class, which the
            // head script binds to the adddevice dialog.
            @__w.Write("Configuration/Assetmapping/Emailactions.aspx\" rel=\"removeassettype\" class=\"table" +
                    "-action-deletelink\"><img src=\"../../images/delete16.png\" /></a></td>\r\n    </tr>\r\n\r\n" +
                    "</tbody>\r\n\r\n</table>\r\n<br />\r\n<br class=\"clear\"/>\r\n<div class=\"clear\" style=\"h" +
                    "eight: 20px; width: 100%;\"></div>\r\n</div>  \r\n   \r\n    <div class=\"config\">\r\n<div i" +
                    "d=\"ScanServerBlock\">\r\n    <div class=\"configblock\"> \r\n       <div class=\"configba" +
                    "r\">Device Snmp OID lookup <a href=\"http://help.example/kb/95/changing-an-asse" +
                    "ts-asset-type.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The header has two rows: titles first, filter inputs second. bSortCellsTop makes the
            // first row the sorting one, leaving the inputs free for filtering. The ids search_0
            // and search_1 are not what the filters use; the script uses each input's cell index,
            // which is 0 and 2.
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online " +
                    "Help</a></div>    \r\n        <div class=\"scanblockcontent\">\r\n          <a href=\"#\" " +
                    "title=\"Add Snmp OID\"  rel=\"adddevice\" class=\"AddForm2 btn\"><img src=\"../../images/" +
                    "plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Snmp OID</a>\r" +
                    "\n          <br />\r\n          \r\n          <div id=\"tblWrap\">\r\n            <table" +
                    " class=\"configtable\" id=\"assetmapping\" cellspacing=\"0\" cellpadding=\"0\" width=\"100" +
                    "%\">\r\n                \r\n                   <thead>\r\n\r\n                <tr class=" +
                    "\"sortt\">\r\n                    <th >Snmp OID</th>\r\n                    <th>Type</t" +
                    "h>\r\n                    <th>Model</th>\r\n                    <th width=\"100%\">" +
                    "</th>\r\n                </tr>\r\n                                    <tr>\r\n           " +
                    "         <th><input type=\"text\" id=\"search_0\" class=\"colsearch\" style=\"width: 100%" +
                    "\" /></th>\r\n                    <th><select class=\"SLassetType colsearchselect\"></s" +
                    "elect></th>\r\n                    <th><input type=\"text\" id=\"search_1\" class=\"cols" +
                    "earch\" style=\"width: 100%\" /></th>\r\n                    <th width=\"100%\"></th>" +
                    "\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n\r\n      " +
                    "      </tbody>\r\n            <tfoot>\r\n            \r\n            </tfoot>\r\n      " +
                    "      </table>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n<br cla" +
                    "ss=\"clear\" />\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.configuration_assetmapping_default_aspx @__ctrl) {
            // Page settings are applied before any content is added: the master page, UTF-8
            // responses, and view state and event validation turned off. InitializeCulture runs
            // after them.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.BuildTemplateMethod @__BuilderContent1 = default(System.Web.UI.BuildTemplateMethod);
            @__BuilderContent1 = new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1);
            // Registers the two render builders under HeadContent and MainContent. These names
            // must match ContentPlaceHolder ids in the master page chain.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(@__BuilderContent1));
            System.Web.UI.BuildTemplateMethod @__BuilderContent2 = default(System.Web.UI.BuildTemplateMethod);
            @__BuilderContent2 = new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2);
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(@__BuilderContent2));
            // These literals hold the line breaks that sit between the content blocks in the page
            // markup.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the control tree is built, then the shared
            // dependency set from the constructor is added. Request input validation is switched
            // on last, so later reads of form, query string or cookie values are checked for
            // markup-like input.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_assetmapping_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns the same constant for every instance of this page type.
            return -1773775463;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Handles the request through the Page pipeline with no extra steps.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System;
    
    
    /// <summary>
    /// Holds one static creation method per page. The constructor is private, so no instance can be
    /// made from outside.
    /// </summary>
    internal class FastObjectFactory_app_web_siotb2db {

        private static object Create_ASP_configuration_assetmapping_assetmappingactions_aspx() {
            // Builds the page at the virtual path through BuildManager, which compiles it when
            // needed and checks that it is a Page. This page and getJson.aspx below are the
            // endpoints that the asset mapping script calls.
            return global::System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/configuration/AssetMapping/AssetMappingActions.aspx", typeof(global::System.Web.UI.Page));
        }
        private static object Create_ASP_configuration_assetmapping_getjson_aspx() {
            return global::System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/configuration/AssetMapping/getJson.aspx", typeof(global::System.Web.UI.Page));
        }
        private static object Create_ASP_configuration_assetmapping_default_aspx() {
            // This page's type is referenced directly, so it is created with new, which runs the
            // dependency setup in its constructor.
            return new ASP.configuration_assetmapping_default_aspx();
        }

        private FastObjectFactory_app_web_siotb2db() {
        }
    }
}
