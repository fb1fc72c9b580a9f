/*
 * Builds the scanning credentials page as a class derived from scanning_Credentials_Default,
 * rendered inside the Scanning master page with two content regions. FrameworkInitialize builds
 * the control tree, which registers one template builder per region. When the master instantiates
 * a region, its builder only attaches a render delegate, and that delegate writes the markup at
 * render time. The head region sends no-cache headers and emits the client script and styles; the
 * main region emits the credentials and mapping sections, each first filled by executing a
 * sub-page on the server. After load, the script keeps both sections current by reloading them
 * through AJAX and posting changes to credentialsactions.aspx.
 */
namespace ASP {
    using System;
    using System.ComponentModel;
    using System.Data.Odbc;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Management;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Util;
    using LS;
    using LS.Controllers;
    using LS.Extensions;
    
    
    /// <summary>
    ///scanning_credentials_default_aspx class.
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class scanning_credentials_default_aspx : global::scanning_Credentials_Default, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so shared by every instance; the first constructor to run sets it, and later
        /// constructors then skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the object GetWrappedFileDependencies makes from the six paths in the constructor;
        /// FrameworkInitialize attaches it to every page instance, and it stays null until a
        /// constructor has stored it.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs for every request's page object. It sets the app-relative path each time and builds
        /// the static dependency list only while the initialized flag is still false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_credentials_default_aspx() {
            string[] dependencies;
            // Set per instance because each request gets a new page object, unlike the static
            // dependency fields.
            this.AppRelativeVirtualPath = "~/Scanning/Credentials/Default.aspx";
            if ((global::ASP.scanning_credentials_default_aspx.@__initialized == false)) {
                // Six slots, indices 0 to 5; adding a seventh path also needs a larger array, or
                // the extra assignment throws IndexOutOfRangeException.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/Credentials/Default.aspx";
                // The page depends on both master pages and on each of their code files, as well
                // as on its own markup and code.
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/Credentials/Default.aspx.cs";
                // The flag is set only after the dependency object has been stored, so a later
                // constructor on the same thread never finds the flag true while the field is
                // still unset.
                global::ASP.scanning_credentials_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_credentials_default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Runs when the HeadContent template is instantiated. It adds no child controls and hands
        /// all rendering of the container to __RenderContent1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            // Once a render delegate is set, the container's output comes entirely from the
            // delegate, written to the writer it is given at render time.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        #pragma warning disable 1591
        /// <summary>
        /// Writes the head region: caching headers, the title, the client script that drives both
        /// tables, and the stylesheet. Server values are spliced into the fixed text at a few
        /// points: four integers that are compared with a row's credential type, and the prefix
        /// from LS.General.PathPrefix placed in front of image and action URLs.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
              
    // The lists change through AJAX actions, so without these headers a browser returning to the
    // page could show credentials and mappings as they were at an earlier load.
    Response.CacheControl = "no-cache"; 
    Response.AddHeader("Pragma", "no-cache"); 
    // Expires is counted in minutes from now, so -1 marks the response as already expired.
    Response.Expires = -1;

    
            // Script state: mappingspage and credentialspage are zero-based page numbers, the
            // *sort values are column indexes and the *order values are 'asc' or 'desc', and all
            // of them are sent with every reload. Credentials start sorted by column 2 ascending.
            // On ready, the script hides the credentials table when its body has exactly one row.
            // It wires the edit and add dialogs: an error marks each key in ReturnValues with
            // class verror and shows Emsg in the button pane, while success refreshes credentials
            // (edit) or mappings (add), and the true flag makes each refresh reload the other
            // table as well.
            @__w.Write("\r\n\r\n    <title>Credentials | Scanning</title>\r\n    <script type=\"text/javascript\">\r\n        " +
                    "\r\n        var mappingspage = 0;\r\n        var mappingssort = 0;\r\n        var mappingso" +
                    "rder = \"asc\";\r\n\r\n        var credentialspage = 0;\r\n        var credentialssort = 2;\r" +
                    "\n        var credentialsorder = \"asc\";\r\n\r\n        $(document).ready(function () {\r\n   " +
                    "         window.tables = new Array();\r\n\r\n            $(\"#navigationLeft a#credentials" +
                    "\").addClass(\"active\");\r\n\r\n            if ($(\"#CredentialsTable tbody tr\").length === 1" +
                    ") $(\"#CredentialsTable\").hide();\r\n\r\n            $(document).on(\"click\", \".editcred\"" +
                    ", function (event) {\r\n                event.preventDefault();\r\n                var row " +
                    "= $(this).closest(\"tr\");\r\n                var element = $(this);\r\n\r\n                Stan" +
                    "dardDialog(this.href + \"&id=\" + encodeURI(row.attr(\"id\")), element.attr(\'title\'), funct" +
                    "ion (data) {\r\n                    var r = $.parseJSON(data);\r\n                    if (r." +
                    "Error) {\r\n                        $.each(r.ReturnValues, function (key, value) {\r\n    " +
                    "                        $(\'#frmEditCredentials #\' + key).addClass(\'verror\');\r\n       " +
                    "                 });\r\n                        $(\".ui-dialog-buttonpane .verror\").remov" +
                    "e();\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: l" +
                    "eft;\' class=\'verror\'><span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span" +
                    "><br></div>\");\r\n\r\n\r\n                        return false;\r\n                    }\r\n    " +
                    "                RefreshCredentials(true);\r\n                });\r\n            });\r\n\r\n  " +
                    "          $(document).on(\"click\", \"#CredentialsTable a.table-action-deletelink\", funct" +
                    "ion (event) {\r\n                event.preventDefault();\r\n                var element = t" +
                    "his;\r\n                var credType = $(this).closest(\'tr\').attr(\'data-credtype\');\r\n    " +
                    "            CustomConfirmdialog(\'Are you sure you want to delete this credential?\' + (cre" +
                    "dType === \'");
            // The integers are written as text into the script, so the delete confirmation
            // compares the row's data-credtype attribute with each of them. A match appends the
            // sentence that the associated scanning target is deleted too. HtmlEncode of an
            // integer leaves its digits unchanged, so 12 is written as 12.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(12));
            @__w.Write("\' || credType === \'");
            // Second of the four values in the same or-chain; if any one of the four equal tests
            // succeeds, the extra sentence is shown.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(13));
            @__w.Write("\' || credType === \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(14));
            @__w.Write("\'  || credType === \'");
            // Last value of the chain; the ternary that follows adds an empty string when none of
            // the four match.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(15));
            // After confirmation, the row id is appended to the link's href and posted; success
            // reloads both tables and failure shows an alert. Move-down will not pass an item
            // whose next sibling has ui-state-disabled, which keeps the placeholder item last;
            // move-up has no such check. Both arrows trigger sortupdate so the new order is saved.
            // The addCredential handler strips spaces from the row's type text and maps it to an
            // mtype code, so a type cell reading "IP Range" becomes IPRange and then ipr. Any type
            // not listed falls back to ip, and WindowsComputer also sends the current credential's
            // id.
            @__w.Write("\' ? \'<br/> This will also delete the associated scanning target.\' : \'\'), function (d" +
                    "ata) {\r\n                    if (data) {\r\n                        var row = $(element)" +
                    ".closest(\"tr\");\r\n                        $.post(element.href + \"&id=\" + row.attr(\"id\"" +
                    "), function (data) {\r\n                            RefreshCredentials(true);\r\n         " +
                    "               }).fail(function (error) {\r\n                            CustomAlert(\"Er" +
                    "ror while removing credential from database\", \"Error\", \"error\");\r\n                 " +
                    "       });\r\n                    }\r\n                    else return false;\r\n           " +
                    "     });\r\n            });\r\n\r\n\r\n            $(document).on(\"click\", \".addcred\", func" +
                    "tion (event) {\r\n                event.preventDefault();\r\n                StandardDialog" +
                    "(this.href, \"Add new credential\", function (data) {\r\n                    var d = $.par" +
                    "seJSON(data);\r\n\r\n                    if (d.Error) {\r\n                        $.each(d.R" +
                    "eturnValues, function (key, value) {\r\n                            $(\'#addcredfrm #\' + " +
                    "key).addClass(\'verror\');\r\n                        });\r\n                        $(\".ui-" +
                    "dialog-buttonpane .verror\").remove();\r\n                        $(\".ui-dialog-buttonp" +
                    "ane\").prepend(\"<div style=\'float: left;\' class=\'verror\'><span class=\'rred\'>Error whi" +
                    "le saving:<br /> \" + d.Emsg + \"</span><br></div>\");\r\n\r\n\r\n                        ret" +
                    "urn false;\r\n                    }\r\n                    RefreshMappings(true);\r\n        " +
                    "        });\r\n            });\r\n\r\n            /*///////////////////////////             " +
                    "\r\n            Sortable Credential lists\r\n            //////////////////////////*/\r\n\r" +
                    "\n            MakeSortable();\r\n\r\n\r\n\r\n            //Move Credential Up\r\n            $(" +
                    "\'.SortCredentialList .moveUp\').on(\'click\', function (event) {\r\n                event.pr" +
                    "eventDefault();\r\n                var current = $(this).parent();\r\n                curren" +
                    "t.prev().before(current); //Change Places\r\n                $(current.parent()).tri" +
                    "gger(\'sortupdate\'); //trigger update\r\n\r\n                //animation\r\n                cu" +
                    "rrent.effect(\"highlight\", 2000);\r\n\r\n\r\n            });\r\n            //Move Credentia" +
                    "l Down\r\n            $(\'.SortCredentialList .moveDown\').on(\'click\', function (event) {\r\n" +
                    "                event.preventDefault();\r\n                var current = $(this).parent" +
                    "();\r\n                //check if next isnot global \r\n                if (!current.next()." +
                    "hasClass(\"ui-state-disabled\")) {\r\n                    current.next().after(current); /" +
                    "/Change Places\r\n                    $(current.parent()).trigger(\'sortupdate\'); //trigg" +
                    "er update\r\n                    current.effect(\"highlight\", 2000); //animation\r\n   " +
                    "             }\r\n            });\r\n            $(\".SortCredentialList\").disableSelect" +
                    "ion(); //BUGFIX\r\n            //Disable ui-state-disabled links\r\n            $(\".ui-st" +
                    "ate-disabled a:not(.addCredential)\").hide();\r\n\r\n            " +
                    "/*////////////////////////////////////             \r\n            Buttons Sortable Credential lists\r\n            " +
                    "//////////////////////////////////*/\r\n\r\n            //Add Credential\r\n            $(documen" +
                    "t).on(\'click\', \'.addCredential\', function (event) {\r\n                event.preventDefaul" +
                    "t();\r\n                var id = $(this).closest(\"tr\").find(\"td[axis=\'id\']\").html();\r\n    " +
                    "            var dit = this;\r\n                id = id.replace(/ /g, \"%20\"); //replace s" +
                    "paces by %20 .....\r\n\r\n                var mtype = $(this).closest(\"tr\").find(\"td[axis=\'t" +
                    "ype\']\").html().replace(/ /g, \"\");\r\n\r\n                var url = this.href;\r\n             " +
                    "   url += \"&id=\" + id + \"&mtype=\";\r\n\r\n                switch (mtype) {\r\n              " +
                    "      case \'WorkgrouporDomain\':\r\n                        url += \'dom\';\r\n               " +
                    "         break;\r\n                    case \'WindowsComputer\':\r\n                       " +
                    " url += \'windows\';\r\n                        break;\r\n                    case \'IPRange" +
                    "\':\r\n                        url += \'ipr\';\r\n                        break;\r\n           " +
                    "         case \'AWS\':\r\n                        url += \'aws\';\r\n                        b" +
                    "reak;\r\n                    case \'Office365\':\r\n                        url += \'office365\'" +
                    ";\r\n                        break;\r\n                    case \'Azure\':\r\n               " +
                    "         url += \'azure\';\r\n                        break;\r\n                    case \'Intun" +
                    "e\':\r\n                        url += \'intune\';\r\n                        break;\r\n                " +
                    "    case \'Sccm\':\r\n                        url += \'Sccm\';\r\n                        break" +
                    ";\r\n                    default:\r\n                        url += \'ip\';\r\n                 " +
                    "       break;\r\n                }\r\n\r\n                if (mtype === \'WindowsComputer\') u" +
                    "rl += \'&currentCred=\' + $(this).closest(\'tr\').find(\'.CredentialBlock ul li \').attr(\'id\')" +
                    ".split(\'_\')[1];\r\n\r\n                //ADD credential\r\n                StandardDialog(url" +
                    ", mtype == \'WindowsComputer\' ? \'Change Credential\' : \'Add Credential\', function (data) "+
                    "{\r\n                    data = jQuery.parseJSON(data);\r\n                    if (data." +
                    "Error) {\r\n                        //CustomAlert(\"Error: \" + data.Emsg);\r\n\r\n          " +
                    "              $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $" +
                    "(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\'><span cla" +
                    "ss=\'rred\'>Error while saving:<br /> \" + data.Emsg + \"</span><br></div>\");\r\n\r\n\r\n         " +
                    "               return false;\r\n                    }\r\n                    var teller = " +
                    "500; // SET START ID @500 \r\n                    $(data.AddedRows).each(function () {\r\n" +
                    "                        //var ul = $(\".CredentialBlock .SortWrap ul#\" + DomainName.replac" +
                    "e(/\\./g, \"\\\\.\"));\r\n                        ul = $(dit).parent().prev().find(\'ul\');\r\n\r\n" +
                    "\r\n                        var newLi = ul.find(\'li.ui-state-dis" +
                    "abled\').clone();\r\n                        if (newLi.html() === undefined) {\r\n           " +
                    "                 newLi = ul.find(\'li\').clone();\r\n                            ul.find(\'" +
                    "li\').remove();\r\n                        }\r\n\r\n                        newLi.removeCl" +
                    "ass(\"ui-state-disabled\");\r\n                        newLi.attr(\"id\", teller++ + \"_\" + t" +
                    "his[0]); //set ID\r\n                        newLi.find(\'.litypeimg\').attr(\"src\", \"");
            // In the success callback, each AddedRows entry is an array: index 0 is the credential
            // id, 2 the display text and 6 the icon file name. A new item is cloned from the
            // list's disabled placeholder. If the list has none, it is cloned from all current
            // items, which are then removed. Ids count up from 500, so added entries with ids 7
            // and 9 get item ids 500_7 and 501_9. The icon's src is this prefix followed by
            // images/ and entry 6.
            @__w.Write(LS.General.PathPrefix());
            // The credential id is also written into the class credname<id> and into the delete
            // link's rel, which Checkcredinuse and the unassign handler read back. The new item is
            // prepended and its links are shown except addCredential. The credentials-table row
            // with that id gets the online icon in its sixth cell.
            @__w.Write("images/\" + this[6]); //SET IMAGE\r\n                        newLi.find(\".liText\").html(th" +
                    "is[2]); //set TEXT\r\n                        newLi.find(\".liText\").addClass(\"credname\" +" +
                    " this[0]); //addclassID\r\n                        newLi.find(\".liDelete\").attr(\"rel\", th" +
                    "is[0]); //addclassID\r\n                        newLi.show();\r\n\r\n                        u" +
                    "l.prepend(newLi); //Add new LI\r\n                        $(newLi).find(\"a\").show(); //sho" +
                    "w links  \r\n                        newLi.find(\".addCredential\").hide();\r\n\r\n            " +
                    "            //search cred and set to \"in use\"\r\n                        //Serverside in u" +
                    "se??????\r\n                        $(\"#CredentialsTable tr#\" + this[0]).find(\"td:nth-chil" +
                    "d(6)\").html(\"<img style=\'margin: 0 auto;\' src=\'");
            // Same prefixed images path as the icon above, used here for the in-use marker placed
            // in the credentials table.
            @__w.Write(LS.General.PathPrefix());
            // When Emsg is exactly "new credential", the first AddedRows entry also becomes a
            // credentials-table row. It is a clone of the row with class dummy, minus that class,
            // with the entry's id and a type icon built as "../../images/" plus entry 1 plus
            // "16.png". Cells 2 to 4 take entries 1 to 3.
            @__w.Write("images/online.png\'>\");\r\n\r\n                    });\r\n\r\n                    //IF NE" +
                    "W CREDENTIAL ALSO ADD TO CRED TABLE\r\n\r\n                    if (data.Emsg == \"new cred" +
                    "ential\") {\r\n                        var newrow = $(\"#CredentialsTable tr.dummy\").clone" +
                    "();\r\n                        newrow.removeClass(\"dummy\");\r\n                        newr" +
                    "ow.attr(\"id\", data.AddedRows[0][0]);\r\n                        $(\"td:nth-child(1) img\", n" +
                    "ewrow).attr(\"src\", \"../../images/\" + data.AddedRows[0][1] + \"16.png\");\r\n            " +
                    "            $(\"td:nth-child(2)\", newrow).html(data.AddedRows[0][1]);\r\n                 " +
                    "       $(\"td:nth-child(3)\", newrow).html(data.AddedRows[0][2]);\r\n                     " +
                    "   $(\"td:nth-child(4)\", newrow).html(data.AddedRows[0][3]);\r\n                        $(" +
                    "\"td:nth-child(5)\", newrow).html(\"<img style=\'margin: 0 auto;\' src=\'");
            // The fifth cell of the new row gets the same prefixed online icon.
            @__w.Write(LS.General.PathPrefix());
            // The table is shown again because the ready handler hides it when its body holds only
            // one row. The list's sortable is refreshed and sortupdate is triggered, so the added
            // item's position is saved. The unassign handler that follows starts from type ip and
            // keeps it for unmatched types, using the same codes as the add handler.
            @__w.Write("images/online.png\'>\");\r\n                        $(\"#CredentialsTable tbody\").append(newr" +
                    "ow);\r\n                        $(\"#CredentialsTable\").show();\r\n                    }\r" +
                    "\n\r\n                    $(dit).parent().prev().find(\".SortCredentialList\").sortable(\"ref" +
                    "resh\"); //REFRESH SORTABLE\r\n                    $(dit).parent().prev().find(\".SortCred" +
                    "entialList\").trigger(\"sortupdate\"); //REFRESH SORTABLE\r\n                });\r\n         " +
                    "   });\r\n            //Delete Credential (sortable LI)\r\n            $(document).on(\'cli" +
                    "ck\', \'.liDelete\', function (event) {\r\n                event.preventDefault();\r\n       " +
                    "         var element = this;\r\n                CustomConfirmdialog(\'Are you sure you wan" +
                    "t to unassign this credential?\', function (data) {\r\n                    if (data) {\r\n  " +
                    "                      //POST DELETE\r\n                        var id = $(element).closest" +
                    "(\"tr\").find(\"td[axis=\'id\']\").html();\r\n\r\n\r\n                        var CredID = elemen" +
                    "t.rel;\r\n\r\n                        var mtype = $(element).closest(\"tr\").find(\"td[axis=\'ty" +
                    "pe\']\").html().replace(/ /g, \"\");\r\n                        var type = \'ip\';\r\n           " +
                    "             switch (mtype) {\r\n                            case \'WorkgrouporDomain\':\r" +
                    "\n                                type = \'dom\';\r\n                                break;\r" +
                    "\n                            case \'WindowsComputer\':\r\n                               " +
                    " type = \'windows\';\r\n                                break;\r\n                            cas" +
                    "e \'IPRange\':\r\n                                type = \'ipr\';\r\n                        " +
                    "        break;\r\n                            case \'AWS\':\r\n                               " +
                    " type = \'aws\';\r\n                                break;\r\n                            case" +
                    " \'Office365\':\r\n                                type = \'office365\';\r\n                 " +
                    "               break;\r\n                            case \'Azure\':\r\n                     " +
                    "           type = \'azure\';\r\n                                break;\r\n                       " +
                    "     case \'Intune\':\r\n                                type = \'intune\';\r\n               " +
                    "                 break;\r\n                            case \'Sccm\':\r\n                    " +
                    "            type = \'Sccm\';\r\n                                break;\r\n                   " +
                    "     }\r\n\r\n                        var li = $(element).closest(\"li\");\r\n               " +
                    "         var varUrl = \"&type=\" + type;\r\n                        varUrl += \"&id=\" + id;" +
                    "\r\n                        varUrl += \"&CredID=\" + CredID;\r\n                        $.po" +
                    "st(\"");
            // The unassign POST goes to credentialsactions.aspx with action DeleteAssignedCred and
            // the query parameters type, id (the mapping row's id cell) and CredID (the link's
            // rel), for example &type=ipr&id=<id cell>&CredID=7. The body is empty.
            @__w.Write(LS.General.PathPrefix());
            // The item leaves the list only in the success callback, so a failed POST leaves the
            // list as it was and shows an alert. Clearing (a.clearglob) posts the link's href; on
            // success it adds problemrow to the row and writes a red "no login assigned" into the
            // cell with class login.
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=DeleteAssignedCred\" + varUrl, \"\","+
                    " function (data) {\r\n                            //On success\r\n                    " +
                    "        li.remove();\r\n                            RefreshCredentials(true);\r\n        " +
                    "                }).fail(function (data) {\r\n                            //on error\r" +
                    "\n                            CustomAlert(\"Error while deleting from the database\", \"E" +
                    "rror\", \"error\");\r\n                        });\r\n                    }\r\n             " +
                    "       else return false;\r\n                });\r\n            });\r\n\r\n            //Cl" +
                    "ear credentials\r\n\r\n            $(document).on(\'click\', \'a.clearglob\', function (event" +
                    ") {\r\n                event.preventDefault();\r\n                var element = this;\r\n    " +
                    "            CustomConfirmdialog(\'Are you sure you want to clear this credential?\', funct" +
                    "ion (data) {\r\n                    if (data) {\r\n                        $.post(element.href" +
                    ", function (data) {\r\n                            $(element).closest(\"tr\").addClass(\"pr" +
                    "oblemrow\");\r\n                            $(element).closest(\"tr\").find(\"td.login\").html" +
                    "(\"<span style=\'color: rgb(255, 0, 0);\'>no login assigned</span>\");\r\n                 " +
                    "       });\r\n                    }\r\n                    else return false;\r\n           " +
                    "     });\r\n            });\r\n\r\n            $(\"#importBtn\").on(\"click\", function (e) {" +
                    "\r\n                e.preventDefault();\r\n                $(\"body\").append(\"<div id=\'Dia" +
                    "logLoader\'></div>\");\r\n                $(\"#DialogLoader\").load(\"");
            // Import: a DialogLoader div is appended to the body and filled from the
            // loadimportcredentials action, then opened as a modal dialog no taller than the
            // window.
            @__w.Write(LS.General.PathPrefix());
            // Close and Cancel both destroy the dialog and remove the div, so the next click
            // builds a fresh element rather than a second div with the same id. OK submits
            // #importForm without closing the dialog itself. The ready handler ends by computing
            // both pager captions. MakeSortable excludes ui-state-disabled items from dragging and
            // highlights each dropped item.
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=loadimportcredentials\", function ()" +
                    " {\r\n                    $(\"#DialogLoader\").dialog({\r\n                        maxHei" +
                    "ght: $(window).height(),\r\n                        modal: \"true\",\r\n                   " +
                    "     title: \"Import\",\r\n                        width: \"450px\",\r\n                     " +
                    "   resizable: false,\r\n                        close: function () {\r\n                   " +
                    "         $(\"#DialogLoader\").dialog(\'destroy\');\r\n                            $(\"#Dia" +
                    "logLoader\").remove();\r\n                        },\r\n                        buttons: {\r" +
                    "\n                            \"OK\": function () {\r\n                                $(" +
                    "\"#importForm\").submit();\r\n                            },\r\n                            " +
                    "\"Cancel\": function () {\r\n                                $(\"#DialogLoader\").dialog(\'des" +
                    "troy\');\r\n                                $(\"#DialogLoader\").remove();\r\n                  " +
                    "          }\r\n                        }\r\n                    });\r\n                })" +
                    ";\r\n            });\r\n\r\n            setCredentialsTitle();\r\n            setMappingsT" +
                    "itle();\r\n        });\r\n\r\n        function MakeSortable() {\r\n            //sortable Li" +
                    "st\r\n            $(\".SortCredentialList\").sortable({\r\n                placeholder: \"ui" +
                    "-state-highlight\",\r\n                items: \"li:not(.ui-state-disabled)\",\r\n              " +
                    "  zIndex: 5,\r\n                beforeStop: function (event, ui) {\r\n                  " +
                    "  $(ui.item).effect(\"highlight\", 2000); //animation\r\n                }\r\n            });" +
                    "\r\n        }\r\n\r\n        //Sortable Credentials Save to DB after sortupdate\r\n        $" +
                    "(document).on(\'sortupdate\', \'.SortCredentialList\', function (event, ui) {\r\n            va" +
                    "r orderCredID = $(this).sortable(\"serialize\");\r\n            //var DomainName = $(this" +
                    ").attr(\"id\");\r\n            //var type = $(this).closest(\"ul\").attr(\"title\");\r\n    " +
                    "        var DomainName = $(this).closest(\'tr\').find(\'td[axis=\"id\"]\').html();\r\n        " +
                    "    var type = \'All\';\r\n            var mtype = $(this).closest(\'tr\').find(\'td[axis=\"ty" +
                    "pe\"]\').html().replace(/ /g, \'\');\r\n            switch (mtype) {\r\n                case \'W" +
                    "orkgrouporDomain\':\r\n                    type = \'domain\';\r\n                    brea" +
                    "k;\r\n                case \'IPRange\':\r\n                    type = \'iprange\';\r\n         " +
                    "           break;\r\n                case \'AWS\':\r\n                    type = \'aws\';\r\n " +
                    "                   break;\r\n                case \'Office365\':\r\n                    ty" +
                    "pe = \'office365\';\r\n                    break;\r\n                case \'Azure\':\r\n       " +
                    "             type = \'azure\';\r\n                    break;\r\n                case \'Intu" +
                    "ne\':\r\n                    type = \'intune\';\r\n                    break;\r\n             " +
                    "   case \'Sccm\':\r\n                    type = \'sccm\';\r\n                    break;\r\n     " +
                    "       }\r\n\r\n            //save to DB\r\n            $.post(\"");
            // The sortupdate handler posts the list's sortable("serialize") output as the body.
            // jQuery UI builds it from item ids split at the underscore, so the part after it, the
            // credential id, is what is sent, which is why new items get ids like 500_7. The type
            // codes here differ from the add and unassign handlers: domain, iprange, lowercase
            // sccm, and All for any other type, including WindowsComputer.
            @__w.Write(LS.General.PathPrefix());
            // A failed save reloads only the mappings, which puts the list back in the order the
            // server holds. Checkcredinuse counts a credential as in use when window.ipcredids
            // contains its id or any element has the class credname<id>. The indexOf replacement
            // is installed only where Array.prototype.indexOf is missing, and it compares with
            // ===.
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=CredDomainPrior&domain=\" + DomainN" +
                    "ame + \"&type=\" + type, orderCredID).fail(function (data) {\r\n                CustomAler" +
                    "t(\"Error while saving priority to the database\", \"Error\", \"error\");\r\n              " +
                    "  RefreshMappings(false);\r\n            });\r\n        });\r\n\r\n        function Checkcred" +
                    "inuse(CredID) {\r\n\r\n            if(window.ipcredids.indexOf(CredID) != -1) return true;" +
                    "\r\n            if($(\".credname\"+CredID).length != 0) return true;\r\n            \r\n\r\n  " +
                    "          return false;\r\n        }\r\n        if(!Array.prototype.indexOf) {\r\n           " +
                    " Array.prototype.indexOf = function(needle) {\r\n                for(var i = 0; i < this." +
                    "length; i++) {\r\n                    if(this[i] === needle) {\r\n                        " +
                    "return i;\r\n                    }\r\n                }\r\n                return -1;\r\n     " +
                    "       };\r\n        }\r\n        \r\n        $(document).on(\"click\", \".addmapping\", funct" +
                    "ion (event) {\r\n            event.preventDefault();\r\n\r\n            StandardDialog(this.h" +
                    "ref, this.title, function(data) {\r\n                data = $.parseJSON(data);\r\n            " +
                    "    if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove()" +
                    ";\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' clas" +
                    "s=\'verror\'><span class=\'rred\'>Error while saving:<br /> \" + data.Emsg + \"</span><br></d" +
                    "iv>\");\r\n\r\n                    return false;\r\n                }\r\n                else R" +
                    "efreshMappings(true);\r\n            });\r\n        });\r\n                    \r\n        fu" +
                    "nction RefreshMappings(refreshCredentials) {\r\n            ShowLoading();\r\n            " +
                    "var activefilter = $(document.activeElement);\r\n            $(\'#mappingsholder\').load(" +
                    "\'");
            // RefreshMappings shows the overlay, remembers the focused element and loads the
            // current page of CredentialsMappings.aspx into #mappingsholder. The type and
            // credential filters are URI-encoded, while the target filter goes through htmlDecode.
            @__w.Write(LS.General.PathPrefix());
            // The load replaces the filter inputs, so the previously focused one is found again by
            // id, refocused, and given a caret position of twice its value length, which the
            // browser clamps to the end. With true, RefreshCredentials(false) follows and hides
            // the overlay; the false flag stops the two functions from calling each other without
            // end. Caption example: page 1 with 100 rows and 250 in total gives "101-200 of 250
            // shown", and Next stays visible because 250 > 200. The pager row is hidden when both
            // buttons carry notshown.
            @__w.Write("Scanning/Credentials/CredentialsMappings.aspx?page=\' + mappingspage,\r\n               " +
                    " {mappingtypefilter: encodeURI($(\'#mappingtypefilter\').val()), mappingtargetfilter: html" +
                    "Decode($(\'#mappingtargetfilter\').val()), mappingcredentialfilter: encodeURI($(\'#mapping" +
                    "credentialfilter\').val()), mappingsorder: mappingsorder, mappingssort: mappingssort}, " +
                    "\r\n                function () {\r\n\r\n                setMappingsTitle();\r\n\r\n          " +
                    "      $(\'#\' + activefilter.attr(\'id\')).focus();\r\n                if ($(\'#\' + active" +
                    "filter.attr(\'id\')).get(0) != undefined) {\r\n                    try{\r\n                 " +
                    "       if ($(\'#\' + activefilter.attr(\'id\')).get(0).setSelectionRange) {\r\n             " +
                    "               var len = $(\'#\' + activefilter.attr(\'id\')).val().length * 2;\r\n         " +
                    "                   $(\'#\' + activefilter.attr(\'id\')).get(0).setSelectionRange(len, len" +
                    ");\r\n                        } else {\r\n                            $(\'#\' + activefilter." +
                    "attr(\'id\')).val($(\'#\' + activefilter.attr(\'id\')).val());\r\n                        }\r\n" +
                    "                    } catch (eee) { }\r\n                }\r\n\r\n                MakeSorta" +
                    "ble();\r\n                if (refreshCredentials) RefreshCredentials(false);\r\n           " +
                    "     else HideLoading();\r\n                $(\'.prevmappingspage\').removeAttr(\'disabled\');\r\n                $(\'.nextmappingspage\').removeAttr(\'disabled" +
                    "\');\r\n\r\n            });\r\n        }\r\n\r\n        function setMappingsTitle()\r\n        {\r" +
                    "\n            $(\'.mappingsshown\').html(1 + mappingspage * 100 + \'-\' + (mappingspage * 1" +
                    "00 + ($(\'#mapcredentials tbody > tr\').length)) + \' of \' + $(\'#countmappings\').html() +" +
                    " \' shown\');\r\n            if (parseInt($(\'#countmappings\').html()) > (mappingspage * 100" +
                    " + ($(\'#mapcredentials tbody > tr\').length))) $(\'.nextmappingspage\').removeClass(\'notshow" +
                    "n\');\r\n            else $(\'.nextmappingspage\').addClass(\'notshown\');\r\n            if (" +
                    "mappingspage === 0) $(\'.prevmappingspage\').addClass(\'notshown\');\r\n            else $(" +
                    "\'.prevmappingspage\').removeClass(\'notshown\');\r\n\r\n            if($($(\'.prevmappingspag" +
                    "e\').get(0)).hasClass(\'notshown\') && $($(\'.nextmappingspage\').get(0)).hasClass(\'notshown\'" +
                    ")) $(\'.mappingsscrolling\').hide();\r\n            else $(\'.mappingsscrolling\').show();\r\n" +
                    "        }\r\n\r\n        $(document).on(\'change\', \'#mappingtypefilter\', function() {\r\n  " +
                    "          mappingspage = 0;\r\n            RefreshMappings(false);\r\n        });\r\n\r\n  " +
                    "      $(document).on(\'keyup\', \'#mapcredentials .filtercol\', function() {\r\n              " +
                    "  clearTimeout(window.timeout);\r\n            mappingspage = 0;\r\n            window.time" +
                    "out = setTimeout(function () { RefreshMappings(false); }, 1000);\r\n        });\r\n\r\n       " +
                    " $(document).on(\'click\', \'.delMapping\', function(e) {\r\n            e.preventDefault(" +
                    ");\r\n            var element = $(this);\r\n            CustomConfirmdialog(\'Are you sure you" +
                    " want to delete this row?\', function(data) {\r\n                if (data) {\r\n             " +
                    "       $.post(element.attr(\'href\'), {DomainName: element.closest(\'tr\').find(\'td[axis=\"Do" +
                    "mainName\"]\').html(), type: element.closest(\'tr\').find(\'td[axis=\"type\"]\').html(), id: el" +
                    "ement.closest(\'tr\').find(\'td[axis=\"id\"]\').html()}, function(data) {\r\n                 " +
                    "       data = JSON.parse(data);\r\n                        if(data.Error) CustomAlert(dat" +
                    "a.Emsg, \'Error\', \'error\');\r\n                        else RefreshMappings(true);\r\n     " +
                    "               });\r\n                }\r\n                else return false;\r\n            }" +
                    ");\r\n        });\r\n\r\n        $(document).on(\'click\', \'.prevmappingspage\', function(e) {\r\n" +
                    "            e.preventDefault();\r\n            if($(this).attr(\'disabled\') != \'disabled\')" +
                    " {\r\n                $(\'.prevmappingspage\').attr(\'disabled\', \'disabled\');\r\n             " +
                    "   $(\'.nextmappingspage\').attr(\'disabled\', \'disabled\');\r\n                mappingspage-" +
                    "-;\r\n            RefreshMappings(false);\r\n            }\r\n        });\r\n        $(doc" +
                    "ument).on(\'click\', \'.nextmappingspage\', function(e) {\r\n            e.preventDefault();\r\n" +
                    "            if($(this).attr(\'disabled\') != \'disabled\') {\r\n                $(\'.prevmapping" +
                    "spage\').attr(\'disabled\', \'disabled\');\r\n                $(\'.nextmappingspage\').attr(\'disa" +
                    "bled\', \'disabled\');\r\n                mappingspage++;\r\n            RefreshMappings(fal" +
                    "se);\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'.mappingssort\', fun" +
                    "ction() {\r\n            if ($(this).hasClass(\'sorting_desc\')) {\r\n                mapping" +
                    "sorder = \'asc\';\r\n            }\r\n            else if ($(this).hasClass(\'sorting_asc\')) {\r\n  " +
                    "              mappingsorder = \'desc\';\r\n            }\r\n            mappingssort = $(thi" +
                    "s).index();\r\n            RefreshMappings(false);\r\n        });\r\n\r\n        function Ref" +
                    "reshCredentials(refreshMappings) {\r\n            ShowLoading();\r\n            var activefi" +
                    "lter = $(document.activeElement);\r\n            $(\'#credentialsholder\').load(\'");
            // Paging clicks set disabled on both buttons of that table until the reload callback
            // removes it, so a second click during a pending load changes nothing. A sort header
            // flips the order only if it already carries sorting_asc or sorting_desc; a newly
            // clicked column keeps the current order. Filter keyups reset to page 0 and reload
            // 1000 ms after the last key. Deleting a mapping posts the row's DomainName, type and
            // id cells and reads JSON with Error and Emsg.
            @__w.Write(LS.General.PathPrefix());
            // RefreshCredentials works like RefreshMappings but for #credentialsholder and
            // CurrentCredentials.aspx: the type filter is URI-encoded, and the name, login and API
            // URL filters go through htmlDecode. The filter, sort and paging handlers call it with
            // no argument, so refreshMappings is undefined, only the credentials reload, and the
            // overlay is then hidden. setCredentialsTitle uses the same 100-per-page arithmetic
            // against #countcredentials. ShowLoading and HideLoading toggle the two overlay divs
            // written in the main region.
            @__w.Write("Scanning/Credentials/CurrentCredentials.aspx?page=\' + credentialspage,\r\n               " +
                    " { credentialstypefilter: encodeURI($(\'#credentialstypefilter\').val()), credentialsnamef" +
                    "ilter: htmlDecode($(\'#credentialsnamefilter\').val()), credentialsloginfilter: htmlDecod" +
                    "e($(\'#credentialsloginfilter\').val()), credentialsapiurlfilter: htmlDecode($(\'#credential" +
                    "sapiurlfilter\').val()), credentialsorder: credentialsorder, credentialssort: credentia" +
                    "lssort },\r\n                function () {\r\n\r\n                setCredentialsTitle();\r\n\r" +
                    "\n                $(\'#\' + activefilter.attr(\'id\')).focus();\r\n                if ($(\'#\' + " +
                    "activefilter.attr(\'id\')).get(0) != undefined) {\r\n                    try{\r\n              " +
                    "          if ($(\'#\' + activefilter.attr(\'id\')).get(0).setSelectionRange) {\r\n            " +
                    "                var len = $(\'#\' + activefilter.attr(\'id\')).val().length * 2;\r\n          " +
                    "                  $(\'#\' + activefilter.attr(\'id\')).get(0).setSelectionRange(len, len);" +
                    "\r\n                        } else {\r\n                            $(\'#\' + activefilter.a" +
                    "ttr(\'id\')).val($(\'#\' + activefilter.attr(\'id\')).val());\r\n                        }\r\n " +
                    "                   } catch (eee) { }\r\n                }\r\n                \r\n            " +
                    "    MakeSortable();\r\n                if(refreshMappings) RefreshMappings(false);\r\n     " +
                    "           else HideLoading();\r\n\r\n                $(\'.prevcredentialspage\').removeAttr(" +
                    "\'disabled\');\r\n                $(\'.nextcredentialspage\').removeAttr(\'disabled\');\r\n       " +
                    "     });\r\n        }\r\n\r\n        function setCredentialsTitle()\r\n        {\r\n            " +
                    "$(\'.credentialsshown\').html(1 + credentialspage * 100 + \'-\' + (credentialspage * 100 + (" +
                    "$(\'#CredentialsTable tbody > tr\').length)) + \' of \' + $(\'#countcredentials\').html() + " +
                    "\' shown\');\r\n            if (parseInt($(\'#countcredentials\').html()) > (credentialspage " +
                    "* 100 + ($(\'#CredentialsTable tbody > tr\').length))) $(\'.nextcredentialspage\').removeClas" +
                    "s(\'notshown\');\r\n            else $(\'.nextcredentialspage\').addClass(\'notshown\');\r\n      " +
                    "      if (credentialspage === 0) $(\'.prevcredentialspage\').addClass(\'notshown\');\r\n          " +
                    "  else $(\'.prevcredentialspage\').removeClass(\'notshown\');\r\n\r\n            if($($(\'.prev" +
                    "credentialspage\').get(0)).hasClass(\'notshown\') && $($(\'.nextcredentialspage\').get(0)).has" +
                    "Class(\'notshown\')) $(\'.credentialsscrolling\').hide();\r\n            else $(\'.credentials" +
                    "scrolling\').show();\r\n        }\r\n\r\n        $(document).on(\'change\', \'#credentialsty" +
                    "pefilter\', function() {\r\n            credentialspage = 0;\r\n            RefreshCredenti" +
                    "als();\r\n        });\r\n\r\n        $(document).on(\'keyup\', \'#CredentialsTable .filtercol\'" +
                    ", function() {\r\n            clearTimeout(window.timeout);\r\n            credentialspag" +
                    "e = 0;\r\n            window.timeout = setTimeout(function () { RefreshCredentials(); },"+
                    " 1000);\r\n        });\r\n\r\n        $(document).on(\'click\', \'.credentialssort\', function" +
                    "() {\r\n            if ($(this).hasClass(\'sorting_desc\')) {\r\n                credentials" +
                    "order = \'asc\';\r\n            }\r\n            else if ($(this).hasClass(\'sorting_asc\')) {" +
                    "\r\n                credentialsorder = \'desc\';\r\n            }\r\n            credentialsso" +
                    "rt = $(this).index();\r\n            RefreshCredentials();\r\n        });\r\n\r\n        $(do" +
                    "cument).on(\'click\', \'.prevcredentialspage\', function(e) {\r\n            e.preventDefaul" +
                    "t();\r\n            if($(this).attr(\'disabled\') != \'disabled\') {\r\n                $(\'.prev" +
                    "credentialspage\').attr(\'disabled\', \'disabled\');\r\n                $(\'.nextcredentialspa" +
                    "ge\').attr(\'disabled\', \'disabled\');\r\n                credentialspage--;\r\n               " +
                    " RefreshCredentials();\r\n            }\r\n        });\r\n        $(document).on(\'click\', \'" +
                    ".nextcredentialspage\', function(e) {\r\n            e.preventDefault();\r\n            if(" +
                    "$(this).attr(\'disabled\') != \'disabled\') {\r\n                $(\'.prevcredentialspage\').att" +
                    "r(\'disabled\', \'disabled\');\r\n                $(\'.nextcredentialspage\').attr(\'disabled\', \'di" +
                    "sabled\');\r\n                credentialspage++;\r\n                RefreshCredentials();\r\n" +
                    "            }\r\n        });\r\n\r\n        function ShowLoading() {\r\n            $(\"#loa" +
                    "dingDialog\").show();\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        func" +
                    "tion HideLoading() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDia" +
                    "log2\").hide();\r\n        }\r\n    </script>\r\n    \r\n    <style type=\"text/css\">\r\n       " +
                    " \r\n        \r\n        li.ui-state-disabled {\r\n            float: left;\r\n            wid" +
                    "th: 100%;\r\n           \r\n           \r\n        }\r\n        li.ui-state-disabled>.addC" +
                    "redential {\r\n            margin-right: 6px;           \r\n        } \r\n        li.ui-state-" +
                    "disabled .liText {\r\n\r\n            opacity: 0.4;\r\n            \r\n        }\r\n        \r\n " +
                    "       .addCredential \r\n        {\r\n            font-size: 11px;\r\n            line-heig" +
                    "ht: 11px;   \r\n            height: 10px;\r\n        }\r\n        \r\n        #mapcredentials td" +
                    " \r\n        {\r\n            vertical-align: top;   \r\n        }\r\n        \r\n        .So" +
                    "rtWrap ul {\r\n            list-style: none;\r\n            padding-left: 0px;\r\n            " +
                    "vertical-align: top;\r\n            margin: 0px;\r\n        }\r\n\r\n\r\n        .SortWrap ul li{" +
                    "\r\n            padding: 3px;\r\n        }\r\n        \r\n        .nodisplay\r\n        {\r\n" +
                    "            display: none;\r\n        }\r\n        \r\n        #mapcredentials tr td .selec" +
                    "tnewiprange {\r\n\t        width: 210px;\r\n        }\r\n        \r\n        #CredentialsTab" +
                    "le tbody tr:nth-child(2n), #mapcredentials tbody tr:nth-child(2n) {\r\n            backgrou" +
                    "nd: #f0f0f0 none repeat scroll 0 0;\r\n        }\r\n\r\n        .SortCredentialList li {\r\n    " +
                    "        width: 100%;\r\n        }\r\n        \r\n        .filtercol \r\n        {\r\n         " +
                    "   background: url(\"");
            // The stylesheet greys out disabled list items and hides .notshown with visibility, so
            // hidden pager buttons keep their space. Relative URLs in an inline style block
            // resolve against the page address, so the search icon path starts with the prefix.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/search.png\") no-repeat scroll right center #FFFFFF;\r\n            border: 1px so" +
                    "lid #CCCCCC;\r\n            font-size: 10px;\r\n            width: 98%;   \r\n        }\r\n   " +
                    "     \r\n        .CredentialBlock {\r\n            width: 235px;\r\n        }\r\n        \r" +
                    "\n        .notshown \r\n        {\r\n            visibility: hidden;   \r\n        }\r\n    " +
                    "    \r\n        .sorting_asc {\r\n           background: url(\"");
            // The sorting_asc header background, using the same prefixed images folder.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sort_desc.png\") no-repeat scroll right center transparent !important;\r\n      " +
                    "  }\r\n        \r\n        .sorting_desc {\r\n            background: url(\"");
            // The sorting_desc header background; both rules use !important so they win over other
            // background rules for the header cells.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sort_asc.png\") no-repeat scroll right center transparent !important;\r\n       " +
                    " }\r\n        \r\n        #CredentialsTable thead tr, #mapcredentials thead tr {\r\n        " +
                    "    background: linear-gradient(to bottom, rgba(248,248,248,1) 0%,rgba(233,233,233,1) 10" +
                    "0%);\r\n        }\r\n    </style>\r\n\r\n\r\n");
        }
        #pragma warning restore 1591
        
        /// <summary>
        /// Builder for the MainContent template; like the head builder, it only attaches a render
        /// delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        #pragma warning disable 1591
        /// <summary>
        /// Writes the main region in this order: the hidden loading overlay, the credentials
        /// toolbar and pagers, the output of CurrentCredentials.aspx, a licence check, and then the
        /// mapping section with CredentialsMappings.aspx. Each section has a pager above and below
        /// with the same classes, so the script updates both at once.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The overlay is fixed and covers the window at z-index 1001, and the message box sits
            // above it at 1009. Both are display:none until ShowLoading.
            @__w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed;text-" +
                    "align: center; width: 100%; height: 100%; z-index: 1001; display: none;\'></div>\r\n    <" +
                    "div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid black; background-color: " +
                    "white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; di" +
                    "splay: none;\'><img style=\'float:left;margin-right:5px;\' src=\'");
            @__w.Write(LS.General.PathPrefix());
            // Section header with an external help link that opens in a new window.
            @__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Processing ...<" +
                    "/div></div>\r\n    \r\n    <div class=\"configbartop\"> Credentials <a href=\"http://www.help-center" +
                    ".example/kb/108/creating-and-mapping-scanning-credentials.html\" class=\"onlinehelp\" " +
                    "target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help" +
                    "</a></div>\r\n\r\n    <div class=\"scanblockcontent\">   \r\n        <a href=\"");
            // The href is the action URL the .addcred click handler opens in StandardDialog, so
            // changing it changes where the add form is loaded from.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=addcred\" rel=\"CredentialsTable\" ti" +
                    "tle=\"Add new Credential\" class=\"btn addcred\" ><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add new Credential" +
                    "</a>            \r\n        <a class=\"btn\" title=\"Import Credentials\" href=\"#\" id=\"impor" +
                    "tBtn\" style=\"margin-left: 5px\"><img src=\"");
            // The Import link's href is "#" because its click handler cancels navigation and opens
            // the import dialog.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/import.png\" style=\"width: 13px\"/><span>&nbsp;Import</span></a>\r\n        &nbs" +
                    "p;&nbsp;<a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("templates/Credential Import.xlsx?");
            // The encoded value from GetWebversion(false) is added as a query string to the
            // template link. The URL therefore changes whenever that value changes, and a copy
            // cached under an earlier value is not reused.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" target=\"_blank\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download import template</a>\r\n    " +
                    "    <br />\r\n        <div style=\"float: left; width: 1267px\" class=\"credentialsscrolli" +
                    "ng\">\r\n            <a class=\"prevcredentialspage notshown prevbtn\" href=\"#\" style=\"" +
                    "float: left; font-weight: bold; margin-right: 7px; margin-top: 7px; *margin-top: 0px;" +
                    "\">\r\n                <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            // Both pager buttons start with notshown; setCredentialsTitle decides whether they
            // appear once the list has rendered.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n     " +
                    "               Previous\r\n            </a>\r\n            <p class=\"credentialsshown" +
                    "\" style=\"font-weight: bold; float: left;\">&nbsp;</p>\r\n            <a class=\"nextcredent" +
                    "ialspage nextbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; m" +
                    "argin-top: 7px; *margin-top: 0px;\" href=\"#\">\r\n                Next\r\n                <im" +
                    "g width=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n     " +
                    "       </a>\r\n            <br/>\r\n        </div>\r\n        <br class=\"clear\"/>\r\n     " +
                    "          \r\n        <div id=\"credentialsholder\">\r\n            ");
            // Executes the credentials list page in-process with page 0, sort column 2 and
            // ascending order. These are the same values credentialspage, credentialssort and
            // credentialsorder start with in the script, so the first AJAX reload keeps the
            // initial view.
            this.Server.Execute(LS.General.PathPrefix() + "Scanning/Credentials/CurrentCredentials.aspx?page=0&credentialssort=2&credentialsorder=asc");
            @__w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <br/>\r\n        <div style=\"fl" +
                    "oat: left; margin-top: 5px;\" class=\"credentialsscrolling\">\r\n            <a class=\"prevc" +
                    "redentialspage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; marg" +
                    "in-right: 7px; margin-top: 7px; *margin-top: 0px;\">\r\n                <img width=\"12\" he" +
                    "ight=\"12\" align=\"middle\" src=\"");
            // The bottom pager repeats the top one's classes, so each script update changes both
            // at once.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n       " +
                    "             Previous\r\n            </a>\r\n            <p class=\"credentialsshown\" s" +
                    "tyle=\"font-weight: bold; float: left;\">&nbsp;</p>\r\n            <a class=\"nextcredentialspa" +
                    "ge nextbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin" +
                    "-top: 7px; *margin-top: 0px;\" href=\"#\">\r\n                Next\r\n                <img wid" +
                    "th=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n      " +
                    "      </a>\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>          \r\n    ");
            // The licence comes from the cache. When HasAccessToFeatures returns false,
            // FeatureError.aspx is executed with the CredentialPriority feature as its integer
            // value, and its output lands between the two sections; the mapping section is written
            // either way.
            LS.License @__tmp1 = ((LS.License)(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)));
            // The doubled comparison is true only when HasAccessToFeatures() returns false.
            if (((@__tmp1.HasAccessToFeatures() == false) 
                        == true)) {
            this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)(LS.Enums.Feature.CredentialPriority)));
            }
            
            // Header of the mapping section, with the same help link as the credentials header.
            @__w.Write("\r\n    <br class=\"clear\"/>          \r\n    <div class=\"configbar\">Credential Mapping " +
                    "<a href=\"http://www.help-center.example/kb/108/creating-and-mapping-scanning-credentials.h" +
                    "tml\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help" +
                    "</a></div>\r\n  \r\n    <div class=\"scanblockcontent\">   \r\n        <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The .addmapping handler opens this SelectCredential.aspx URL (type=mapping, new=1)
            // in a dialog, using the link's title as the dialog title; on success it reloads
            // mappings and credentials.
            @__w.Write("Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping&new=1\" title=\"M" +
                    "ap Credential\" class=\"btn addmapping\" rel=\"mapcredentials\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Map Credentia" +
                    "l</a><br /><br />\r\n        <div style=\"float: left; width: 1267px\" class=\"mappingsscroll" +
                    "ing\">\r\n            <a class=\"prevmappingspage notshown prevbtn\" href=\"#\" style=\"floa" +
                    "t: left; font-weight: bold; margin-right: 7px; margin-top: 7px; *margin-top: 0px;\">\r\n  " +
                    "              <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            // The mapping pagers use the mappings* classes, which setMappingsTitle and the mapping
            // paging handlers act on.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n       " +
                    "             Previous\r\n            </a>\r\n            <p class=\"mappingsshown\" style=" +
                    "\"font-weight: bold; float: left;\">&nbsp;</p>\r\n            <a class=\"nextmappingspage n" +
                    "extbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-top:" +
                    " 7px; *margin-top: 0px;\" href=\"#\">\r\n                Next\r\n                <img widt" +
                    "h=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n     " +
                    "       </a>\r\n            <br/>\r\n        </div>\r\n        <br class=\"clear\"/>\r\n     " +
                    "          \r\n        <div id=\"mappingsholder\">\r\n            ");
            // Executes the mapping list page in-process with page 0, sort column 2 and ascending
            // order, filling #mappingsholder before any script runs.
            this.Server.Execute(LS.General.PathPrefix() + "Scanning/Credentials/CredentialsMappings.aspx?page=0&mappingssort=2&mappingsorder=asc");
            @__w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <br/>\r\n        <div style=\"fl" +
                    "oat: left; margin-top: 5px;\" class=\"mappingsscrolling\">\r\n            <a class=\"prevmapp" +
                    "ingspage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; margin-rig" +
                    "ht: 7px; margin-top: 7px; *margin-top: 0px;\">\r\n                <img width=\"12\" height=" +
                    "\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n            " +
                    "        Previous\r\n            </a>\r\n            <p class=\"mappingsshown\" style=\"fon" +
                    "t-weight: bold; float: left;\">&nbsp;</p>\r\n            <a class=\"nextmappingspage nextbtn" +
                    " notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-top: 7px; " +
                    "*margin-top: 0px;\" href=\"#\">\r\n                Next\r\n                <img width=\"12\" " +
                    "height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n     " +
                    "       </a>\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>          \r\n\r\n");
        }
        #pragma warning restore 1591
        
        /// <summary>
        /// Sets page settings, registers the two content templates under their placeholder names,
        /// then adds two whitespace literals to the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_credentials_default_aspx @__ctrl) {
            // The empty Title leaves the title to the title element written by the head region.
            __ctrl.Title = "";
            // The master is set here, before the content templates are added, so they are placed
            // into that master's placeholders.
            __ctrl.MasterPageFile = "~/Scanning/Scanning.master";
            __ctrl.ResponseEncoding = "utf-8";
            // With view state off, no hidden view-state field carries control state between
            // requests; the page relies on AJAX reloads instead of postbacks.
            __ctrl.EnableViewState = false;
            // With event validation off, postback and callback arguments are not checked against
            // values registered during rendering.
            __ctrl.EnableEventValidation = false;
            // Lets an InitializeCulture override in the base class set the culture before the
            // templates are registered.
            this.InitializeCulture();
            global::System.Web.UI.BuildTemplateMethod @__key;
            global::System.Web.UI.CompiledTemplateBuilder @__var;
            @__key = new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1);
            @__var = new global::System.Web.UI.CompiledTemplateBuilder(@__key);
            // HeadContent has to match a ContentPlaceHolder id in the master chain; a name with no
            // matching placeholder makes the framework throw while building the page.
            this.AddContentTemplate("HeadContent", @__var);
            @__key = new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2);
            @__var = new global::System.Web.UI.CompiledTemplateBuilder(@__key);
            // MainContent receives the body written by __RenderContent2.
            this.AddContentTemplate("MainContent", @__var);
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Whitespace literals only; the regions' content comes from the templates registered
            // above.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, before the tree built here depends on the page
            // being set up.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the static dependency object built by the first constructor, so every
            // instance reports the same six files.
            this.AddWrappedFileDependencies(global::ASP.scanning_credentials_default_aspx.@__fileDependencies);
            // From here on, reads of the form, query string and cookies are checked, and content
            // the framework judges dangerous raises HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed value for every instance of this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -285309943;
        }
        
        /// <summary>
        /// Passes the request to the base page handler, which runs the whole page lifecycle,
        /// including FrameworkInitialize and rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
