/*
 * Serves the page for editing one asset record, or for creating one when the query value new is 1,
 * by writing the form as HTML, inline script and style into two content regions of the asset
 * master page. The constructor stores the page's file dependencies once per type.
 * FrameworkInitialize builds the control tree, which hooks __RenderContent1 to the head region and
 * __RenderContent2 to the detail region, and then attaches those dependencies. Field values come
 * from the first row of the master's DsAsset table and from option lists inherited from editasset.
 * Browser script validates the entries and asks AssetActions.aspx whether the unique key is free
 * before saving.
 */
namespace ASP {
    
    
    /// <summary>
    /// The page class is also its own request handler. It derives from editasset, and the option
    /// lists it reads without qualification (DsStatelist, DsAssetTypes, DsGroups, DsAllGroups,
    /// DsScanservers, DsManufacturers, DsModels) are members of that base. The edited asset itself
    /// is reached through the master page, cast to assetmaster, whose DsAsset and DsCustomNames
    /// tables feed nearly every field below. That cast throws if the page runs under a master of
    /// another type.
    /// </summary>
    public class editasset_aspx : global::editasset, System.Web.IHttpHandler {
        
        /// <summary>
        /// This flag is shared by every instance of the page type. It stays false until a
        /// constructor has built the dependency list, and from then on later constructions skip
        /// that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list, built once in the constructor and handed to
        /// AddWrappedFileDependencies in each FrameworkInitialize call. Every instance is
        /// constructed before its FrameworkInitialize runs, so the first request has already filled
        /// the field by the time it is read.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public editasset_aspx() {
            // Records which .aspx file this instance stands for. It is set on every construction,
            // unlike the static dependency list below it.
            this.AppRelativeVirtualPath = "~/editasset.aspx";
            // Only a construction that still finds the flag false builds the list. After the flag
            // is set at the end of this block, later constructions go straight on.
            if ((global::ASP.editasset_aspx.@__initialized == false)) {
                string[] @__fileList = new string[6];
                @__fileList[0] = "~/editasset.aspx";
                @__fileList[1] = "~/asset.master";
                @__fileList[2] = "~/asset.master.cs";
                @__fileList[3] = "~/main.master";
                @__fileList[4] = "~/main.master.cs";
                @__fileList[5] = "~/editasset.aspx.cs";
                // Wraps the paths into the form that AddWrappedFileDependencies accepts. The
                // result is stored statically, so the per-request step in FrameworkInitialize only
                // hands over an object that already exists.
                global::ASP.editasset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(@__fileList);
                // The flag is set last, after the field is filled, so it marks the list as ready.
                global::ASP.editasset_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Runs when the assethead content region is built. Instead of adding child controls, it
        /// installs __RenderContent1 as the region's render method, so the region's output is
        /// exactly what that method writes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head region: cache headers, version-tagged script and stylesheet links, one
        /// inline script block and a style block. Server-side if statements choose which parts of
        /// the script are emitted, depending on whether the request creates an asset (new is 1) or
        /// edits one. The browser therefore receives only the branch for the current mode, and the
        /// script can't switch modes later.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            // These three settings tell browsers and proxies not to reuse a stored copy, so going
            // back to the page reloads the asset's current values. Expires -1 gives an expiry one
            // minute in the past. They are set during rendering, so they only take effect while
            // nothing has been sent yet; AddHeader throws once headers have gone out.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            @__w.Write("\r\n    <script src=\"");
            // Each asset URL starts with PathPrefix and ends with the HTML-encoded web version as
            // its query string. A new version therefore yields new URLs, and browsers fetch the
            // files again instead of using cached copies.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.smooth-scroll.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/lightbox.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <link href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/lightbox.css?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" rel=\"stylesheet\" />\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/globalize.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // dateRegex holds one pattern per date order: 0 is day first, 1 is month first, 2 is
            // year first. checkDate picks the index from the user's format. Every pattern demands
            // a four-digit year, matching the jQuery UI format code yy. Under index 0, text with
            // day 31 and month 12 passes, while the same digits in month-first order fail because
            // 31 is no month. The ready handler sets tempid to Math.round(Math.random() * -10000 -
            // 1), a negative value from about -10001 to -1; for example, 0.25 gives -2501.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        var dateRegex = new Array();\r\n        dateRegex[0] = /^(0?[1-9]|[12][0-9]|3[01])[\\/](0?[1-9]|1[012])[\\/]\\d{4}$/ ; // dd/mm/yy\r\n        dateRegex[1] = /^(0?[1-9]|1[012])[\\/](0?[1-9]|[12][0-9]|3[01])[\\/]\\d{4}$/ ; // mm/dd/yy\r\n        dateRegex[2] = /^\\d{4}[-](0?[1-9]|1[012])[-](0?[1-9]|[12][0-9]|3[01])$/ ; // yy-mm-dd\r\n\r\n        var tempid;\r\n\r\n        $(document).ready(function () {\r\n            $(\".numeric\").numeric({ altDecimal: \",\"});\r\n\r\n            tempid = Math.round(Math.random()*(-10000) - 1);\r\n            ");
            // When editing an existing asset, the script overwrites tempid with the asset's ID as
            // a quoted string. The hidden tempid field and later thumbnail and picture URLs then
            // refer to the real record rather than the random negative number. This reads
            // DsAsset.Rows[0] outside any try, so a row must exist whenever new isn't 1.
            if ((this.Request["new"] != "1")) {
                @__w.Write(" tempid = \'");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                @__w.Write("\';");
            }
            // This test runs once when the page loads. The select change handler further down
            // repeats the same test each time the type changes, so the domain row follows the
            // chosen type.
            @__w.Write("\r\n            $(\'#tempid\').val(tempid);\r\n                  //hide domain if not windows\r\n                  if ($(\"#assettype\").val() == \"-1\") {\r\n                    $(\"#rowdomain\").show();\r\n                } else {\r\n                    $(\"#rowdomain\").hide();\r\n                }\r\n            //serverform\r\n            \r\n            ");
            // With exactly one scan server, the select holds a single option, which the browser
            // selects by default, so the row is hidden. With zero servers or several, the row
            // stays visible.
            if ((DsScanservers.Rows.Count == 1)) {
                @__w.Write("\r\n            $(\"#scanserver\").closest(\"tr\").hide();\r\n            ");
            }
            // Only existing assets get the type lock and the delete handler. For a new asset, the
            // else branch instead appends tempid to the upload link. A disabled select is left out
            // of form serialization, which is why both save paths below re-enable #assettype
            // before anything is posted.
            if ((this.Request["new"] != "1")) {
                // For an existing asset of type -1, the type select is disabled so its type can't
                // be changed here. The delete handler that follows reads the current type to
                // decide which extra warnings the confirmation shows.
                @__w.Write("\r\n            //Als type=windows dan moeten assetname en domain ingevuld worden (domain zonder spaties, punten),\r\n            //assetunique = domain\\assetname\\1 \r\n            if ($(\"#assettype\").val() == \"-1\") {\r\n\r\n                $(\"#assettype\").prop(\"disabled\", true);\r\n\r\n\r\n            } else {\r\n                //hide domain field\r\n                $(\"#rowdomain\").hide();\r\n            }\r\n\r\n\r\n            //onclick delete\r\n            $(\"#deleteasset\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n\r\n                var assetTypeNumber = $(\'#assettype\').val();\r\n                var hasAzureRgSelected = (assetTypeNumber && parseInt(assetTypeNumber) === ");
                // The two type numbers written here are compared with the selected type, and each
                // match adds one warning line to the delete prompt. HtmlEncode of an int only
                // prints its digits.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(73));
                @__w.Write(");\r\n                var hasAwsVpcSelected = (assetTypeNumber && parseInt(assetTypeNumber) === ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(76));
                @__w.Write(");\r\n\r\n                var assetid = ");
                // The ID is written without quotes, so assetid is a JavaScript number here, which
                // is then appended to the delete URL.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                @__w.Write(";\r\n                var message = \'Are you sure you want to delete this asset?\';\r\n\r\n                if (hasAzureRgSelected) {\r\n                    message += \'</br><img width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/warning.gif\"/> Deleting an Azure Resource Group results in the removal of all associated VM\\\'s.\';\r\n                }\r\n                if (hasAwsVpcSelected) {\r\n                    message += \'</br><img width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // After the user confirms, two overlay elements cover the page while the delete
                // request runs. The success, server-error and failed-request paths each remove
                // both overlays again, so none of these three outcomes leaves the page blocked.
                @__w.Write("images/warning.gif\"/> Deleting an AWS EC2 VPC results in the removal of all associated instances.\';\r\n                }\r\n\r\n                CustomConfirmdialog(message, function (data) {\r\n                    if (data) {\r\n                        $(\"body\").append(\"<div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;\'></div>\");\r\n                        $(\"body\").append(\"<div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;\'><img style=\'float:left;margin-right:5px;\' src=\'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/loading.gif\' /><div style=\'float:left;\'>Removing asset from database...</div></div>\");\r\n                        $.post(\"");
                @__w.Write(LS.General.PathPrefix());
                // The delete action replies with JSON: its Error flag decides the outcome, and
                // Emsg is the text shown on failure. On success, onbeforeunload is cleared first;
                // otherwise the 'Continue without saving?' prompt set further down would stop the
                // move to default.aspx.
                @__w.Write("AssetActions.aspx?action=delete&assetid=\" + assetid, \"\", function(data) {\r\n                            data = JSON.parse(data);\r\n                            $(\'#loadingDialog2\').remove();\r\n                            $(\'#loadingDialog\').remove();\r\n                            if(data.Error) {\r\n                                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                            }\r\n                            else {\r\n                                window.onbeforeunload = null;\r\n                                window.location = \"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("default.aspx\";\r\n                            }\r\n                         }).fail(function (xhr, status, error) {\r\n                            $(\'#loadingDialog2\').remove();\r\n                            $(\'#loadingDialog\').remove();\r\n                            CustomAlert(xhr.responseText, \"error\", \"error\");\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            });\r\n      \r\n      ");
            }
            else {
                // For a new asset, tempid is appended to the upload link's href. A link ending at
                // 'assetid=' becomes, for example, …assetid=-2501, so the uploaded image is keyed
                // by the temporary ID that the hidden tempid field also carries.
                @__w.Write("\r\n            $(\'#imgUpload\').attr(\'href\', $(\'#imgUpload\').attr(\'href\') + tempid);   \r\n       ");
            }
            // The save handler first runs jQuery Validation through validate() and valid(), then
            // checkDate on every date field except the two relation start dates; any failure
            // clears isValid. assetunique is then built by the first rule that matches. Type -1
            // gives domain\name\1, so domain CORP and name PC01 give CORP\PC01\1. For other types
            // except 208, a filled MAC wins over a filled IP: the MAC is upper-cased and the IP
            // gets \1 appended. Type 208 needs a three-character manufacturer plus a serial,
            // giving Mon:ABC:S123. If nothing matches, the value stays $$$$.
            @__w.Write("\r\n\r\n            //onclick Save\r\n            $(\"#asaveasset\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                //validation rules\r\n                var assetType = $(\"#assettype\").val();\r\n\r\n                //validate\r\n                var form = $(\"#");
            // The form's client ID is written into the selector, so the script finds the master's
            // server form under whatever ID the framework assigns to it.
            @__w.Write(this.Page.Form.ClientID);
            @__w.Write("\");\r\n                //add no special signs\r\n                //  $(\"input[type=\'text\']\", form).addClass(\"nospecialsigns\");\r\n                \r\n                form.validate();\r\n                var isValid = form.valid();\r\n                \r\n                $(\'.datepicker:not(#addAssetRelationStartDate, #addUserRelationStartDate)\').each(function(e) {\r\n                    if(!checkDate($(this))) isValid = false;\r\n                });\r\n\r\n                 //Validate PK\'s (domain/assetname/1) || (ipaddress/1)\r\n                var assetunique = \"$$$$\";\r\n                if ($(\"#assettype\").prop(\"value\") == -1) assetunique = $(\"#domain\").prop(\"value\") + \"\\\\\" + $(\"#assetname\").prop(\"value\") + \"\\\\1\";\r\n                else if ($(\"#assettype\").prop(\"value\") != 208 && $(\"#macaddress\").prop(\"value\") != \"\") assetunique = $(\"#macaddress\").prop(\"value\").toUpperCase();\r\n                else if ($(\"#assettype\").prop(\"value\") != 208 && $(\"#ipaddress\").prop(\"value\") != \"\") assetunique = $(\"#ipaddress\").prop(\"value\") + \"\\\\1\";\r\n                else if ($(\"#assettype\").prop(\"value\") == 208 && $(\"#manufacturer\").prop(\"value\").length == 3 && $(\"#serial\").prop(\"value\") != \"\") assetunique = \'Mon:\' + $(\"#manufacturer\").prop(\"value\") + \':\' + $(\"#serial\").prop(\"value\");\r\n                if (isValid) {\r\n                ");
            // For an existing asset, the group lists are prepared so that only changes are sent.
            // Options in #assetgroups without notnew were moved in during this visit, and options
            // in #assetgroupsavailable with notnew were moved out. Selecting just those makes the
            // post carry the additions and removals, while untouched memberships post nothing. The
            // validity check here also sends the asset ID, which the new-asset branch doesn't
            // send.
            if ((this.Request["new"] != "1")) {
                @__w.Write("\r\n                \r\n\r\n                    //select only new groups\r\n                    $(\"#assetgroups option\").prop(\"selected\", false);\r\n                    $(\"#assetgroups option:not(.notnew)\").prop(\"selected\", true);\r\n                    //select groups to delete\r\n                    $(\"#assetgroupsavailable option\").prop(\"selected\", false);\r\n                    $(\"#assetgroupsavailable option.notnew\").prop(\"selected\", true);\r\n                    //show assettype\r\n                    $(\"#assettype\").prop(\"disabled\", false);\r\n                    \r\n                    \r\n                    //Validate on server\r\n                    $.post(\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=checkAssetValidity\", {assettype: assetType, assetunique: assetunique, assetid: ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                // When the check passes, the checksum is computed in the browser from the hidden
                // au field. Each character code is appended as decimal text, that digit string is
                // divided by 15, the first '.' or ',' is removed and the first ten characters go
                // into #chksm. For example, au 'AB' gives '6566', and 6566 / 15 = 437.733…, which
                // becomes '4377333333'. The form is then posted by AJAX, and the success callback
                // ignores the reply and opens the asset page.
                @__w.Write(", mac: $(\"#macaddress\").val()}, function(data) {\r\n                        data = $.parseJSON(data);\r\n                        if (!data.Error) {\r\n                            var chksm = $(\'#au\').val();\r\n                            var chksm2 = \'\';\r\n\t                        for(var j = 0; j < chksm.length; j++) {\r\n\t\t                        chksm2 += chksm.charCodeAt(j);\r\n\t                        }\r\n\t\t\r\n                            $(\'#chksm\').val(((chksm2 / 15) + \"\").replace(\'.\', \'\').replace(\',\', \'\').substring(0, 10));\r\n                            // Save Dialog\r\n                            $.post(form.prop(\"action\"), form.serialize(), function(data) {\r\n                                window.onbeforeunload = null;\r\n                                window.location = \"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("asset.aspx?assetid=");
                @__w.Write(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]);
                @__w.Write("\";\r\n                            });\r\n                        }\r\n                        else {\r\n                            setErrors(data);\r\n                        }  \r\n                    });\r\n                   \r\n                ");
            }
            else {
                // For a new asset, no ID is sent, and the checksum comes from the server's reply
                // in ReturnValues.Checksum. Selecting the groups and re-enabling the type happen
                // only after the check passes. The form is then submitted normally rather than by
                // AJAX, so the server's response replaces the page.
                @__w.Write("\r\n                             //Validate on server\r\n                $.post(\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=checkAssetValidity\", {assettype: assetType, assetunique: assetunique, mac: $(\"#macaddress\").val()}, function (data) {\r\n                        data = $.parseJSON(data);\r\n\r\n                        if (!data.Error) {//Save\r\n                            $(\'#chksm\').val(data.ReturnValues.Checksum);\r\n                            //select only new groups\r\n                            $(\"#assetgroups option\").prop(\"selected\", false);\r\n                            $(\"#assetgroups option:not(.notnew)\").prop(\"selected\", true);\r\n                            //select groups to delete\r\n                            $(\"#assetgroupsavailable option\").prop(\"selected\", false);\r\n                            $(\"#assetgroupsavailable option.notnew\").prop(\"selected\", true);\r\n                            //show assettype\r\n                            $(\"#assettype\").prop(\"disabled\", false);\r\n                            // Save Dialog\r\n                            window.onbeforeunload = null;\r\n                            form.submit();\r\n                        } else {\r\n                            setErrors(data);\r\n                        }\r\n                    });\r\n                    ");
            }
            // setErrors first removes earlier error labels beside the four key fields, so repeated
            // saves don't stack messages. For AssetUniqueExisting, it picks the field by the same
            // order of rules used to build assetunique, so the message lands on the input that
            // formed the key. In both MAC cases, a non-empty ReturnValue turns the text into a
            // link to the asset already using that address.
            @__w.Write("\r\n                }\r\n            });\r\n\r\n            function setErrors(data) {\r\n                $(\"#assetname\").parent().find(\".error\").remove();\r\n                $(\"#ipaddress\").parent().find(\".error\").remove();\r\n                $(\"#macaddress\").parent().find(\".error\").remove();\r\n                $(\"#serial\").parent().find(\".error\").remove();\r\n\r\n                //display serverside errors\r\n                if (data.ErrorType == \"AssetUniqueExisting\") {\r\n                    if ($(\"#assettype\").prop(\"value\") == -1) $(\"#assetname\").parent().append(\"<label class=\'error\' for=\'assetname\' generated=\'true\' style=\'display: inline-block\'>This Assetname already exists in this domain.</label>\");\r\n                    else if ($(\"#assettype\").prop(\"value\") != 208 && $(\"#macaddress\").prop(\"value\") != \"\") $(\"#macaddress\").parent().append(\"<label class=\'error\' for=\'macaddress\' generated=\'true\' style=\'display: inline-block\'>This MAC address \" + (data.ReturnValue === \"\" ? \"already exists\" : (\"is <a target=\'_blank\' href=\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("asset.aspx?AssetID=\" + data.ReturnValue + \"\'>already in use</a>\")) + \".</label>\");\r\n                    else if($(\"#assettype\").prop(\"value\") != 208 && $(\"#ipaddress\").prop(\"value\") != \"\") $(\"#ipaddress\").parent().append(\"<label class=\'error\' for=\'ipaddress\' generated=\'true\' style=\'display: inline-block\'>This Ip address already exists.</label>\");\r\n                    else if($(\"#assettype\").prop(\"value\") == 208) $(\"#serial\").parent().append(\"<label class=\'error\' for=\'serial\' generated=\'true\' style=\'display: inline-block\'>This combination of Manufacturer and Serial already exists for a monitor.</label>\");\r\n                }else if (data.ErrorType == \"MacExisting\") {\r\n                    $(\"#macaddress\").parent().append(\"<label class=\'error\' for=\'macaddress\' generated=\'true\' style=\'display: inline-block\'>This MAC address \" + (data.ReturnValue === \"\" ? \"already exists\" : (\"is <a target=\'_blank\' href=\'");
            @__w.Write(LS.General.PathPrefix());
            // A change to any select in the form ticks the checkboxes in the same cell, which are
            // the lock boxes next to the field. A value picked by hand is thereby marked 'Lock
            // against scanning', as the icon title says. The handler also re-evaluates whether the
            // domain row is visible.
            @__w.Write("asset.aspx?AssetID=\" + data.ReturnValue + \"\'>already in use</a>\")) + \".</label>\");\r\n                }\r\n            } \r\n\r\n            //onchange set checkboxes\r\n           $(\"#");
            @__w.Write(this.Page.Form.ClientID);
            // Text fields tick their cell's checkboxes on keyup only when the value differs from
            // data-lastval. Keys that don't change the text, such as arrows or Tab, therefore
            // leave the lock box alone.
            @__w.Write("\").find(\"select\").on(\"change\", function (event) {\r\n                $(this).parent().find(\"input\").prop(\"checked\", true);\r\n\r\n                //Veld \"domain\" mag enkel zichtbaar zijn als assettype=windows. \r\n                if ($(\"#assettype\").val() == \"-1\") {\r\n                    $(\"#rowdomain\").show();\r\n                } else {\r\n                    $(\"#rowdomain\").hide();\r\n                }\r\n            });\r\n            $(\"#");
            @__w.Write(this.Page.Form.ClientID);
            @__w.Write("\").find(\"input:text, textarea\").on(\"keyup\", function (event) {\r\n                if ($(this).attr(\'data-lastval\') != undefined && $(this).val() != $(this).attr(\'data-lastval\')) {\r\n                    $(this).parent().find(\"input\").prop(\"checked\",true);\r\n                }\r\n            });\r\n\r\n            $(\"#");
            @__w.Write(this.Page.Form.ClientID);
            // The focus handler stores the value the field had on entry. Without it, data-lastval
            // stays undefined and the keyup test above never ticks anything. After that, the
            // datepickers are set up.
            @__w.Write("\").find(\"input:text, textarea\").on(\"focus\", function (event) {\r\n                $(this).attr(\'data-lastval\', $(this).val());\r\n            });\r\n\r\n            //set datepickers\r\n            $(\".datepicker\").datepicker({ dateFormat: \'");
            // The picker's date format and first weekday come from the current user's settings.
            // The same JDateFormat text selects checkDate's pattern further down, so picked dates
            // and validation agree.
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("\', firstDay: \'");
            @__w.Write(LS.User.Current().Firstdayofweek);
            // Picking a date also ticks the field's lock box. The group buttons move the selected
            // options between the two lists; removal skips the value 0 option, so Default group
            // can't leave #assetgroups. A non-empty currency field gets verror when it matches
            // none of three patterns: 1,234.56 passes the first, 1.234,56 the second, 1234,5 the
            // third, and 01.5 fails all three because of its leading zero. The description counter
            // subtracts the length from 450 and shows from 300 characters, so 320 characters shows
            // 130 left.
            @__w.Write("\' });\r\n            $(\".datepicker\").on(\"change\", function(event) {\r\n                $(this).parent().find(\"input\").prop(\"checked\", true);\r\n            });\r\n\r\n            //add-remove groups\r\n\r\n            $(\"#removegroup\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                $(\"#assetgroups option:selected:not([value=\'0\'])\").appendTo(\"#assetgroupsavailable\");\r\n            });\r\n            $(\"#addgroup\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                $(\"#assetgroupsavailable option:selected\").appendTo(\"#assetgroups\");\r\n            });\r\n            \r\n            // validate date\r\n            $(document).on(\'change\', \'.datepicker\', function(e) {\r\n                checkDate($(this));\r\n            });\r\n            \r\n            $(document).on(\'keyup\', \'.datepicker\', function(e) {\r\n                checkDate($(this));\r\n            });\r\n\r\n            $(document).on(\'keyup\', \'.currency\', function (e) {\r\n                if ($(this).val() != \"\" && !isValidCurrencyValue($(this))) {\r\n                    $(this).addClass(\'verror\');\r\n                } else $(this).removeClass(\'verror\');\r\n            });\r\n\r\n            function isValidCurrencyValue(inputfield) {\r\n                value = inputfield.val();\r\n                if (value != \"\") {\r\n                    return (\r\n                        /^-?(?!0+\\.00)(?=.{1,9}(\\.|$))(?!0(?!\\.))\\d{1,3}(\\,\\d{3})*(\\.\\d+)?$/\r\n                            .test(value) || // \'.\' before last x digits, all the others \',\' between 3 numbers\r\n                            /^-?(?!0+\\,00)(?=.{1,9}(\\,|$))(?!0(?!\\,))\\d{1,3}(\\.\\d{3})*(\\,\\d+)?$/\r\n                            .test(value) || // \',\' before last x digits, all the others \'.\' between 3 numbers\r\n                            /^-?(0|[1-9]\\d*)((\\.|\\,)\\d+)?$/\r\n                            .test(value) // maximum 1 of \'.\' or \',\', no zero at start unless only number before separator\r\n                    );\r\n                }\r\n             }\r\n            \r\n\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\")); //reload iframe FIX\r\n            $(\"#frfileupload\").dialog({\r\n                autoOpen: false,\r\n                title: \"Upload asset image\",\r\n                width: \"440px\",\r\n                close: function (event, ui) { UploadImg(event, ui); },\r\n                modal: true,\r\n                draggable: false,\r\n                buttons: {\r\n                    \"Ok\": function () {\r\n                        //access iframe trick\r\n                        $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').click();\r\n                        $(\'#frfileupload iframe\').contents().find(\'#loading\').css(\"visibility\", \"visible\");\r\n\r\n                    },\r\n                    \"Cancel\": function () {\r\n                        $(this).dialog(\"close\");\r\n                    }\r\n                }\r\n            });\r\n            \r\n            $(document).off(\'click\', \'#imgUpload\');\r\n            $(document).on(\'click\', \'#imgUpload\', function (event) {\r\n                event.preventDefault();\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#imgUpload\").attr(\"href\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').css(\"display\", \"none\");\r\n                $(\"#frfileupload\").dialog(\'open\');\r\n            });\r\n\r\n            $(\".time\").LSTimePicker();\r\n            \r\n            setManufacturerSuggestions();\r\n            setModelSuggestions();\r\n\r\n            $(\'#assetMenuLeft\').css(\'position\', \'fixed\');\r\n            $(\'#assetcontent\').css(\'padding-left\', \'100px\');\r\n        });\r\n        //END READY\r\n\r\n        $(document).on(\'keyup\', \'#description\', function() {\r\n            var description = $(\"#description\").val();\r\n            var counter = 450 - description.length;\r\n            if (description.length >= 300) {\r\n                $(\'#descriptionValidationLabel\').text(\'Description has a 450 character limit! (\' + counter + \' character(s) left.)\');\r\n                $(\'#descriptionValidationLabel\').show();\r\n            } else $(\'#descriptionValidationLabel\').hide();\r\n        });\r\n\r\n        function setManufacturerSuggestions() {\r\n            var list = new Array();\r\n            ");
            // Each manufacturer becomes one list.push call, and the list feeds the jQuery UI
            // autocomplete on #manufacturer. JavaScriptStringEncode escapes quotes, backslashes
            // and line breaks, so each name stays inside its single-quoted literal. A null list
            // emits an empty array, which leaves the autocomplete without suggestions.
            if ((DsManufacturers != null)) {
                foreach (string man in DsManufacturers) {
                    @__w.Write("\r\n                list.push(\'");
                    @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(man));
                    @__w.Write("\');\r\n            ");
                }
            }
            @__w.Write("\r\n            $( \"#manufacturer\" ).autocomplete({\r\n              source: list\r\n            });\r\n        }\r\n        \r\n        function setModelSuggestions() {\r\n            var list = new Array();\r\n            ");
            // Models follow the same pattern but without a null check. DsModels must be set, or
            // this foreach throws and the head region fails to render.
            foreach (string mod in DsModels) {
                @__w.Write("\r\n                list.push(\'");
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(mod));
                @__w.Write("\');\r\n            ");
            }
            // checkDate returns true for an empty field. Otherwise it tests the text against
            // dateRegex at the index chosen from the format string written into the switch:
            // 'dd/mm/yy' gives 0, 'mm/dd/yy' gives 1, and any other format gives 2. It also
            // toggles 'hide' on the field's next sibling, which for custom date fields is the red
            // hint label. It skips relation fields, purchased and warranty, because there the next
            // sibling is a lock checkbox that would otherwise be moved off-screen.
            @__w.Write("\r\n            $( \"#model\" ).autocomplete({\r\n              source: list\r\n            }); \r\n        }\r\n        \r\n        function checkDate(inputfield) {\r\n            //not on addUserRelation addAssetRelation\r\n            if(inputfield.val() != \'\') {\r\n                var nr = 0;\r\n                switch(\'");
            @__w.Write(LS.User.Current().JDateFormat);
            // The :Contains selector matches text ignoring case. watch polls a field once a second
            // and calls its callback when the value differs from the last one seen. UploadImg, run
            // when the upload dialog closes, reloads the iframe by reassigning its own src. The
            // dialog's Ok button clicks #btnOKimg inside the iframe. closeIframe compares its
            // argument with three exact error texts, and for each it shows a message and resets
            // the iframe. Any other value counts as success and switches the picture to the
            // temporary upload.
            @__w.Write("\') {\r\n                    case \'dd/mm/yy\':\r\n                        nr = 0;\r\n                        break;\r\n                    case \'mm/dd/yy\':\r\n                        nr = 1;\r\n                        break;\r\n                    default:\r\n                        nr = 2;\r\n                        break;\r\n                }\r\n                if(!inputfield.val().match(dateRegex[nr])) {\r\n                    inputfield.addClass(\'verror\');\r\n                    if(inputfield.parent().prop(\"id\") != \"addUserRelation\" && inputfield.parent().prop(\"id\") != \"addAssetRelation\" && inputfield.prop(\"id\") != \'purchased\' && inputfield.prop(\"id\") != \'warranty\')   \r\n                        inputfield.next().removeClass(\'hide\');\r\n                    return false;\r\n                }\r\n                else {\r\n                    inputfield.removeClass(\'verror\');\r\n                     if(inputfield.parent().prop(\"id\") != \"addUserRelation\" && inputfield.parent().prop(\"id\") != \"addAssetRelation\" && inputfield.prop(\"id\") != \'purchased\' && inputfield.prop(\"id\") != \'warranty\')  \r\n                         inputfield.next().addClass(\'hide\');\r\n                    return true;\r\n                }\r\n            }\r\n            else {\r\n                inputfield.removeClass(\'verror\');\r\n                if(inputfield.parent().prop(\"id\") != \"addUserRelation\" && inputfield.parent().prop(\"id\") != \"addAssetRelation\" && inputfield.prop(\"id\") != \'purchased\' && inputfield.prop(\"id\") != \'warranty\')   \r\n                    inputfield.next().addClass(\'hide\');\r\n                return true;\r\n            }\r\n        }\r\n        \r\n        //IE contains fix\r\n        jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n    \r\n        // handles a change in an html element\r\n        function watch(targetElement, triggerFunction) {\r\n            /// store the original html to compare with later\r\n            var val = targetElement.val();\r\n            /// start our constant checking function\r\n            setInterval(function () {\r\n                /// compare the previous html with the current\r\n                if (val != targetElement.val()) {\r\n                    /// trigger our function when a change occurs\r\n                    triggerFunction();\r\n                    /// update html so that this doesn\'t keep triggering\r\n                    val = targetElement.val();\r\n                }\r\n            }, 1000);\r\n        }\r\n\r\n        function UploadImg(event, ui) {\r\n            //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            //var json = $.parseJSON(data);\r\n            // alert(data);\r\n        }\r\n\r\n\r\n        function closeIframe(data) {\r\n\r\n            if (data == \"error: no file selected\") {\r\n                CustomAlert(\"please select file\", \"Error\", \"error\");\r\n                //reload iframe\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').css(\"display\", \"none\");\r\n            } else if (data == \"Error: during uploading script\") {\r\n                CustomAlert(\"error during uploading file\", \"Error\", \"error\");\r\n                //reload iframe\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').css(\"display\", \"none\");\r\n            } else if (data == \"Error: filesize exeeded\") {\r\n                CustomAlert(\"Max size exceeded(standard 4MB)\", \"Error\", \"error\");\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').css(\"display\", \"none\");\r\n            }\r\n            else {\r\n                $(\'#imgInfo\').html(\'<a id=\"imgDel\" href=\"#\"><img alt=\"delete\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete.png\"/></a>\');\r\n                $(\'#assetPicture\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            // The thumbnail URL carries tempid, temp=1 and a random ddd value from 0 to 10000, so
            // the URL differs from any earlier thumbnail request. The link points at
            // '<tempid>(temp).jpg' under assetpictures, and delimg goes back to 0, undoing an
            // earlier click on the delete icon during this visit.
            @__w.Write("images/loading.gif\');\r\n                $(\'#assetPicture\').attr(\'src\', \'Thumbnail.aspx?assetid=\' + tempid + \'&size=100&temp=1&ddd=\' + Math.round(Math.random()*10000));\r\n                $(\'#assetPicture\').parent().attr(\'href\', \'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("assetpictures/\' + tempid + \'(temp).jpg\');\r\n                $(\'#assetPicture\').parent().attr(\'rel\', \'lightbox\');\r\n                $(\'#delimg\').val(\'0\');\r\n                $(\'#frfileupload\').dialog(\'close\');\r\n            }\r\n        }\r\n\r\n        $(document).on(\'click\', \'#imgDel\', function(e) {\r\n            e.preventDefault();\r\n            CustomConfirmdialog(\'Are you sure you want to delete this image?\', function (data) {\r\n                if (data) {\r\n                    $(\'#delimg\').val(\'1\');\r\n                    $(\'#imgInfo\').html(\'\');\r\n                    $(\'#assetPicture\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            // The delete icon's handler only sets delimg to 1, clears the icon and swaps the
            // thumbnail to a temp=0 URL; the hidden field is what the form carries on save.
            // onbeforeunload asks 'Continue without saving?' on every navigation, which is why the
            // save and delete paths null it first. The timespinner step is 60*60*1000 ms, one hour
            // per arrow, and its stop callback fires change on the input. Clicking an image in
            // #assetcontent clicks the element just before it, so a lock icon toggles its
            // checkbox.
            @__w.Write("images/loading.gif\');\r\n                    $(\'#assetPicture\').parent().attr(\'href\', \'#\');\r\n                    $(\'#assetPicture\').parent().attr(\'rel\', \'\');\r\n                    $(\'#assetPicture\').attr(\'src\', \'Thumbnail.aspx?assetid=\' + tempid + \'&size=100&temp=0&ddd=\' + Math.round(Math.random()*10000));\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n        \r\n        window.onbeforeunload = function() {\r\n            return \"Continue without saving?\";\r\n        };\r\n        \r\n    $.widget(\"ui.timespinner\", $.ui.spinner, {\r\n        options: {\r\n            // seconds\r\n            step: 60*60 * 1000,\r\n            // hours\r\n            page: 60,\r\n             stop: function( event, ui ) {\r\n                 $(this).trigger(\"change\");\r\n             }\r\n        },\r\n        _parse: function (value) {\r\n            if (typeof value === \"string\") {\r\n                // already a timestamp\r\n                if (Number(value) == value) {\r\n                    return Number(value);\r\n                }\r\n                return +Globalize.parseDate(value);\r\n            }\r\n            return value;\r\n        },\r\n\r\n        _format: function (value) {\r\n            return Globalize.format(new Date(value), \"t\");\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\', \'#assetcontent img\', function() {\r\n        $(this).prev().trigger(\'click\');\r\n    });\r\n\r\n    $(document).on(\'keyup\', \'#macaddress\', function() {\r\n        $(this).siblings(\".error\").hide();\r\n     });\r\n    </script>\r\n    <style type=\"text/css\">\r\n        \r\n        .editablefield {\r\n            background: url(\"");
            @__w.Write(LS.General.PathPrefix());
            // The .hide rule used by checkDate moves hint labels 9999 px off-screen with absolute
            // positioning. The verror rules give invalid selects a red border, and the iframe rule
            // sizes the upload frame to fill its dialog.
            @__w.Write("images/editArrow.png\") no-repeat scroll right bottom rgba(0, 0, 0, 0);\r\n        }\r\n        \r\n        #assetgroups, #assetgroupsavailable {\r\n            width: 180px;\r\n        }\r\n        .redborder {\r\n            border: 1px solid red;\r\n        }\r\n        .loadingInput {\r\n            background: #FFF url(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading16.gif\") no-repeat right;\r\n        }\r\n        .hide {\r\n           position: absolute !important;\r\n           top: -9999px !important;\r\n           left: -9999px !important;\r\n        }\r\n        select.verror {\r\n            /*box-shadow: 0 0 1px 1px red;*/\r\n            border: 1px solid red;\r\n        }\r\n        \r\n        #addtogroupfrm.verror {\r\n            margin-left: 10px;\r\n        }\r\n        #yellowlabel \r\n        {\r\n            background-color: yellow;\r\n            border: dashed 1px grey;\r\n            padding: 2px;\r\n            z-index: 1000;\r\n        }\r\n        \r\n        #tempInput \r\n        {\r\n            z-index: 1000;   \r\n        }\r\n        \r\n        #frfileupload iframe {\r\n            border: none;\r\n            width: 100%;\r\n            height: 130px;\r\n            overflow: hidden;  \r\n            border:0;\r\n            width: 100%;\r\n            height: 100%; \r\n        }\r\n        \r\n    /* UI SPINNER TIME */\r\n\r\n    .ui-spinner {\r\n        display: inline-block;\r\n        overflow: hidden;\r\n        padding: 0;\r\n        position: relative;\r\n        vertical-align: middle;\r\n        width: 80px;\r\n    }\r\n    .ui-spinner-input {\r\n        background: none repeat scroll 0 0 transparent;\r\n        border: medium none;\r\n        margin: 0px 2px 0px 2px;\r\n        padding: 0;\r\n        vertical-align: middle;\r\n    }\r\n    .ui-spinner-button {\r\n        cursor: default;\r\n        display: block;\r\n        font-size: 0.5em;\r\n        height: 50%;\r\n        margin: 0;\r\n        overflow: hidden;\r\n        padding: 0;\r\n        position: absolute;\r\n        right: 0;\r\n        text-align: center;\r\n        width: 16px;\r\n        z-index: 97;\r\n    }\r\n    .ui-spinner a.ui-spinner-button {\r\n        border-bottom: medium none;\r\n        border-right: medium none;\r\n        border-top: medium none;\r\n    }\r\n    .ui-spinner .ui-icon {\r\n        left: 0;\r\n        margin-top: -8px;\r\n        position: absolute;\r\n        top: 50%;\r\n    }\r\n    .ui-spinner-up {\r\n        top: 0;\r\n    }\r\n    .ui-spinner-down {\r\n        bottom: 0;\r\n    }\r\n    span.ui-spinner {\r\n        background: none repeat scroll 0 0 transparent;\r\n        overflow: visible;\r\n    }\r\n    .ui-spinner .ui-icon-triangle-1-s {\r\n        background-position: -65px -16px;\r\n    }\r\n    \r\n    .ui-autocomplete {\r\n        max-height: 300px;\r\n        overflow-y: auto;\r\n        overflow-x: hidden;\r\n    }\r\n    </style>\r\n    \r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Runs when the assetdetail region is built. It works the same way as
            // __BuildControlContent1, but installs __RenderContent2 as the render method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the detail region: the main field table, the group lists, the relations section,
        /// description and comments, dates and contacts, the picture box, twenty custom fields and
        /// the hidden inputs the save script fills. Most values come from DsAsset.Rows[0] inside
        /// try blocks whose catch does nothing, so a missing row or column yields an empty field
        /// instead of an error. Some reads sit outside any try and need the row whenever new isn't
        /// 1.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n      <div>\r\n      \r\n      <div>\r\n    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" bgcolor=\"#FFFFFF\" style=\"width: 435px;\">\r\n            <tr>\r\n              <td align=\"left\" valign=\"top\" bgcolor=\"#FFFFFF\">\r\n                <div class=\"mcontentpc\" style=\"border-right: 1px dotted #E1E1E1;\">\r\n                  <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                   ");
            // The unique key row is written only when the asset table has at least one row; with
            // an empty table the row is left out entirely.
            if ((((global::assetmaster)(this.Master)).DsAsset.Rows.Count != 0)) {
                @__w.Write("\r\n                    <tr>\r\n                      <td height=\"18\" align=\"right\" valign=\"middle\"><strong>Unique key:</strong>&nbsp;</td>\r\n                      <td height=\"18\" align=\"left\" valign=\"middle\" class=\"stippel\"><span class=\"lgr\">");
                // The value is shown as text, so it is HTML-encoded. The try covers a missing
                // Assetunique column.
                try {
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Assetunique"].ToString()));
                }
                catch (System.Exception ) {
                }
                @__w.Write("</span></td>\r\n                    </tr>\r\n                    ");
            }
            @__w.Write("\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>State:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\"><select name=\"state\" id=\"state\"  style=\"width: 220px;\">\r\n                        ");
            // One option is written per state row. When the new parameter is absent, the asset's
            // current state is marked selected, which reads DsAsset.Rows[0] outside any try. When
            // new has any value, even one other than 1, no option is marked, and the browser shows
            // the first option.
            foreach (System.Data.DataRow state in DsStatelist.Rows) {
                if ((this.Request["new"] == null)) {
                    @__w.Write("\r\n                        <option ");
                    if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["state"].ToString() == state["state"].ToString())) {
                        @__w.Write(" selected=\"selected\" ");
                    }
                    @__w.Write(" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(state["state"]));
                    @__w.Write("\" >");
                    @__w.Write(this.Server.HtmlEncode(state["statename"].ToString()));
                    @__w.Write(" </option>\r\n                        ");
                }
                else {
                    @__w.Write("\r\n                        <option value=\"");
                    @__w.Write(state["state"]);
                    @__w.Write("\" >");
                    @__w.Write(this.Server.HtmlEncode(state["statename"].ToString()));
                    @__w.Write("</option>\r\n                        ");
                }
            }
            @__w.Write("\r\n                      </select>\r\n                   </td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Asset Type:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                            <select name=\"assettype\" id=\"assettype\" style=\"width: 220px;\">\r\n                  ");
            {
                // i counts options only in the new-asset branch. The post-increment test is true
                // only for the first row (0, then 1, 2 …), so the first type in DsAssetTypes
                // becomes the default choice.
                int i = 0;
                foreach (System.Data.DataRow type in DsAssetTypes.Rows) {
                    if ((this.Request["new"] == null)) {
                        @__w.Write("\r\n                  <option ");
                        // Both sides are compared as text, so a stored int type such as -1 matches
                        // the option whose value prints as '-1'.
                        if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["assettype"].ToString() == type["assettype"].ToString())) {
                            @__w.Write(" selected=\"selected\" ");
                        }
                        @__w.Write(" value=\"");
                        @__w.Write(type["assettype"]);
                        @__w.Write("\" >");
                        @__w.Write(this.Server.HtmlEncode(type["assettypename"].ToString()));
                        @__w.Write("</option>\r\n                  ");
                    }
                    else {
                        @__w.Write("\r\n\r\n                  <option value=\"");
                        @__w.Write(type["assettype"]);
                        @__w.Write("\" ");
                        if ((i++ == 0)) {
                            @__w.Write(" selected=\"selected\" ");
                        }
                        @__w.Write(" >");
                        @__w.Write(this.Server.HtmlEncode(type["assettypename"].ToString()));
                        @__w.Write("</option>\r\n                  ");
                    }
                }
            }
            @__w.Write("\r\n                </select>\r\n                        <input name=\"assettypelock\" id=\"assettypelock\" type=\"checkbox\"  ");
            try {
                // A bool column converts to the text 'True' or 'False' and DBNull to an empty
                // string, so only a stored true checks the box. A missing row or column throws, is
                // caught, and leaves the box unchecked. Every lock checkbox below follows this
                // same rule.
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["assettypelock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write("  />\r\n                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                      </td>\r\n                    </tr>\r\n                               \r\n                    \r\n\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Assetname:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"assetname\" type=\"text\" id=\"assetname\" class=\"required stylish\" style=\"width:220px;\" value=\"");
            try {
                // Like the other text values, the name is HTML-encoded into the value attribute,
                // and a failed read leaves the field empty. The input carries the required class,
                // so client validation demands a name.
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Assetname"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                        <input ");
            // The && short-circuits: with new=1 the row is never read, so this test can't fail on
            // a missing row. For an existing asset of type -1, the name lock box and its icon are
            // hidden. With new absent, the row must exist because this read is outside any try.
            if (((this.Request["new"] != "1") 
                        && (((global::assetmaster)(this.Master)).DsAsset.Rows[0]["assettype"].ToString() == "-1"))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(" name=\"assetnamelock\" id=\"assetnamelock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetNameLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                        <img ");
            // The same test as for the checkbox hides the lock icon, keeping icon and box in step.
            if (((this.Request["new"] != "1") 
                        && (((global::assetmaster)(this.Master)).DsAsset.Rows[0]["assettype"].ToString() == "-1"))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>IP Address:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\"><input type=\"text\" name=\"ipaddress\" style=\"width:220px;\" id=\"ipaddress\" class=\"ipv4 stylish\" value=\"");
            try {
                // The stored text is parsed and printed back through IPAddress, giving the
                // library's standard form. An empty or unparsable value throws inside the try, and
                // the field stays blank.
                @__w.Write(System.Net.IPAddress.Parse(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["ip address"].ToString()).ToString());
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                    </tr>\r\n                    <tr ");
            // The MAC row is hidden for existing assets of type -1. The column is named
            // 'Assettype' here, and DataRow lookup falls back to a case-insensitive match, so it
            // reads the same column as 'assettype' above.
            if (((this.Request["new"] != "1") 
                        && (((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Assettype"].ToString() == "-1"))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n                        <td align=\"right\" valign=\"top\"><strong>MAC Address:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\">\r\n                            <input type=\"text\" name=\"macaddress\" style=\"width:220px;\" id=\"macaddress\" class=\"mac stylish\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Mac"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                            <input name=\"manualmac\" id=\"manualmac\" type=\"checkbox\" ");
            try {
                // ManualMAC is cast directly to bool instead of compared as text. A DBNull value
                // makes the cast throw, and the catch turns that into an unchecked box.
                if ((bool)(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["ManualMAC"])) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/block--pencil.png\" title=\"Manual entry (ignores scanning errors)\" width=\"16\" height=\"16\"/>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                      <input class=\"stylish nospecialsigns\" type=\"text\" name=\"manufacturer\" id=\"manufacturer\" style=\"width:220px;\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Manufacturer"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                      <input name=\"manufacturerlock\" id=\"manufacturerlock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["ManufacturerLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                      <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr>\r\n                 \r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Model:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input class=\"stylish nospecialsigns\"  name=\"model\" type=\"text\" style=\"width:220px;\" id=\"model\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Model"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                        <input name=\"modellock\" id=\"modellock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["ModelLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                      <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr> \r\n                  \r\n                    <tr id=\"rowdomain\">\r\n                      <td width=\"90\" align=\"right\" valign=\"top\"><strong>Domain:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input class=\"required stylish nospecialsigns\" style=\"width: 220px;\" name=\"domain\" type=\"text\" id=\"domain\" value=\"");
            try {
                // The domain is HTML-encoded like the other fields. The input carries the required
                // class, and the head script shows this row only for type -1.
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Domain"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" /></td>\r\n                    </tr> \r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Serial:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\">\r\n                        <input name=\"serial\" class=\"stylish\"  type=\"text\" style=\"width:220px;\" id=\"serial\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["serialnumber"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                        <input name=\"SerialnumberLock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["serialnumberLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                      </td>\r\n                    </tr>\r\n    ");
            // These rows exist only for existing assets: editable DNS name and FQDN fields, then
            // read-only rows with details gathered by scanning.
            if ((this.Request["new"] != "1")) {
                @__w.Write("\r\n                    <tr>\r\n                      <td width=\"90\" align=\"right\" valign=\"top\"><strong>DNS name:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"DNSName\" class=\"stylish\" type=\"text\" id=\"DNSName\" style=\"width:220px;\" value=\"");
                try {
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["DNSName"].ToString()));
                }
                catch (System.Exception ) {
                }
                @__w.Write("\" /></td>\r\n                    </tr> \r\n                    <tr>\r\n                      <td width=\"90\" align=\"right\" valign=\"top\"><strong>FQDN:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"FQDN\" class=\"stylish\"  type=\"text\" id=\"FQDN\" style=\"width:220px;\" value=\"");
                try {
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["FQDN"].ToString()));
                }
                catch (System.Exception ) {
                }
                @__w.Write("\" /></td>\r\n                    </tr>\r\n                     ");
                // Each detail row appears only when its column is non-empty. DBNull prints as an
                // empty string, so a null hides the row as well. These reads are outside any try,
                // so each column must exist whenever new isn't 1.
                if ((false == string.IsNullOrEmpty(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["sshserver"].ToString()))) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>SSH Server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["sshserver"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if ((false == string.IsNullOrEmpty(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["snmpoid"].ToString()))) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Snmp OID:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["snmpoid"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if ((false == string.IsNullOrEmpty(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["httpserver"].ToString()))) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Http server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["httpserver"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if ((false == string.IsNullOrEmpty(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["httptitle"].ToString()))) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Http title:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["httptitle"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if ((false == string.IsNullOrEmpty(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["httpsserver"].ToString()))) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Https server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["httpsserver"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if ((false == string.IsNullOrEmpty(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["smtpheader"].ToString()))) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Smtp header:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["smtpheader"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if ((false == string.IsNullOrEmpty(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["ftpheader"].ToString()))) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Ftp header:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["ftpheader"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
            }
            @__w.Write("\r\n\r\n                    <tr>\r\n                        <td align=\"right\" valign=\"top\"><input id=\"PreventCleanup\" name=\"PreventCleanup\" type=\"checkbox\" ");
            try {
                // Checked only for a stored true, by the same text rule as the lock boxes; a
                // failed read leaves the box unchecked.
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["PreventCleanup"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write("/>&nbsp;</td>\r\n                        <td align=\"left\" style=\"max-width:320px; white-space: nowrap;\" class=\"stippel\"><label for=\"PreventCleanup\"><strong>Not affected by cleanup options</strong></label></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td align=\"right\" valign=\"top\"><label for=\"lockSystemSKU\"><strong>SystemSKU: &nbsp;</strong></label></td>\r\n                        <td align=\"left\" style=\"max-width:320px; white-space: nowrap;\" class=\"stippel\">\r\n                            <input name=\"systemSKU\" type=\"text\" style=\"width:220px;\" class=\"stylish\" id=\"systemSKU\" value=\"");
            try {
                // SystemSKU gets an editable field with its own lock box, filled and checked by
                // the same rules as the other locked fields.
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["SystemSKU"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                            <input type=\"checkbox\" name=\"lockSystemSKU\" id=\"lockSystemSKU\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["LockSystemSKU"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write("/>&nbsp;\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Scan server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" >\r\n                          <select name=\"scanserver\" id=\"scanserver\" style=\"width: 220px;\">\r\n                              ");
            // One option is written per scan server. The stored server is matched after
            // ToLowerInvariant on both sides, so 'SCAN01' selects 'scan01'. The bare catch covers
            // a missing asset row or column; then nothing is preselected and the browser shows the
            // first option.
            foreach (System.Data.DataRow scansrv in DsScanservers.Rows) {
                @__w.Write("\r\n                                        <option ");
                try {
                    if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Scanserver"].ToString().ToLowerInvariant() == scansrv["Servername"].ToString().ToLowerInvariant())) {
                        @__w.Write(" selected=\"selected\" ");
                    }
                }
                catch {
                }
                @__w.Write(" value=\"");
                @__w.Write(this.Server.HtmlEncode(scansrv["Servername"].ToString()));
                @__w.Write("\">");
                @__w.Write(this.Server.HtmlEncode(scansrv["Servername"].ToString()));
                @__w.Write("</option>\r\n                                 ");
            }
            @__w.Write("\r\n                             \r\n                          </select>\r\n                         \r\n                      </td>\r\n                    </tr>  \r\n                  </table>\r\n                </div>\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"10\" style=\"border-right: 1px dotted #E1E1E1; margin-bottom: 30px;\">\r\n                  <tr>\r\n                    <td valign=\"top\"><strong><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tag-label.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Asset groups</strong><br />\r\n                      <select name=\"assetgroups\" id=\"assetgroups\" size=\"12\" multiple=\"multiple\">\r\n                        ");
            // Current groups are tagged notnew, so the save script can tell original memberships
            // from ones added during the visit. Group 0 is skipped here and added once at the end
            // as 'Default group'. The (int) unboxing needs assetgroupid to be an Int32 column,
            // because any other type throws outside any try.
            foreach (System.Data.DataRow ag in DsGroups.Rows) {
                if (((int)(ag["assetgroupid"]) != 0)) {
                    @__w.Write("\r\n                        <option value=\"");
                    @__w.Write(ag["assetgroupid"]);
                    @__w.Write("\" title=\"");
                    @__w.Write(this.Server.HtmlEncode(ag["assetgroup"].ToString()));
                    @__w.Write("\" class=\"notnew\">");
                    @__w.Write(this.Server.HtmlEncode(ag["assetgroup"].ToString()));
                    @__w.Write("</option>\r\n                        ");
                }
            }
            @__w.Write("\r\n                        <option value=\"0\">Default group</option>\r\n                      </select></td>\r\n                    <td><a href=\"#\" class=\"btn\" id=\"removegroup\">&gt;&gt;</a><br />\r\n                      <br />\r\n                    <a href=\"#\" class=\"btn\" id=\"addgroup\">&lt;&lt;</a></td>\r\n                    <td valign=\"top\"><strong><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tag-label.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Available groups</strong><br />\r\n                \r\n                      <select name=\"assetgroupsavailable\" id=\"assetgroupsavailable\" size=\"10\" multiple=\"multiple\">\r\n                        ");
            // All groups fill the right-hand list without notnew, leaving out group 0. An original
            // membership moved here keeps its notnew class, which the save script reads as a
            // removal.
            foreach (System.Data.DataRow ag in DsAllGroups.Rows) {
                if (((int)(ag["assetgroupid"]) != 0)) {
                    @__w.Write("\r\n                        <option title=\"");
                    @__w.Write(this.Server.HtmlEncode(ag["assetgroup"].ToString()));
                    @__w.Write("\" value=\"");
                    @__w.Write(ag["assetgroupid"]);
                    @__w.Write("\">");
                    @__w.Write(this.Server.HtmlEncode(ag["assetgroup"].ToString()));
                    @__w.Write("</option>\r\n                        ");
                }
            }
            @__w.Write("\r\n                      </select>\r\n                  \r\n                      <br/>");
            // The link to the group settings appears only for users who hold the
            // ConfigurationEditGroups permission.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ConfigurationEditGroups)) {
                @__w.Write("<div style=\"float:right\"><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/AssetGroups/\" class=\"sml\">edit groups</a></div>");
            }
            @__w.Write("\r\n                      </td>\r\n                  </tr>\r\n                </table>\r\n          \r\n                ");
            // Server.Execute runs the relations page within this request, with the assetid query
            // value appended, and that page's output goes to the current response. A request
            // without assetid gives a path ending in 'AssetID='.
            this.Server.Execute(((LS.General.PathPrefix() + "Asset/Relations/EditRelations.aspx?AssetID=") 
                            + this.Request["assetid"]));
            @__w.Write("\r\n\r\n                <div style=\"margin-left: 10px; margin-bottom: 15px; position: relative; height: 140px; margin-top: 35px;\">\r\n                    <div style=\"width: 730px; position: absolute;\">\r\n                        <div style=\"float: left;\">\r\n                            <strong>Description: </strong><br />\r\n                \r\n                            <div>\r\n                            <textarea class=\"stylish\" name=\"description\" id=\"description\" cols=\"39\" rows=\"5\" maxlength=\"450\">");
            try {
                // The textarea's maxlength of 450 matches the counter in the head script, which
                // starts warning at 300 characters.
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Description"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("</textarea>\r\n                            <br/>\r\n                            <input id=\"descriptionlock\" name=\"descriptionlock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["DescriptionLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /><br />\r\n                            </div>\r\n                            <span id=\"descriptionValidationLabel\" style=\"color: tomato; display: none;\"></span>\r\n                        </div>\r\n\r\n                        <div style=\"float: left; margin-left: 30px;\">\r\n                            <strong>Comments: </strong><br />\r\n                \r\n                            <div>\r\n                            <textarea class=\"stylish\" name=\"comments\" id=\"comments\" cols=\"39\" rows=\"5\">");
            try {
                // Comments have no lock box and no length limit in the markup; the value is
                // HTML-encoded as text inside the textarea.
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["comments"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("</textarea>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n</td>\r\n              <td align=\"center\" valign=\"top\" bgcolor=\"#FFFFFF\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"min-width: 275px; *width: 275px;\"> \r\n                   \r\n                  \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Purchased:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"purchased\" style=\"width:84px;\" class=\"stylish datepicker\" type=\"text\" id=\"purchased\" value=\"");
            try {
                // FormatDateTime receives the stored value as text, and any exception, including
                // one from a missing row, leaves the field empty. checkDate tests this field on
                // save, so the output has to fit the user's date pattern.
                @__w.Write(LS.WS.EditAsset.FormatDateTime(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["PurchaseDate"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\"/> \r\n                    <input name=\"PurchaseDateLock\" id=\"PurchaseDateLock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["PurchaseDateLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                  </td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Warranty:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"warranty\" class=\"stylish datepicker\" style=\"width:84px;\" type=\"text\" id=\"warranty\" value=\"");
            try {
                // The warranty date uses the same formatting and has its own lock box. Like
                // purchased, its next sibling is that checkbox, which checkDate leaves alone.
                @__w.Write(LS.WS.EditAsset.FormatDateTime(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Warrantydate"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\"/>\r\n                    <input name=\"WarrantyDateLock\" id=\"WarrantyDateLock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["WarrantyDateLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                  </td>\r\n                </tr>   \r\n                \r\n                    <tr style=\"white-space: nowrap;\">\r\n                      <td width=\"84\" align=\"right\" valign=\"top\"><strong>Contact:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"contact\" class=\"stylish\" type=\"text\" id=\"contact\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Contact"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                        <input name=\"contactlock\" id=\"contactlock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["ContactLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                      <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr>\r\n                  \r\n              <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Location:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"location\" class=\"stylish\" type=\"text\" id=\"location\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Location"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" />\r\n                    <input name=\"locationlock\" id=\"locationlock\" type=\"checkbox\" ");
            try {
                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0]["LocationLock"].ToString() == "True")) {
                    @__w.Write(" checked=\"checked\" ");
                }
            }
            catch (System.Exception ) {
            }
            @__w.Write(" />\r\n                  <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                </tr> \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Building:</strong>&nbsp;</td>\r\n                 <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"building\" class=\"stylish\" type=\"text\" id=\"building\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Building"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" /></td>\r\n                </tr>              \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Department:</strong>&nbsp;</td>\r\n                 <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"department\" class=\"stylish\" type=\"text\" id=\"department\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Department"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" /></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Branch Office:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"branchoffice\" class=\"stylish\" type=\"text\" id=\"branchoffice\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Branchoffice"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" /></td>\r\n                </tr>              \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Barcode:</strong>&nbsp;</td>\r\n                 <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"barcode\" type=\"text\" class=\"stylish\" id=\"barcode\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["BarCode"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" /></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Order:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"order\" type=\"text\" id=\"order\" class=\"stylish\" value=\"");
            try {
                @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["OrderNumber"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" /></td>\r\n                </tr>              \r\n              <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Last patched:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"lastpatched\" type=\"text\" class=\"stylish datepicker\" id=\"lastpatched\" style=\"width:84px;\" value=\"");
            try {
                // The three maintenance dates are datepicker fields without lock boxes. Their cell
                // holds nothing after the input, so checkDate has no hint label to toggle.
                @__w.Write(LS.WS.EditAsset.FormatDateTime(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["LastPatched"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\"/></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Last backup:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"lastbackup\" type=\"text\" class=\"stylish datepicker\" id=\"lastbackup\" style=\"width:84px;\" value=\"");
            try {
                @__w.Write(LS.WS.EditAsset.FormatDateTime(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["LastFullbackup"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\"/></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Last image:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"lastimage\" type=\"text\" class=\"stylish datepicker\" id=\"lastimage\" style=\"width:84px;\" value=\"");
            try {
                @__w.Write(LS.WS.EditAsset.FormatDateTime(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["LastFullimage"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" /></td>\r\n                </tr>              \r\n               \r\n              </table>\r\n\r\n                <div align=\"center\" style=\"margin-top: 15px; position: relative\">\r\n                    ");
            {
                // filepath is relative, so MapPath resolves it against the request's directory.
                // For a new asset it names assetpictures\void; otherwise it is
                // assetpictures\<AssetID>.jpg, for example assetpictures\42.jpg.
                string filepath = @"assetpictures\void";
                if ((this.Request["new"] != "1")) {
                    filepath = (@"assetpictures\" 
                                + (((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"] + ".jpg"));
                }
                @__w.Write("\r\n                    <a ");
                // When the picture file exists, the thumbnail links to the full image with
                // rel=lightbox for the lightbox script loaded in the head; otherwise the link is
                // '#'.
                if (System.IO.File.Exists(this.Server.MapPath(filepath))) {
                    @__w.Write("href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("assetpictures/");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                    @__w.Write(".jpg\" rel=\"lightbox\" ");
                }
                else {
                    @__w.Write(" href=\"#\" ");
                }
                @__w.Write(">\r\n                        <img src=\"Thumbnail.aspx?assetid=");
                // If the ID can't be read, -9999999 is written instead, so the thumbnail URL still
                // carries an assetid value.
                try {
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                }
                catch {
                    @__w.Write("-9999999");
                }
                @__w.Write("&size=100&ddd=");
                // A random number from 0 to 9999 goes into ddd, so the thumbnail URL changes on
                // every render.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(new System.Random().Next(0, 10000)));
                @__w.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" id=\"assetPicture\" />\r\n                    </a>\r\n                    <br />\r\n                    <div>\r\n                        <p id=\"imgInfo\" style=\"width: 16px;\">");
                // The delete icon is written only when the picture file exists, the same test that
                // decides the link above.
                if (System.IO.File.Exists(this.Server.MapPath(filepath))) {
                    @__w.Write("<a id=\"imgDel\" href=\"#\"><img alt=\"delete\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\"/></a>");
                }
                @__w.Write("</p>\r\n                        <a id=\"imgUpload\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=imgupload&assetid=");
                // For a readable row the upload link ends with the asset ID. Otherwise it ends at
                // 'assetid=', and for new assets the head script appends tempid.
                try {
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                }
                catch {
                }
                @__w.Write("\" class=\"btn\">Upload</a>\r\n                    </div>\r\n                    <div id=\"frfileupload\">\r\n                        <iframe marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\"></iframe>\r\n                    </div>\r\n                    <input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n                </div>\r\n            \r\n            </td>\r\n              <td align=\"center\" valign=\"top\" bgcolor=\"#FFFFFF\" class=\"stipleft\">\r\n                  <table id=\"customfieldstable1\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                ");
            }
            // Writes twenty custom fields, with i from 1 to 20. DsCustomNames needs at least
            // twenty rows, because row i-1 is read outside any try. The row's Type text picks each
            // field's markup, and its stored value is read from column Custom<i> of the asset row.
            for (int i = 1; (i < 21); i = (i + 1)) {
                @__w.Write("\r\n              \r\n                <tr>\r\n                  <td width=\"84\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n                        ");
                string name = ((global::assetmaster)(this.Master)).DsCustomNames.Rows[(i - 1)]["Displayname"].ToString();
                @__w.Write("\r\n                        <strong>");
                // An empty display name falls back to Custom plus a two-digit number: i=3 gives
                // Custom03, and i=12 gives Custom12.
                @__w.Write(this.Server.HtmlEncode(((name == "") 
                                    ? ("Custom" 
                                        + (((i > 9) ? "" : "0") + i.ToString())) : name)));
                @__w.Write(":</strong>\r\n                  </td>\r\n                  <td align=\"left\" class=\"stippel\" style=\"white-space: nowrap;\">\r\n                    ");
                // Values is split on commas for the radio and drop-down types. An empty string
                // splits into one empty entry, so such a field offers a single blank choice.
                // Entries keep their spaces here and are trimmed only when compared.
                string[] values = ((global::assetmaster)(this.Master)).DsCustomNames.Rows[(i - 1)]["Values"].ToString().Split(new char[] {
                            ','});
                // Type 0 gives a text box, 1 a textarea, 2 a date field with hint label, 3 a
                // checkbox, 4 a drop-down, 5 radio buttons, 7 currency, 8 a numeric box and 9 a
                // time box. Any other text gives a link-styled text input.
                switch (((global::assetmaster)(this.Master)).DsCustomNames.Rows[(i - 1)]["Type"].ToString()) {
                    case "0":
                        @__w.Write("<div><input name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" type=\"text\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" class=\"stylish\" style=\"width:175px;\" maxlength=\"255\" value=\"");
                        try {
                            @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString()));
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("\" />");
                        break;
                    case "1":
                        @__w.Write("<div><textarea name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" multiple=\"true\" rows=\"5\" type=\"text\" class=\"stylish\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:171px;\"  maxlength=\"255\">");
                        try {
                            @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString()));
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("</textarea>");
                        break;
                    case "2":
                        // The hidden label after the date input is the sibling that checkDate
                        // shows or hides through the 'hide' class.
                        @__w.Write("\r\n                                    <div style=\"width: 200px;\">\r\n                                        <input class=\"datepicker stylish\" type=\"text\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:100px;\" value=\"");
                        try {
                            @__w.Write(LS.WS.EditAsset.FormatDateTime(((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString()));
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("\"/>\r\n                                        <label style=\"width: 65px; color:red;\" class=\"hide\">Please enter a valid date.</label>\r\n                                    \r\n                                    ");
                        break;
                    case "3":
                        @__w.Write("<div><input type=\"checkbox\" style=\"margin-left: 1px;\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" ");
                        try {
                            // Checked only when the stored text is exactly 'yes'. String
                            // comparison is case-sensitive, so 'Yes' or 'True' leaves the box
                            // clear.
                            if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString() == "yes")) {
                                @__w.Write("checked=\"checked\"");
                            }
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("/>");
                        break;
                    case "5":
                        @__w.Write("\r\n                                    <div style=\"width:200px;\">\r\n                                       ");
                        // One radio is written per entry, with ids customfield<i>r<j>, so each
                        // label's for attribute points at its own radio. Both sides are trimmed
                        // when compared: with Values 'a, b' and stored 'b', entry ' b' is checked.
                        for (int j = 0; (j < values.Length); j = (j + 1)) {
                            @__w.Write("<div style=\"width:180px; float: left; margin-bottom: 5px; min-height: 15px;\"><input type=\"radio\" style=\"margin-left: 1px; float: left;\" name=\"customfield");
                            @__w.Write(i);
                            @__w.Write("\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[j]));
                            @__w.Write("\" id=\"customfield");
                            @__w.Write(i);
                            @__w.Write("r");
                            @__w.Write(j);
                            @__w.Write("\" ");
                            try {
                                if ((((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString().Trim() == values[j].ToString(global::System.Globalization.CultureInfo.InvariantCulture).Trim())) {
                                    @__w.Write("checked=\"checked\"");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("/><label style=\"margin-right: 10px; margin-left:2px; clear:none; display:block;\" for=\"customfield");
                            @__w.Write(i);
                            @__w.Write("r");
                            @__w.Write(j);
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[j]));
                            @__w.Write("</label></div>");
                        }
                        break;
                    case "4":
                        @__w.Write("<div>\r\n                                   <select id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"max-width:177px;\">\r\n                                       <option value=\"\">None selected...</option>\r\n                                       ");
                        // An empty 'None selected...' option comes first, so a field without a
                        // stored value shows it. The entry equal to the stored value, both
                        // trimmed, is marked selected.
                        for (int j = 0; (j < values.Length); j = (j + 1)) {
                            @__w.Write("\r\n                                              <option value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[j]));
                            @__w.Write("\" ");
                            try {
                                if ((values[j].Trim() 
                                            == ((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString().Trim())) {
                                    @__w.Write(" selected=\'selected\'");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write(">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[j]));
                            @__w.Write("</option>\r\n                                          ");
                        }
                        @__w.Write("\r\n                                   </select>\r\n                               ");
                        break;
                    case "7":
                        @__w.Write("<div>");
                        // The currency symbol goes before the box when CurrencyPositivePattern is
                        // 0 ($n) or 2 ($ n), and after it when the pattern is 1 (n$) or 3 (n $).
                        // Exactly one of the two writes prints the symbol. CurrentCulture is the
                        // one set up by InitializeCulture in __BuildControlTree.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyPositivePattern == 0) 
                                        || (global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyPositivePattern == 2)) 
                                        ? global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol : ""));
                        @__w.Write("&nbsp;<input class=\"currency stylish\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\"  type=\"text\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:100px;\" maxlength=\"20\" value=\"");
                        try {
                            @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString()));
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("\" />&nbsp;");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyPositivePattern == 1) 
                                        || (global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyPositivePattern == 3)) 
                                        ? global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol : ""));
                        break;
                    case "8":
                        // The numeric class ties this box to the numeric plugin set up in the
                        // ready handler, which accepts a comma as alternate decimal sign.
                        @__w.Write("<div><input class=\"numeric stylish\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" type=\"text\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:110px;\" maxlength=\"255\" value=\"");
                        try {
                            @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString()));
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("\" />");
                        break;
                    case "9":
                        // The time class ties this box to LSTimePicker, which the ready handler
                        // applies to every .time input.
                        @__w.Write("\r\n                                    <div style=\"width: 200px;\">\r\n                                        <input class=\"time stylish\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width: 80px;\" value=\"");
                        try {
                            @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString()));
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("\"/>\r\n                                        <label style=\"width: 65px; color:red;\" class=\"hide\">Invalid Time.</label>\r\n                                    \r\n                                    ");
                        break;
                    default:
                        // Unknown types get a text input with the customLink class. Its value is
                        // filled and encoded like the text types.
                        @__w.Write("\r\n                                <div>\r\n                                    <input class=\"customLink stylish\" type=\"text\" style=\"color:#0084B4; width:175px;\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\"id=\"Text1\" style=\"width:175px;\" maxlength=\"255\" value=\"");
                        try {
                            @__w.Write(this.Server.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0][("Custom" + i)].ToString()));
                        }
                        catch (System.Exception ) {
                        }
                        @__w.Write("\"/>\r\n                                \r\n                               ");
                        break;
                }
                // An info balloon appears only when the Info text is non-empty. The text is
                // HTML-encoded twice and prefixed with 1 in rel, so an & in Info reaches the DOM
                // attribute as the text &amp;.
                if ((((global::assetmaster)(this.Master)).DsCustomNames.Rows[(i - 1)]["Info"].ToString() != "")) {
                    @__w.Write("\r\n                                <span><img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsCustomNames.Rows[(i - 1)]["Info"].ToString())));
                    @__w.Write("\"/></span>\r\n                            ");
                }
                @__w.Write("\r\n                    </div>\r\n                  </td>\r\n                </tr>\r\n                ");
            }
            @__w.Write("\r\n                \r\n              </table>");
            // The link to the custom field names uses the same ConfigurationEditGroups permission
            // as the group link.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ConfigurationEditGroups)) {
                @__w.Write("<div style=\"float:right\"><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Configuration/AssetPages/#customfields\" class=\"sml\">edit display names</a></div>");
            }
            // tempid is filled by the ready handler. chksm is filled by one of the two save paths
            // before the form leaves the browser.
            @__w.Write("\r\n              </td>\r\n      </tr>\r\n    </table>\r\n    </div>\r\n\r\n    </div>\r\n    <input type=\"hidden\" id=\"tempid\" name=\"tempid\"/>\r\n    <input type=\"hidden\" id=\"chksm\" name=\"chksm\"/>\r\n    ");
            // Only existing assets get au, the stored unique key that the edit save path turns
            // into the checksum. It reads Rows[0] outside any try.
            if ((this.Request["new"] != "1")) {
                @__w.Write("\r\n    <input type=\"hidden\" id=\"au\" name=\"au\" value=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["Assetunique"].ToString()));
                @__w.Write("\"/>\r\n    ");
            }
        }
        
        /// <summary>
        /// Sets up the page: empty title, ~/asset.master as master page, UTF-8 responses, no view
        /// state and no event validation. The culture is set before any content is built. The two
        /// templates register under assethead and assetdetail, names that must match
        /// ContentPlaceHolder IDs in the master.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.editasset_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Called before any rendering, so the culture that the currency fields read through
            // CurrentCulture is already in place.
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            // Adds the whitespace text around the content blocks as literal controls of the page.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n  "));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The order matters: the base setup runs first, then the control tree with master,
            // culture and templates is built, and last the dependencies stored statically by the
            // constructor are attached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.editasset_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number for this page type to the framework; none of the output above
            // depends on it.
            return 370417101;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // This is the entry point as an IHttpHandler. It passes the request to the page
            // pipeline, which calls FrameworkInitialize and later renders both content regions.
            base.ProcessRequest(context);
        }
    }
}
