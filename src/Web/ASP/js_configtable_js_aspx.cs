/*
 * Serves the ConfigTable client script through the page pipeline: no controls are built, and a
 * render delegate writes one long JavaScript text to the response, with server values spliced in
 * at fixed points. The constructor records the page's own virtual path as a file dependency once
 * per AppDomain. FrameworkInitialize then sets script response headers, registers the render
 * delegate and attaches that dependency, and rendering emits the script. The emitted script turns
 * HTML tables into DataTables, makes their plain cells editable in place, and sends row contents
 * as JSON objects built by GetSubmitJSONrow to a caller-given action URL. It also adds, pushes and
 * deletes rows and saves checkbox and dropdown changes, using a dummy row in each table as the
 * template for new rows.
 */
namespace ASP {
    using System.Data.SqlTypes;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.DirectoryServices;
    using System.Linq;
    using System.Web.SessionState;
    using System.Data;
    using System.Data.SqlClient;
    using LS;
    using Microsoft.VisualBasic;
    using System.Web.UI.HtmlControls;
    using Microsoft.SqlServer.Server;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Security.Principal;
    
    /// <summary>
    /// Implementing IReadOnlySessionState gives requests read access to session state without the
    /// exclusive per-session lock, so several requests for this script from one session can run
    /// side by side.
    /// </summary>
    public class js_configtable_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Static, so every instance in the AppDomain shares it; it tells the constructor whether
        /// __fileDependencies has already been built.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Built once from the page's own path and handed to AddWrappedFileDependencies on every
        /// request, so all instances share the same object.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// DebuggerNonUserCode lets the debugger step over this constructor when only user code is
        /// being debugged.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_configtable_js_aspx() {
            string[] dependencies;
            // Assigned on every construction, outside the one-time block, because the virtual path
            // belongs to each instance while the dependency list is static.
            this.AppRelativeVirtualPath = "~/js/ConfigTable.js.aspx";
            // Only a construction that finds the flag false enters here; later ones reuse the
            // stored dependency object.
            if ((global::ASP.js_configtable_js_aspx.__initialized == false)) {
                dependencies = new string[1];
                // The page depends only on its own file, so the array holds exactly one path.
                dependencies[0] = "~/js/ConfigTable.js.aspx";
                // GetWrappedFileDependencies converts the path array into the object form that
                // AddWrappedFileDependencies takes in FrameworkInitialize.
                global::ASP.js_configtable_js_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Raised after the assignment, so for constructions that run one after another the
                // block above runs once.
                global::ASP.js_configtable_js_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of Context.Profile; the cast throws InvalidCastException if the profile
        /// object is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page from wiring Page_Load-style methods by name, so output
        /// comes only from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax; the cast throws if the application
        /// object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Called once per request from FrameworkInitialize with the page itself as __ctrl; it
        /// turns the page into a script response and swaps normal control rendering for
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(js_configtable_js_aspx __ctrl) {
            // Labels the body as JavaScript so clients treat it as script rather than HTML.
            __ctrl.ContentType = "text/javascript";
            // Sets the charset announced with the response and used to encode the text written by
            // the render delegate.
            __ctrl.ResponseEncoding = "utf-8";
            // The response carries no form, so view state and event validation have nothing to
            // round-trip and are switched off.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Runs before the render delegate is registered, so any culture it applies is already
            // in force when the script text, including the LS.Tr.Do values, is written.
            this.InitializeCulture();
            // From here on, rendering this page calls __Render__control1 instead of rendering
            // child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole script in one pass. The text is emitted as fixed chunks: four
        /// LS.General.PathPrefix() results are placed directly before relative paths such as
        /// images/loading.gif, and three LS.Tr.Do results are placed inside the confirmation
        /// dialog. Moving any chunk boundary changes where these values land in the JavaScript.
        /// Nothing here reads the request, so every response carries the same script apart from
        /// those inserted values.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Response.Expires counts minutes, so 10080 lets clients cache the script for seven
            // days, and a changed script may not reach a browser holding a cached copy until then.
            this.Response.Expires = 10080;
            // Array.prototype.remove deletes every occurrence of each argument in place and
            // returns the array, so [1,2,1,3].remove(1) leaves [2,3]. indexOf is installed only
            // when the browser lacks it, and it compares with ===. MakeConfigtablesArray runs
            // Configtable for each element matching selector. It stores each result on the
            // returned array under the element id rather than a numeric index, and tags that
            // object with actionsrc and id for AddtoTable. It also copies each select's current
            // value into data-prev so that a failed save can restore it.
            __w.Write("\r\n/*\r\n    * return = array dataTable[table.id]\r\n    * EDITABLE\r\n        action = table." +
                    "id || CHK+table.id || SELECT+table.id\r\n        POST object =   -table>td where ti" +
                    "tle isset =>td.title:value\r\n                        -checkbox.title:1|0\r\n\r\n    " +
                    "* DELETE LINK ->    .table-action-deletelink\r\n                        action" +
                    " = this.rel\r\n\r\n    * PUSH LINK -> .table-action-push\r\n                    ad" +
                    "d to table = this.rel\r\n                    actionsrc = this.href\r\n\r\n\r\n    * ADD" +
                    "FORM ->    src = dialog-formsrc, \r\n                    title = dialog-title, " +
                    "\r\n                    this.rel = table-id\r\n*/\r\nArray.prototype.remove = functio" +
                    "n () {\r\n    var what, a = arguments, L = a.length, ax;\r\n    while (L && this.le" +
                    "ngth) {\r\n        what = a[--L];\r\n        while ((ax = this.indexOf(what)) != -" +
                    "1) {\r\n            this.splice(ax, 1);\r\n        }\r\n    }\r\n    return this;\r\n};\r\n//" +
                    "FIX IE5-6-7\r\nif (!Array.prototype.indexOf) {\r\n    Array.prototype.indexOf = fun" +
                    "ction (what, i) {\r\n        i = i || 0;\r\n        var L = this.length;\r\n        w" +
                    "hile (i < L) {\r\n            if (this[i] === what) return i;\r\n            ++i;\r\n   " +
                    "     }\r\n        return -1;\r\n    };\r\n}\r\n\r\nfunction MakeConfigtablesArray(selecto" +
                    "r, actionsrc, options, pushdelete, callback, functions, customoptions) {\r\nvar ta" +
                    "bles = new Array();\r\n    //make DataTables + push to array\r\n    $(selector).e" +
                    "ach(function (key, value) {\r\n        //push array\r\n        var id = $(value).a" +
                    "ttr(\"id\");\r\n        var tbl = Configtable(id, actionsrc, options, pushdelete, cal" +
                    "lback, functions, customoptions);\r\n        tbl.actionsrc = actionsrc;\r\n        tb" +
                    "l.id = id;\r\n        tables[id] = tbl;\r\n        $(value).find(\'select\').each(funct" +
                    "ion() {\r\n            $(this).attr(\'data-prev\', $(this).val());\r\n        });\r\n    }" +
                    ");\r\n\r\n    //Add form links\r\n    //Get buttons by rel\r\n    $(selector).each(fun" +
                    "ction(){\r\n        var tableID = $(this).attr(\"id\");\r\n        $(\".AddForm[rel=\"+" +
                    "tableID+\"]\").each(function(){\r\n            $(this).off(\"click\");\r\n            $(this" +
                    ").on(\'click\', function (event) {\r\n                event.preventDefault();\r\n       " +
                    "         var src = this.href;\r\n                var title = this.title;\r\n          " +
                    "      var tableid = this.rel;\r\n                //Show standard dialog\r\n            " +
                    "    if (tableid.indexOf(\"configTbl\") >= 0){\r\n                    if(options.share" +
                    "FilledIn== \"true\"){\r\n                        StandardDialog(src, title, function" +
                    " (data) {return AddtoTable(window.tables[tableid], $.parseJSON(data), callback, fu" +
                    "nctions, customoptions); //add data to table                  //TODO:Performance f" +
                    "ix???\r\n                        }, undefined, undefined,undefined, functions);\r\n    " +
                    "                }else{\r\n                        CustomAlert(\"Provide an account w" +
                    "ith read-execute rights only on the shared folder.<br/>Using an administrator accou" +
                    "nt is a severe security risk!<br/>This password will be accessible to all users. Cl" +
                    "ick <a href=\'");
            // In the second loop, every .AddForm link whose rel equals a table id loses its click
            // handlers and gets one new handler, so calling the function again does not stack
            // handlers. For table ids containing configTbl, the dialog opens only when
            // options.shareFilledIn is the string "true", so options must be an object there.
            // Otherwise a warning alert is shown whose link points at
            // deployment/packageshares.aspx after this PathPrefix() value.
            __w.Write(LS.General.PathPrefix());
            // Both dialog branches pass StandardDialog a callback that parses the returned text as
            // JSON and hands it to AddtoTable with window.tables[tableid], not with the array this
            // function returns. The caller must therefore publish that array as window.tables
            // before any form is submitted. GetCredentialType maps the string codes '1' to '4' to
            // Windows, SNMP, SSH and VMware. A switch compares with ===, so the number 3 or any
            // unknown code yields Windows.
            __w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\",\"Warning\",\"warning\");\r\n " +
                    "                   }\r\n                }else{\r\n                    StandardDial" +
                    "og(src, title, function (data) {return AddtoTable(window.tables[tableid], $.parseJ" +
                    "SON(data), callback, functions, customoptions); //add data to table                  " +
                    "//TODO:Performance fix???\r\n                    }, undefined, undefined,undefined" +
                    ", functions);\r\n                }\r\n            }); \r\n        });\r\n    });\r\n    \r\n" +
                    "    return tables;\r\n}\r\n\r\n\r\n/* GENERAL FUNCTIONS (NOT FOR DATATABLE) */\r\n\r\nfunc" +
                    "tion GetCredentialType(nr) {\r\n    switch (nr) {\r\n        case \'1\':\r\n            r" +
                    "eturn \"Windows\";\r\n        case \'2\':\r\n            return \"SNMP\";\r\n        case" +
                    " \'3\':\r\n            return \"SSH\";\r\n        case \'4\':\r\n            return \"VMwa" +
                    "re\";\r\n    }\r\n    return \"Windows\";\r\n}\r\n\r\n/* FUNCTION FOR LOADING AJAX */\r\nfunc" +
                    "tion LoadWithEffect(target, src) {\r\n\r\n    $(target).append(\"<img src=\'");
            // LoadWithEffect appends a loading image whose URL starts with this prefix, then .load
            // fetches src into target, and the loaded HTML replaces the target's content, image
            // included.
            __w.Write(LS.General.PathPrefix());
            // Configtable hides a table whose tbody holds exactly one row, the dummy row, then
            // picks a sort type per header cell from the first body row. A select in the first
            // non-dummy row gives dropdown-allformat, text matching the date pattern (such as
            // 31/12/2020 or 2020-1-05 9:30) gives date-allformat, and other text keeps the
            // default. DataTables runs without paging, filtering or initial sort, bDestroy lets a
            // later call for the same id replace the instance, and keys in options override these
            // defaults. fnInitComplete makes plain cells editable, using functions.noPostCallback
            // instead of src and functions.editCallback instead of callback when set.
            __w.Write("images/loading.gif\'>\");\r\n    $(target).load(src,\'\', function(event) {\r\n        //" +
                    "load finished\r\n        \r\n    });\r\n    \r\n}\r\n\r\n\r\n/* function for indiviual table */" +
                    "\r\nfunction Configtable(id, src, options, pushdelete, callback, functions, customop" +
                    "tions) {\r\n\r\n    //if table = empty -> hide\r\n    if($(\'#\' + id + \" tbody tr\").leng" +
                    "th == 1) $(\'#\' + id).hide();\r\n    \r\n    var sortingcols = new Array();\r\n    \r\n    var " +
                    "sortcolsteller = 0;\r\n    $(\'#\' + id + \" thead tr:first-child th\").each(function() {" +
                    "\r\n        var checkdatehtml = $(\'#\' + id + \' tbody tr:first-child td:nth-child(\' + (" +
                    "sortcolsteller + 1) + \')\').html();\r\n        var nodate = checkdatehtml === unde" +
                    "fined ? null : checkdatehtml.match(/^((\\d\\d)?\\d\\d)[\\/\\.-](\\d\\d?)[\\/.-]((\\d\\d)?\\d\\d)((\\s?)" +
                    "(\\d\\d?)[\\:](\\d\\d?))?$/) === null;\r\n        var isdropdowncol = $(\'#\' + id + \' tbody t" +
                    "r:not(.dummy):first td:nth-child(\' + (sortcolsteller + 1) + \')\').find(\'select\').le" +
                    "ngth >0;\r\n        sortingcols[sortcolsteller++] = isdropdowncol? { \"sType\": \"dropd" +
                    "own-allformat\" } : nodate ? null : { \"sType\": \"date-allformat\" };\r\n    });\r\n\r\n    " +
                    "var opts = {\r\n        \"bPaginate\": false,\r\n        \"bScrollCollapse\": true,\r\n   " +
                    "     \"binfo\": false,\r\n        \"bFilter\": false,\r\n        \"bDestroy\": true,\r\n       " +
                    " \"aaSorting\" : [],\r\n        \"aoColumns\": sortingcols,\r\n\r\n        \"fnInitComplete" +
                    "\": function () {\r\n            //MAKE EDITABLE\r\n            if(functions != undefi" +
                    "ned){\r\n                if(functions.noPostCallback == undefined){\r\n                " +
                    "    if(functions.editCallback == undefined){\r\n                        MakeEditable(" +
                    "\'#\' + id + \' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTabl" +
                    "es_empty)\', src, callback, undefined, customoptions);\r\n                    }else{\r\n " +
                    "                       MakeEditable(\'#\' + id + \' tr td:not(:has(img),:has(input),:h" +
                    "as(a),:has(select),.lock,.dataTables_empty)\', src, functions.editCallback, undefi" +
                    "ned, customoptions);\r\n                    }\r\n                }else{\r\n            " +
                    "        if(functions.editCallback == undefined){\r\n                        MakeEdit" +
                    "able(\'#\' + id + \' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.data" +
                    "Tables_empty)\', functions.noPostCallback, callback, undefined, customoptions);\r\n  " +
                    "                  }else{\r\n                        MakeEditable(\'#\' + id + \' tr" +
                    " td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTables_empty)\', func" +
                    "tions.noPostCallback, functions.editCallback, undefined, customoptions);\r\n        " +
                    "            }\r\n                }\r\n            }else{\r\n            MakeEditable(\'#" +
                    "\' + id + \' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTables_" +
                    "empty)\', src, callback, undefined, customoptions);\r\n            }\r\n            //ON" +
                    " SELECT/CHECKBOX change\r\n\r\n            $(document).off(\"change\",\'#\' + id + \" tr td" +
                    ":not(.lock)>input[type=checkbox], #\" + id + \" tr td:not(.lock)>select\"); // clear f" +
                    "ix\r\n            $(document).on(\"change\",\'#\' + id + \" tr td:not(.lock)>input[type=chec" +
                    "kbox], #\" + id + \" tr td:not(.lock)>select\", function () {\r\n            \r\n       " +
                    "         var that = $(this);\r\n\r\n                /* update selected attribute for d" +
                    "ropdown on change */\r\n                var isSelect = that.is(\'select\');\r\n          " +
                    "      if(isSelect) {\r\n                    $(\"option[value=\'\" + this.value + \"\']\", th" +
                    "is).attr(\"selected\", \"selected\").siblings().removeAttr(\"selected\");\r\n              " +
                    "  }\r\n\r\n                var act = \"\";   \r\n                var isCheckbox = $(this).is" +
                    "(\"input[type=checkbox]\");\r\n                if (isCheckbox) { //get action\r\n         " +
                    "           act = \"CHK\" + $(this).closest(\"table\").attr(\"id\");\r\n                } else" +
                    " if ($(this).is(\"select\")) {\r\n                    act = \"SELECT\" + $(this).closest(" +
                    "\"table\").attr(\"id\");\r\n                }\r\n                var ret = GetSubmitJSONro" +
                    "w(this, act); //get jsonRow data\r\n                //POST!!!\r\n                $.ajax" +
                    "Setup({ cache: false });\r\n                $.post(src, ret, function(data){\r\n       " +
                    "             var json = \"\";\r\n\r\n                    try{\r\n                        jso" +
                    "n = JSON.parse(data);\r\n                    } catch(error){}\r\n\r\n                    if(j" +
                    "son == \"\" || !json.Error){ \r\n                        that.attr(\'data-prev\', that.va" +
                    "l());\r\n                        if(functions != undefined){\r\n                        " +
                    "    if(functions.tableSaveCallback != undefined){\r\n                               " +
                    " functions.tableSaveCallback($(that))\r\n                            }\r\n                 " +
                    "       }\r\n                    }else{\r\n                        CustomAlert(json.Emsg, " +
                    "\"\", \"error\");\r\n                        if(isCheckbox){\r\n                          " +
                    "  that.prop(\"checked\", !that.is(\":checked\"))\r\n                        }\r\n               " +
                    "     }\r\n                    \r\n                    /* update cached data */\r\n         " +
                    "           if(isSelect) {\r\n                        var oTable = that.closest(\"tab" +
                    "le\").DataTable();\r\n                        var pos = oTable.fnGetPosition(that.cl" +
                    "osest(\"td\")[0]);\r\n                        oTable.fnUpdate(that[0].outerHTML, pos[0]," +
                    " pos[1], false);\r\n                    }\r\n\r\n                }).fail(function (xhr, st" +
                    "atus, error) { //Save changes\r\n                    if(that.attr(\'data-prev\') != u" +
                    "ndefined) that.val(that.attr(\'data-prev\'));\r\n                    CustomAlert(xhr.r" +
                    "esponseText);\r\n                });\r\n            });\r\n            //DELETE links\r" +
                    "\n            $(document).off(\'click\', \'#\' + id + \" .table-action-deletelink\"); //" +
                    "clear fix\r\n            $(document).on(\'click\', \'#\' + id + \" .table-action-deletel" +
                    "ink\",function (event) {\r\n                event.preventDefault();\r\n                va" +
                    "r ret = GetSubmitJSONrow(this, this.rel);\r\n                var from = this;\r\n     " +
                    "           var row = $(this).closest(\"tr\").get(0);\r\n                var rowid = $" +
                    "(row).children().filter(\".dummy\").text();\r\n                if(this.rel == \"delPack" +
                    "age\") rowid = $(row).children().filter(\".dummy[axis=\'packageID\']\").text();\r\n        " +
                    "        var text = \"Are you sure you want to delete this row?\";\r\n                " +
                    "var extratext = \"\";\r\n                \r\n                switch(this.rel){\r\n          " +
                    "          case \"delassetgroup\" :\r\n                        var nrassets = $(this)." +
                    "parent().prev().prev().html();\r\n                        if (nrassets == 1) extrat" +
                    "ext = \"This group contains \" + nrassets + \" member... \\n\\r\";\r\n                    " +
                    "    else if (nrassets > 1) extratext = \"This group contains \" + nrassets + \" membe" +
                    "rs... \\n\\r\";\r\n                        Delete(extratext + text, rowid, from, ret,src, " +
                    "id, callback, functions); \r\n                        break;\r\n                    cas" +
                    "e \"delStep\" : \r\n                        text = \"Are you sure you want to delete thi" +
                    "s step?\";\r\n                        $.post(\"");
            // Handlers are bound on document with off before on, so rows added later are covered
            // and re-running Configtable for an id does not bind twice. A checkbox or select
            // change posts the row with action CHK or SELECT plus the table id, and $.ajaxSetup
            // turns off caching for every later jQuery request. A reply that is not JSON or lacks
            // Error counts as success and refreshes data-prev. An Error reply alerts Emsg and
            // flips a checkbox back, and a failed request restores data-prev. Delete links use
            // their rel as action, and delStep first asks this prefix plus DeploymentActions.aspx
            // whether the step is referenced.
            __w.Write(LS.General.PathPrefix());
            // A True reply adds a note to the prompt. Push links post the row with action PUSH
            // plus the table id to their href, add the returned rows to window.tables[rel] through
            // AddtoTable, and remove the source row unless pushdelete is exactly false. Delete
            // confirms, posts ret to src, and treats an unparseable reply as success. A Cascade
            // error raises a second question; the outer succes stays false, so only that
            // question's handler posts data.Action and removes the row. On removal, a selected row
            // hands selection to the previous, then the next, non-dummy row. A table left with
            // only its dummy row is hidden, and cloudConfigTable rows stay.
            __w.Write("deployment/DeploymentActions.aspx?action=isReferenced&id=\"+rowid,function(response" +
                    "){\r\n                            if(response == \"True\"){\r\n                           " +
                    "     extratext = \"This step is referenced by other steps. Deleting it will replace" +
                    " all references with \'Next\'. <br>\";\r\n                            }\r\n                " +
                    "            Delete(extratext + text, rowid, from, ret, src, id, callback, functions" +
                    "); \r\n                        })\r\n                        break;\r\n                    d" +
                    "efault : \r\n                        Delete(extratext + text, rowid, from, ret, src," +
                    " id, callback, functions); \r\n                        break;\r\n                }\r\n\r\n   " +
                    "         });\r\n\r\n            //PUSH links\r\n            $(document).off(\"click\",\'#" +
                    "\' + id + \" .table-action-push\"); //clear fix\r\n            $(document).on(\'click\'" +
                    ", \'#\' + id + \" .table-action-push\",function (event) {\r\n                event.preve" +
                    "ntDefault();\r\n                var ret = GetSubmitJSONrow(this, \"PUSH\" + id);\r\n\r\n    " +
                    "            var addtoid = this.rel; //addtotableID\r\n                var serverac" +
                    "tion = this.href;\r\n\r\n                var row = $(this).closest(\"tr\").get(0);\r\n    " +
                    "            var from = this;\r\n                $.post(serveraction, ret, function (" +
                    "data) {\r\n                    //Remove Row from GUI\r\n                    if (pushdele" +
                    "te != false) $(from).closest(\'#\' + id).dataTable().fnDeleteRow(row);\r\n              " +
                    "      //add to table \r\n                    AddtoTable(window.tables[addtoid], da" +
                    "ta, callback, functions);\r\n\r\n                }, \"json\").fail(function (xhr, status" +
                    ", error) {\r\n                    alert(xhr.responseText);\r\n                });\r\n      " +
                    "      });\r\n        }\r\n    };\r\n\r\n    $.extend(opts, options);\r\n\r\n\r\n    var oTable = $" +
                    "(\'#\' + id).dataTable(opts);\r\n    return oTable;\r\n}\r\n\r\nfunction Delete(text, id, delet" +
                    "eBtn, ret, src, datatable,callback, functions){\r\n    var row = $(deleteBtn).closest" +
                    "(\"tr\").get(0);\r\n    CustomConfirmdialog(text, function (da) {\r\n        if(da) {\r\n  " +
                    "          $.post(src, ret, function (data) {\r\n                    //try parse jso" +
                    "n if error -> return + show message\r\n            try{\r\n                if(data !" +
                    "= undefined && data != \"\"){\r\n\r\n                    data = $.parseJSON(data);\r\n      " +
                    "                              \r\n                    if(data.Error){\r\n               " +
                    "         if(data.ErrorType === \"Cascade\"){\r\n                        var succes = f" +
                    "alse;\r\n                            CustomConfirmdialog(data.Emsg , function (succes)" +
                    "{\r\n                                if(succes){\r\n                                    $." +
                    "post(src,{action : data.Action, id: id},\r\n                                        fun" +
                    "ction(){\r\n                                            if(functions.cascadeCallback!" +
                    "=undefined) \r\n                                            {functions.cascadeCallback()" +
                    "};\r\n                                        });\r\n                                       " +
                    "         \r\n                                        //if selected row -> select nex" +
                    "t or previous\r\n                                        if ($(row).hasClass(\"selected" +
                    "row\")) {\r\n                                            var next = $(row).next().fin" +
                    "d(\"td:first\");\r\n                                            if (next.length != 0" +
                    ") next.trigger(\"click\");\r\n                                            else if ($(row" +
                    ").prev().find(\"td:first\").length != 0) $(row).prev().find(\"td:first\").trigger(" +
                    "\"click\");\r\n                                            //if empty do nothing\r\n   " +
                    "                                     }\r\n                                                " +
                    "    \r\n                                        //Remove Row from GUI\r\n                " +
                    "                            var datatble = $(deleteBtn).closest(\'#\' + datatable)" +
                    ".dataTable();\r\n                                            var rowIndex = $(row).in" +
                    "dex();\r\n                                            datatble.fnDeleteRow(row);\r\n   " +
                    "                                         if(callback != undefined) callback(ret,\"de" +
                    "lete\",\"\",rowIndex);\r\n                                            \r\n                  " +
                    "                          //if no rows -> hide table\r\n                              " +
                    "              if (datatble.fnGetData().length == 1) {\r\n                           " +
                    "                 $(\'#\' + datatable).hide();\r\n                                       " +
                    "     }\r\n                                }\r\n                            }); \r\n      " +
                    "                      if(!succes) return false;\r\n                        }else{\r\n  " +
                    "                          CustomAlert(data.Emsg,\"Server Error!\", \"error\");\r\n      " +
                    "                      return false;\r\n                        }\r\n                    " +
                    "}\r\n                }\r\n            }catch(e){}\r\n\r\n\r\n                //if selected" +
                    " row -> select next or previous\r\n                if ($(row).hasClass(\"selectedrow" +
                    "\")) {\r\n                    //if licensetable: remove title\r\n                    if (" +
                    "deleteBtn.rel == \"delLicense\") $(\"#licensetitle\").text(\"\");\r\n                    //i" +
                    "f oslicenszetable remove title\r\n                    if (deleteBtn.rel == \"delosLicen" +
                    "se\") $(\"#Osdetailstitle\").text(\"\");\r\n\r\n                    var next = $(row).next();" +
                    "\r\n                    var prev = $(row).prev();\r\n\r\n                    if (prev.lengt" +
                    "h != 0){\r\n                        if(!prev.hasClass(\"dummy\")){\r\n                 " +
                    "           prev.children().eq(0).trigger(\"click\");\r\n                        }else i" +
                    "f(prev.index()-1 >= 0){\r\n                            prev.prev().children().eq(0)" +
                    ".trigger(\"click\");\r\n                        }else{\r\n                            if (" +
                    "next.length != 0) {\r\n                                if(!next.hasClass(\"dummy\")){\r\n   " +
                    "                                 next.children().eq(0).trigger(\"click\");\r\n            " +
                    "                    }else if(next.index()+1 >= next.parent().children().length-1)" +
                    "{\r\n                                    next.next().children().eq(0).trigger(\"click" +
                    "\");\r\n                                }else{\r\n                                    $(del" +
                    "eteBtn).parents().eq(2).find(\'.dummy\').children().eq(0).trigger(\"click\");\r\n      " +
                    "                          }\r\n                            }else{\r\n                     " +
                    "           $(deleteBtn).parents().eq(2).find(\'.dummy\').children().eq(0).trigger(\"cli" +
                    "ck\");\r\n                            }\r\n                        }\r\n                    " +
                    "}else if (next.length != 0) {\r\n                        if(!next.hasClass(\"dummy\")){\r" +
                    "\n                            next.children().eq(0).trigger(\"click\");\r\n              " +
                    "          }else if(next.index()+1 <= next.parent().children().length-1){\r\n          " +
                    "                  next.next().children().eq(0).trigger(\"click\");\r\n                    " +
                    "    }else{\r\n                            $(deleteBtn).parents().eq(2).find(\'.dummy\').c" +
                    "hildren().eq(0).trigger(\"click\");\r\n                        }\r\n                    }else{" +
                    "\r\n                        $(deleteBtn).parents().eq(2).find(\'.dummy\').children().eq(0" +
                    ").trigger(\"click\");\r\n                    }\r\n                }\r\n\r\n\r\n                /" +
                    "/Credentials check if in use\r\n                if (deleteBtn.rel == \"delIP\" || deleteB" +
                    "tn.rel == \"delDomain\") {\r\n                    //loop\r\n                    $(\"a.liDelete" +
                    "\", row).each(function () {\r\n                        var id = this.rel;\r\n               " +
                    "         if (id != \"\") {\r\n                            $(\".credname\" + id, row).remove(" +
                    ");\r\n                            if (!Checkcredinuse(id)) $(\"#CredentialsTable tr#\" " +
                    "+ id + \" td:nth-child(5)\").html(\"<span class=\'rred\'>Not mapped</span>\");\r\n          " +
                    "              }\r\n                    });\r\n\r\n\r\n\r\n                }\r\n\r\n\r\n\r\n           " +
                    "     var datatble = $(deleteBtn).closest(\'#\' + datatable).dataTable();\r\n            " +
                    "    var rowIndex = $(row).index();\r\n                if (datatable != \"cloudConfigT" +
                    "able\") {\r\n                    datatble.fnDeleteRow(row);\r\n                    if(c" +
                    "allback != undefined) callback(ret,\"delete\",\"\",rowIndex);\r\n                    if(fu" +
                    "nctions != undefined && functions.deleteCallback != undefined) functions.deleteCall" +
                    "back();\r\n                    \r\n                    //if no rows -> hide table\r\n     " +
                    "               if (datatble.fnGetData().length == 1) {\r\n                        $(\'#\'" +
                    " + datatable).hide();\r\n                    }\r\n                }\r\n\r\n\r\n\r\n\r\n       " +
                    " }).fail(function (xhr, status, error) {\r\n                CustomAlert(xhr.responseT" +
                    "ext, \"Error\", \"error\");\r\n            });\r\n\r\n        }\r\n    });\r\n}\r\n\r\n/* This fu" +
                    "nction adds data to table and makes td\'s editable*/\r\nfunction AddtoTable(table, " +
                    "data, callback,functions, customoptions) {\r\n    //append error to dialog, no ale" +
                    "rt\r\n    if (data.Error == true) {\r\n\r\n        //width = width - 155px;\r\n        var" +
                    " width = Math.round($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").w" +
                    "idth() - 155);\r\n        $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpan" +
                    "e .verror\").remove();\r\n        $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-b" +
                    "uttonpane\").prepend(\"<div style=\'float: left;width: \"+width+\"px;\' class=\'verror\'><s" +
                    "pan class=\'rred\'>Error while saving:<br /> \" + data.Emsg + \"</span><br/></div>\");\r" +
                    "\n        \r\n        //reset position to center\r\n\r\n\r\n       // CustomAlert(\"Error w" +
                    "hile adding data: \" + data.Emsg);\r\n        return false;\r\n    }\r\n\r\n\r\n\r\n    //add d" +
                    "elete link + image td\r\n    var dellink = $(\"#\" + table.id).find(\".dummy td:last-ch" +
                    "ild\").clone();\r\n    var firsticon = $(\"#\" + table.id).find(\".dummy td:first-child" +
                    "\").clone();\r\n    for (var i = 0; i < data.AddedRows.length; i++) {\r\n        if (" +
                    "table.id != \"widgettable\" && table.id != \"edittsysactions\" && table.id != \"editTsys" +
                    "useractions\" && table.id != \"edittsysassettypes\" && table.id != \"tblAlertDetails\" &" +
                    "& table.id != \"dashboardtable\" && table.id != \"acteditEventlogscan\" && table.id != " +
                    "\"relationtypestable\" && table.id != \"tbltickettypes\" && table.id != \"tblticketstate" +
                    "s\" && table.id != \"tblpriorities\" && table.id != \"displayedclientrelations\" && tabl" +
                    "e.id != \"tblnews\" && table.id != \"tbldeadlines\" && table.id != \"typeExclusionTable" +
                    "\" && table.id != \"conditionTbl\" && table.id != \"edittsysreports\"  && table.id != \"" +
                    "acteditexclusion\" && table.id != \"actaddscanningtarget\" && table.id != \"actDatabase" +
                    "Replication\" && table.id != \"tblticketsources\") data.AddedRows[i].unshift(firsticon" +
                    ".html());\r\n        var secondlast = $(\"#\" + table.id).find(\".dummy td.secondlast" +
                    "\").clone();\r\n        if(secondlast.html() != undefined) data.AddedRows[i].push(sec" +
                    "ondlast.html());\r\n        if(table.id != \'tblcustomfields\') data.AddedRows[i].push(" +
                    "dellink.html());\r\n    }\r\n\r\n    //Table.add datata\r\n    var addedData = table.f" +
                    "nAddData(data.AddedRows);\r\n    //add TD title\r\n    var oSettings = table.fnSettin" +
                    "gs();\r\n    \r\n    if(addedData.length != 0){\r\n        //set display table\r\n        $" +
                    "(\"#\" + table.id).show();\r\n    }\r\n\r\n    var nTr = undefined;\r\n    for (var j = 0; " +
                    "j < addedData.length; j++) { //foreach added row\r\n      \r\n        nTr = oSettings" +
                    ".aoData[addedData[j]].nTr;\r\n\r\n        if(table.newRowCount != undefined){\r\n     " +
                    "   $(nTr).attr(\"tempID\",table.newRowCount+1);\r\n        table.newRowCount++;\r\n    " +
                    "    }\r\n        \r\n        var teller = 0;\r\n        $(nTr).find(\'td\').each(function (" +
                    "index, value) {//loop columns\r\n            teller++;\r\n            $(this).find(\'se" +
                    "lect\').each(function() {\r\n                $(this).attr(\'data-prev\', $(this).val())" +
                    ";\r\n            });\r\n            var title = $(\"#\" + table.id).find(\".dummy td:nth" +
                    "-child(\" + teller + \")\").attr(\"axis\");\r\n            var cclass = $(\"#\" + table.i" +
                    "d).find(\".dummy td:nth-child(\" + teller + \")\").attr(\"class\");\r\n            $(this)" +
                    ".attr(\"axis\", title);\r\n            $(this).attr(\"class\", cclass);\r\n            if" +
                    " ($(this).find(\"img\").length == 0 && $(this).find(\"input\").length == 0 && $(this)." +
                    "find(\"a\").length == 0 && $(this).find(\"select\").length == 0) {\r\n                " +
                    "//Make Editable\r\n                if (!$(this).hasClass(\"dummy\") && !$(this).hasClas" +
                    "s(\"lock\")){\r\n                    if(functions != undefined){\r\n                     " +
                    "   if(functions.noPostCallback == undefined){\r\n                            if(functi" +
                    "ons.editCallback == undefined){\r\n                                MakeEditable($(th" +
                    "is), table.actionsrc, callback, undefined, customoptions);\r\n                       " +
                    " }else{\r\n                                MakeEditable($(this), table.actionsrc, funct" +
                    "ions.editCallback, undefined, customoptions);\r\n                            }\r\n     " +
                    "                   }else{\r\n                            if(functions.editCallback ==" +
                    " undefined){\r\n                                MakeEditable($(this), functions.noPost" +
                    "Callback, callback, undefined, customoptions);\r\n                            }else{\r\n" +
                    "                                MakeEditable($(this), functions.noPostCallback, fu" +
                    "nctions.editCallback, undefined, customoptions);\r\n                            }\r\n  " +
                    "                      }\r\n                    }else{\r\n                        MakeEdi" +
                    "table($(this), table.actionsrc, callback, undefined, customoptions);\r\n             " +
                    "       }\r\n                }\r\n            } else {//copy style\r\n                var" +
                    " style = $(\"#\" + table.id).find(\".dummy td:nth-child(\" + teller + \")\").attr(\"style\")" +
                    ";\r\n                $(this).attr(\"style\", style);\r\n            }\r\n        });\r\n\r\n " +
                    "       // odd/even classes fix (dummy problem)\r\n        if($(\"#\" + table.id + \" tb" +
                    "ody tr.dummy\").length > 0) {\r\n            if(($(\"#\" + table.id + \" tbody tr\").lengt" +
                    "h > 2 && $(\"#\" + table.id + \" tbody tr:last-child\").prev().hasClass(\'dummy\')) || $(\"#" +
                    "\" + table.id + \" tbody tr:last-child\").attr(\'class\') == $(\"#\" + table.id + \" tbody " +
                    "tr:last-child\").prev().attr(\'class\')) {\r\n                if($(\"#\" + table.id + \" t" +
                    "body tr:last-child\").hasClass(\'even\'))  {\r\n                        $(\"#\" + table.i" +
                    "d + \" tbody tr:last-child\").removeClass(\'even\').addClass(\'odd\');\r\n                }\r" +
                    "\n                else {\r\n                    $(\"#\" + table.id + \" tbody tr:last-chil" +
                    "d\").removeClass(\'odd\').addClass(\'even\');\r\n                }\r\n            }\r\n        " +
                    "    else if ($(\"#\" + table.id + \" tbody tr:not(.dummy)\").length == 1) {\r\n           " +
                    "     $(\"#\" + table.id + \" tbody tr:last-child\").removeClass(\'even\').addClass(\'odd\'" +
                    ");\r\n            }\r\n        }\r\n        \r\n        //animate\r\n        HighlightOb" +
                    "ject(nTr);\r\n    }\r\n    //click for selectable\r\n    if ($(\"#\" + table.id).hasClass" +
                    "(\"selectable\")) $(nTr).find(\"td:first\").trigger(\"click\");\r\n    \r\n    if(callback !" +
                    "= undefined) callback(table.id, \"insert\", data.AddedRows[0], nTr);\r\n\r\n    if(table." +
                    "id == \"actaddscanningtarget\"){\r\n        $(nTr).find(\"td:last\").css(\"border\",\"none" +
                    "\");\r\n        $(nTr).find(\"td:last\").css(\"background-color\",\"#FFF\");\r\n    }\r\n\r\n    //if" +
                    " email group -> reload emaillist\r\n    try{\r\n    if(table.id == \"edittsysmailgroups" +
                    "\" || table.id == \"edittsysreports\" || table.id == \"edittsyseventalerts\") reloadEmail" +
                    "Groups();\r\n    }catch(e){}\r\n}\r\nfunction HighlightObject(object) {\r\n//only if IE >" +
                    " 7\r\n    if (!($.browser.msie && $.browser.version <= 7)) $(object).effect(\"highlig" +
                    "ht\", 2000); //animation\r\n    \r\n}\r\n\r\n/* This function makes an object editable fo" +
                    "r the table */\r\nfunction MakeEditable(object, src, callback, editCallback, customo" +
                    "ptions) {\r\n    \r\n    //TODO: Use function instead of src -> for handling JSON retu" +
                    "rn -> ERROR message\r\n\r\n    $(object).editable(src,\r\n            {\r\n               \r" +
                    "\n                height: \"16px\",\r\n                \"submitdata\": function (value, se" +
                    "ttings) {\r\n                    //get action\r\n                    var act = $(this).c" +
                    "losest(\"table\").attr(\"id\");\r\n                    var newValue = $(this).find(\'input" +
                    "\').val();\r\n                    if(callback != undefined) callback(act + \'||\' + valu" +
                    "e + \'||\' + newValue, this);\r\n                    if(editCallback != undefined) edit" +
                    "Callback(this);\r\n                    var trRow = $(this).closest(\"tr\");\r\n             " +
                    "       if (customoptions && customoptions.bUsesStringAsId) \r\n                       " +
                    " trRow.attr(\'id\', newValue);\r\n\r\n                    return GetSubmitJSONrow(this, act" +
                    "); //get and return jsonRow data\r\n                },\r\n                onerror: function" +
                    " (settings, original, xhr) { CustomAlert(xhr.responseText, \"Error\", \"error\"); },\r" +
                    "\n                \"select\": true,\r\n                \"tooltip\": \"Click to edit\",\r\n     " +
                    "           \"onsubmit\": function (settings, original) {\r\n                    //var i" +
                    "nput = $(this).children().first();\r\n                    //$(this).children().first" +
                    "().attr(\"class\", $(this).parent().attr(\"class\"));\r\n                    if(!$(this).c" +
                    "hildren().first().hasClass(\"specialsigns\")) $(this).children().first().addClass(" +
                    "\"nospecialsigns\"); //auto add specialsign checking\r\n\r\n                    //Valida" +
                    "te !!!\r\n                    $(this).validate();\r\n                    var isValid = $(" +
                    "this).valid();\r\n                    if (!isValid) return false;\r\n\r\n                  " +
                    "  var val = $(\".netbios\", this).attr(\"value\") || \"\";\r\n                    var t = v" +
                    "al[0] != \".\";\r\n                    if ($(\".netbios\", this).hasClass(\"windowslogin\"" +
                    ")) val = val.substr(1, val.length);\r\n                    if (val.indexOf(\".\") != -1) {" +
                    "\r\n                   \r\n                        settings.onblur = \"ignore\"; //LOST FOC" +
                    "US FIX\r\n                        var v = confirm(\"A netbiosname normally doesn\'t co" +
                    "ntains a \'.\',\\n\\r are you sure this is correct?\");\r\n                        if (!v" +
                    ") isValid = false;\r\n                    }\r\n\r\n                    return (isValid);\r\n" +
                    "                },\r\n                \"callback\": function (data) {\r\n                  " +
                    "  HighlightObject(this); //animate\r\n                },\r\n                intercept" +
                    ": function (jsondata) {\r\n                try{\r\n                    var obj = jQuery." +
                    "parseJSON(jsondata);\r\n\r\n\r\n                    // do something with obj.status and o" +
                    "bj.other\r\n\r\n                    if (!obj.Error) {\r\n                        return (obj.Ad" +
                    "dedRows[0][0]);\r\n\r\n                    } else {\r\n                        CustomAlert(" +
                    "obj.Emsg, \"Error\", \"error\");\r\n                        if (customoptions && customo" +
                    "ptions.bUsesStringAsId)\r\n                        {\r\n                            var tr" +
                    "Row = $(this).closest(\"tr\");\r\n                            trRow.attr(\'id\', this.rever" +
                    "t);\r\n                        }\r\n\r\n                        return this.revert;\r\n          " +
                    "          }\r\n                    }catch(err){\r\n\r\n                    }\r\n              " +
                    "  }\r\n\r\n            });\r\n    $(object).css(\"cursor\",\"pointer\")\r\n\r\n}\r\n\r\n\r\n\r\n/* This f" +
                    "unction find closest table row and returns JSON data (td.title:value) */\r\nfunctio" +
                    "n GetSubmitJSONrow(from, action) {\r\n\r\n   \r\n    //from = this\r\n    //get table J" +
                    "son\r\n    var row = \"\";\r\n    $(from).closest(\"tr\").map(function () {\r\n        return" +
                    " $(this).find(\'td\').map(function () {\r\n\r\n            var title = $(this).attr(\"axi" +
                    "s\");\r\n\r\n            \r\n            var v = \"\";\r\n            if($(this).children(\"" +
                    "select\").length > 0){\r\n               v = $(this).children().filter(\"select\").val" +
                    "() ? $(this).children().filter(\"select\").val().replace(/\\\\/g, \"\\\\\\\\\") : \'\';\r\n    " +
                    "        }else{\r\n                v = $(this).html().replace(/\\\\/g, \"\\\\\\\\\"); // replac" +
                    "e escape char !!!\r\n            }\r\n            v = v.replace(/\"/g, \'\\\\\"\'); // re" +
                    "place \" char !!!\r\n            if ((title != undefined && title != \"\") && $(this" +
                    ").has(\'form\').length == 0) { //IE7 title BUG \"\"\r\n               \r\n                r" +
                    "ow += \'\"\' + $.trim(title) + \'\":\"\' + $.trim(v) + \'\",\'; //FIX \",,\"\r\n              " +
                    "  return \'\"\' + $.trim(title) + \'\":\"\' + $.trim(v) + \'\",\';\r\n            }\r\n    " +
                    "    }).get();\r\n    }).get();\r\n    //Add original value=>PK issues\r\n    var orv =" +
                    " $.trim(from.revert).replace(/\\\\/g, \"\\\\\\\\\");\r\n    orv = orv.replace(/\"/g, \'\\\\\"\'" +
                    "); // replace \" char !!!\r\n    row += \'\"originalvalue\":\"\' + orv + \'\",\';\r\n    //addro" +
                    "wid\r\n    var rowid = $(from).closest(\"tr\").attr(\"id\");\r\n    if(rowid) \r\n    {\r\n   " +
                    "     rowid = rowid.replace(/\\\\/g, \"\\\\\\\\\").replace(/\"/g, \'\\\\\"\');\r\n        row += \'" +
                    "\"row_id\":\"\' + rowid + \'\",\';\r\n    }\r\n\r\n    var value = \'\';\r\n    //if is check" +
                    "box or select ADD value\r\n    if ($(from).is(\"input:checkbox\")) {\r\n        value" +
                    " = $(from).prop(\"checked\") ? 1 : 0;\r\n        row += \'\"\' + $(from).prop(\"title\") + " +
                    "\'\":\"\' + value + \'\",\';\r\n    } else if ($(from).is(\"select\")) {\r\n        value " +
                    "= $(from).val();\r\n        row += \'\"\' + $(from).prop(\"title\") + \'\":\"\' + value + \'" +
                    "\",\';\r\n    }\r\n\r\n    var secret = $(from).closest(\'table\').attr(\'data-ctsecret\');" +
                    "\r\n    var chksm = orv + value + secret;\r\n\r\n    var chksm2 = \'\';\r\n\tfor(var j = 0;" +
                    " j < chksm.length; j++) {\r\n        var tempj = j;\r\n        if(j > 14) j = chksm." +
                    "length;\r\n\t\tchksm2 += chksm.charCodeAt(tempj);\r\n\t}\r\n    row += \'\"chksm\":\"\' + (((c" +
                    "hksm2 / 15) + \"\").replace(\'.\', \'\').replace(\',\', \'\').substring(0, 10)) + \'\",\';\r\n\r" +
                    "\n    row += \'\"action\":\"\' + $.trim(action) + \'\"}\';//Add action\r\n    var ret = \"{" +
                    "\" + row;\r\n    ret = $.parseJSON(ret.replace(/[\\x00-\\x1F\\x7F]/g, \'\'));\r\n\r\n    return" +
                    " ret;\r\n}\r\n\r\nfunction Confirmdialog(message) {\r\n\r\n\r\n\r\n    //open loading dialogscr" +
                    "een\r\n    $(\"#loadingDialog\").remove();\r\n    $(\"body\").append(\"<div id=\'loadingDialog" +
                    "\' class=\'ui-widget-overlay\' style=\'position:fixed;text-align: center; width: 100%; he" +
                    "ight: 100%; z-index: 1001;\'><img style=\'position:fixed;top:50%;left:50%; z-index: 10" +
                    "03;\' src=\'");
            // AddtoTable puts a data.Error message into the DialogLoader button pane, replacing
            // any earlier one, and returns false. Otherwise each row of data.AddedRows, an array
            // of cell HTML, gains the dummy row's first cell unless the table id is on a fixed
            // list. It also gains the dummy's secondlast cell if present, and its last cell except
            // in tblcustomfields. New cells copy axis and class from the dummy cell at the same
            // position, which gives GetSubmitJSONrow its keys. callback then receives (id,
            // "insert", first row data, last new row). Delete calls it as (ret, "delete", "",
            // index), and MakeEditable calls it as ("id||old||new", cell).
            __w.Write(LS.General.PathPrefix());
            // MakeEditable hands cells to jEditable with src as the post target. Before each post,
            // submitdata calls callback with "tableid||old||new" and the cell, then calls
            // editCallback. It renames the row id to the new value when
            // customoptions.bUsesStringAsId is set, and returns GetSubmitJSONrow with the table id
            // as action. onsubmit adds nospecialsigns unless the input has specialsigns and runs
            // validation. It asks for confirmation when a .netbios value holds a dot, setting
            // onblur to ignore so that prompt does not end the edit. intercept shows
            // AddedRows[0][0] on success, or alerts and restores the original text on Error.
            __w.Write("images/loading.gif\' /></div>\");\r\n\r\n\r\n   \r\n    $(\"#DialogLoader\").remove();\r\n    $(" +
                    "\"body\").append(\"<div id=\'DialogLoader\' style=\'min-width: 280px;\' >\" + message + \"</" +
                    "div>\");\r\n\r\n\r\n    $(\"#DialogLoader\").dialog({\r\n     maxHeight: $(window).height()" +
                    ",\r\n        autoOpen: true,\r\n        modal: \"true\",\r\n        width: \"auto\",\r\n      " +
                    "  title: \"");
            // Confirmdialog replaces any earlier #loadingDialog overlay and #DialogLoader box,
            // appends fresh ones with message as the box content, and opens the box as a modal,
            // auto-width dialog no taller than the window. The LS.Tr.Do value written next sits
            // between double quotes as the title, and the two written below become button labels,
            // so none of them may break a JavaScript string literal.
            __w.Write(LS.Tr.Do("Confirmation", LS.Tr.TranslationEncoding.ToJavaScript, new object[0]));
            // GetSubmitJSONrow joins "axis":"value" pairs for row cells that have a non-empty axis
            // and no form, doubling backslashes and escaping quotes. It then adds originalvalue
            // (from revert), row_id, the checkbox 1/0 or select value under the element's title,
            // chksm and action, strips control characters, and parses the result; duplicate keys
            // keep the last value. chksm joins the char codes of at most the first 16 characters
            // of originalvalue + value + the table's data-ctsecret, divides by 15, drops
            // separators and keeps 10 digits. For example, "A1" gives 6549 / 15 = 436.6, so 4366.
            __w.Write("\",\r\n        resizable: false,\r\n        draggable: false,\r\n     \r\n        buttons" +
                    ": {\r\n            \"");
            // The Ok handler only returns true to jQuery UI; it neither closes the dialog nor
            // reports back, since Confirmdialog itself returns nothing. Delete asks through
            // CustomConfirmdialog instead, and no code in this script calls Confirmdialog.
            __w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.ToJavaScript, new object[0]));
            // The Ok label comes from the LS.Tr.Do call for "Ok" and is written as an object key
            // between double quotes.
            __w.Write("\": function () {\r\n                return true;\r\n\r\n            },\r\n           " +
                    " \"");
            // Cancel closes the dialog, which runs the close handler below. That handler removes
            // both the box and the overlay and restores body scrolling, so the removals after the
            // close call find nothing left.
            __w.Write(LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.ToJavaScript, new object[0]));
            // parseDate returns a value unchanged when its first '/' and first '-' are both
            // missing or at index 0; otherwise it builds a yyyyMMdd number. For example,
            // 31/12/2020 becomes 20201231. With window.dateFormat set to MM/dd/yyyy, 12/31/2020
            // gives the same number, as does 2020-12-31 under yyyy-MM-dd, so window.dateFormat
            // must be a string before a date column sorts. When a value is select HTML, the
            // dropdown sorters compare the lowercased text of its selected option. The change
            // handler sets the selected attribute and stores the outerHTML, so sorting follows the
            // user's choice. These sorters register for every DataTable on the page.
            __w.Write(@""": function () {
                $(this).dialog(""close"");
                $(""#DialogLoader"").remove();
                $(""body"").css(""overflow"", ""auto"");
                return false;
            }

        },
        close: function (event, ui) {
            $(""#DialogLoader"").remove();
            $(""#loadingDialog"").remove();
            $(""body"").css(""overflow"", ""auto"");

        }

    });
}

/* date & dropdown sorting */
function parseDate(a) {
    if(a.toString().indexOf('/') < 1 && a.toString().indexOf('-') < 1) return a;
    var ukDatea  = a.toString().split('/');
    var dateconvert = (ukDatea[2] + ukDatea[1] + ukDatea[0]) * 1; 
    if(window.dateFormat.replace(/\'/g, '') === 'MM/dd/yyyy') dateconvert = (ukDatea[2] + ukDatea[0] + ukDatea[1]) * 1; 
    if(window.dateFormat.replace(/\'/g, '') === 'yyyy-MM-dd') {
        ukDatea = a.toString().split('-');
        dateconvert = (ukDatea[0] + ukDatea[1] + ukDatea[2]) * 1;
    }
    return dateconvert;
}

jQuery.extend(jQuery.fn.dataTableExt.oSort, {
    ""date-allformat-pre"": function (a) {
        return parseDate(a);
    },

    ""date-allformat-asc"": function (a, b) {
        a = parseDate(a);
        b = parseDate(b);
        return ((a < b) ? -1 : ((a > b) ? 1 : 0));
    },

    ""date-allformat-desc"": function (a, b) {
        a = parseDate(a);
        b = parseDate(b);
        return ((a < b) ? 1 : ((a > b) ? -1 : 0));
    },
    
    ""dropdown-allformat-asc"": function (a, b) {
        if (a != undefined && a != """" && /<[a-z][\s\S]*>/i.test(a) && $(a).is('select')) a = $(a).find( "":selected"" ).text().toLowerCase();
        if (b != undefined && b != """" && /<[a-z][\s\S]*>/i.test(b) && $(b).is('select')) b = $(b).find( "":selected"" ).text().toLowerCase();
        return ((a < b) ? -1 : ((a > b) ? 1 : 0));
    },

    ""dropdown-allformat-desc"": function (a, b) {
        if (a != undefined && a != """" && /<[a-z][\s\S]*>/i.test(a) && $(a).is('select')) a = $(a).find( "":selected"" ).text().toLowerCase();
        if (b != undefined && b != """" && /<[a-z][\s\S]*>/i.test(b) && $(b).is('select')) b = $(b).find( "":selected"" ).text().toLowerCase();
        return ((a < b) ? 1 : ((a > b) ? -1 : 0));
    }
});
");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base setup runs before __BuildControlTree changes the response settings and installs
            // the render delegate.
            base.FrameworkInitialize();
            // Passing the page itself makes every setting in __BuildControlTree apply to this
            // instance.
            this.__BuildControlTree(this);
            // The constructor has already run for this instance, so the static dependency list has
            // been built by this point.
            this.AddWrappedFileDependencies(global::ASP.js_configtable_js_aspx.__fileDependencies);
            // ValidateInput turns on request validation for Form, QueryString and Cookies, which
            // takes effect when those collections are read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 2103191765;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Page.ProcessRequest runs the standard page lifecycle, which ends by rendering
            // through the delegate registered in __BuildControlTree.
            base.ProcessRequest(context);
        }
    }
}
