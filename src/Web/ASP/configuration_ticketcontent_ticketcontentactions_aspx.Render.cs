/*
 * Writes the response body for the ticket-content configuration actions, choosing one branch from
 * the "action" request value. Most branches write inline CSS and jQuery script and then render one
 * child of parameterContainer by a fixed index; "altertypecustomfields", "getcategory" and
 * "getCustomFields" instead query the database and build their markup or JSON themselves. Every
 * branch but "getCustomFields" also requires that the request is not a postback. Each branch
 * returns once it has written, so a request gets output from at most one branch, and an unmatched
 * action writes nothing.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Script.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using global::LS;
    using global::LS.Enums;
    
    
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Tests the action branches in a fixed sequence and returns after the first match. The
        /// action names are distinct strings, so the sequence only decides how many comparisons
        /// run. Each Controls index from 0 to 15 belongs to exactly one branch, in the same order
        /// as the branches. Reordering parameterContainer's children, or adding one in front, would
        /// make a branch render another action's form without any error.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // "alterteamstypes" branch. The script keeps #typeids equal to a comma-joined list of
            // the data-tid values of the checked inputs in #ttypes. For example, if only the rows
            // carrying tid 3 and 7 are checked, the value is "3,7"; with none checked it is empty.
            // setids runs once on ready and again on every change inside a #ttypes row.
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "alterteamstypes"))) {
                // The delegated change handler is bound on document, so it outlives the dialog
                // content that is replaced on each load. The preceding .off removes the previous
                // binding, so reopening the dialog does not run setids once for every earlier
                // load.
                __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    .selectedteam\r\n    {\r\n        background-color: lightblue;   \r\n    }\r\n</style>\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        setids();\r\n    });\r\n\r\n    $(document).off(\'change\', \'#ttypes tr\');\r\n    $(document).on(\'change\', \'#ttypes tr\', function () {\r\n        setids();\r\n    });\r\n\r\n    function setids() {\r\n        var ids = \'\';\r\n        $(\'#ttypes tr\').each(function () {\r\n            if ($(this).find(\'input\').prop(\'checked\')) {\r\n                if (ids != \'\') ids += \',\';\r\n                ids += $(this).find(\'input\').data(\'tid\');\r\n            }\r\n        });\r\n        $(\'#typeids\').val(ids);\r\n    }\r\n</script>\r\n\r\n    ");
                // Renders the form control for this action after the style and script, so the
                // script's ready handler finds #ttypes and #typeids in place.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("    \r\n");
                // Returning here keeps later branches from being tested. This early exit is what
                // limits a request to one block of output.
                return;
            }
            // "addtickettype" branch. The CSS styles the sortTable rows (selected, hover and
            // pointer states) and lifts the height and size limits on #DialogLoader so the dialog
            // grows with its content. The script turns every .selectp element into a selectpicker
            // with icons shown.
            if (((this.Request["action"] == "addtickettype") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n<style>\r\n    .placeholder { height: 1.5em; line-height: 1.2em; }    \r\n    .connectedSortable { border: 1px solid gray;}\r\n  \r\n    table.sortTable {\r\n        border-spacing: collapse;\r\n        border-spacing: 0;\r\n        min-height: 20px;\r\n        min-width: 400px;\r\n        width: 100%;\r\n        color: dimgray;\r\n    }\r\n    \r\n    table.sortTable td:not(:first-child){\r\n        text-align: center;\r\n    }\r\n    \r\n    table.sortTable td:first-child{\r\n        padding-left: 10px;\r\n    }\r\n    \r\n    table.sortTable tr td{\r\n        border-bottom: 1px solid whitesmoke;\r\n    }\r\n    \r\n    table.sortTable tr:first-child td{\r\n        vertical-align: top;\r\n    }\r\n    \r\n    .sortTable td \r\n    {\r\n        height: 23px;\r\n    }\r\n    \r\n    .sortTable td input[type=\'checkbox\']\r\n    {\r\n        text-align: center;\r\n        float: none;\r\n    }\r\n    \r\n    .sortTable img \r\n    {\r\n        vertical-align: middle;\r\n        margin: 5px 10px 5px 0px;\r\n    }\r\n    \r\n    table.sortTable tr.selected:not(:first-child) td {\r\n        background: rgb(186, 222, 255);\r\n    }\r\n    \r\n    table.sortTable tr:not(:first-child) td{\r\n        cursor: pointer;\r\n    }\r\n\r\n    table.sortTable tr:not(:first-child):hover td{\r\n        background: rgb(243, 243, 243);\r\n    }\r\n    \r\n    #DialogLoader\r\n    {\r\n        overflow: visible !important;\r\n        height: auto !important;\r\n        max-height: none !important;\r\n        max-width: none !important;\r\n    }\r\n\r\n</style>\r\n  <script type=\"text/javascript\">\r\n      $(document).ready(function () {\r\n          $(\".selectp\").selectpicker(\r\n          {\r\n              showIcon: true\r\n          });\r\n      });\r\n  </script>\r\n\r\n");
                // Controls[1] carries the form. The selectpicker setup runs in a ready handler and
                // expects the .selectp elements to be present at that point.
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // "addticketstate" branch. On ready a colour picker is attached to #colorSelect2,
            // starting from that element's current background colour converted by rgb2hex. On
            // every change the picked hex goes to both the background and the text colour of the
            // swatch, so it shows as a solid block, and "#"+hex is written to #color. For example,
            // picking ff8800 stores "#ff8800".
            if (((this.Request["action"] == "addticketstate") 
                        && (this.IsPostBack != true))) {
                // The .colorpicker rule puts the popup at z-index 10000 so it is drawn above the
                // dialog. The 500 ms fades on show and hide return false so the picker's own show
                // and hide behaviour is replaced by the fade.
                __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#colorSelect2\').each(function () {\r\n            var element = $(this);\r\n            element.ColorPicker({\r\n                color: rgb2hex(element.css(\'backgroundColor\')),\r\n                onShow: function (colpkr) {\r\n                    $(colpkr).fadeIn(500);\r\n                    return false;\r\n                },\r\n                onHide: function (colpkr) {\r\n                    $(colpkr).fadeOut(500);\r\n                    return false;\r\n                },\r\n                onChange: function (hsb, hex, rgb) {\r\n                    element.css(\'backgroundColor\', \'#\' + hex);\r\n                    element.css(\'color\', \'#\' + hex);\r\n                    $(\'#color\').val(\'#\' + hex);\r\n                }\r\n            });\r\n        });\r\n    });\r\n</script>\r\n\r\n<style type=\"text/css\">\r\n    .colorpicker {\r\n        z-index: 10000;\r\n        position: absolute;\r\n        left: 100px;\r\n        top: 100px;\r\n    }\r\n</style>\r\n\r\n");
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // "addpriority" branch. It uses the same colour-picker script as "addticketstate",
            // bound to #colorSelect3, and writes "#"+hex into #color in the same way.
            if (((this.Request["action"] == "addpriority") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#colorSelect3\').each(function () {\r\n            var element = $(this);\r\n            element.ColorPicker({\r\n                color: rgb2hex(element.css(\'backgroundColor\')),\r\n                onShow: function (colpkr) {\r\n                    $(colpkr).fadeIn(500);\r\n                    return false;\r\n                },\r\n                onHide: function (colpkr) {\r\n                    $(colpkr).fadeOut(500);\r\n                    return false;\r\n                },\r\n                onChange: function (hsb, hex, rgb) {\r\n                    element.css(\'backgroundColor\', \'#\' + hex);\r\n                    element.css(\'color\', \'#\' + hex);\r\n                    $(\'#color\').val(\'#\' + hex);\r\n                }\r\n            });\r\n        });\r\n    });\r\n</script>\r\n\r\n<style type=\"text/css\">\r\n    .colorpicker {\r\n        z-index: 10000;\r\n        position: absolute;\r\n        left: 100px;\r\n        top: 100px;\r\n    }\r\n</style>\r\n\r\n");
                // Controls[3] is the priority form, and the script's #colorSelect3 and #color
                // selectors must match ids inside it.
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // "addcustomfield" branch. Clicking #addvaluefield appends a value row whose inputs
            // are numbered n = current row count + 1: name "val"+n, hidden "color"+n and hidden
            // "color2"+n. #nroffields is then set to the new row count, so n always equals
            // #nroffields after the append. For example, with 2 rows the new inputs are val3,
            // color3 and color23, and #nroffields becomes 3. The colour swatch in a new row is
            // visible only when #fieldType is "10".
            if (((this.Request["action"] == "addcustomfield") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    #fieldType option {\r\n        padding-left: 4px;\r\n    }\r\n    .customfieldcolorselects\r\n    {\r\n        float: left;\r\n        width: 17px;\r\n        height: 17px;\r\n        box-shadow: 2px 2px 5px #AAAAAA;\r\n        cursor: pointer;\r\n        border: solid 1px #ffffff;\r\n        border: solid 1px #aaaaaa \\9;\r\n        border-radius: 5px;\r\n    }\r\n    .customfieldcolorselects:hover\r\n    {\r\n        border: solid 1px highlight;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\" src=\"");
                // Every asset URL in the written script and markup starts with the value of
                // LS.General.PathPrefix(), written directly in front of the relative path.
                __w.Write(LS.General.PathPrefix());
                // window.dialogOpen is set to true on ready. The click handler for #addvaluefield
                // is unbound before it is rebound so that reopening the dialog appends one row per
                // click rather than several.
                __w.Write("js/colorpickerv2.js\"></script>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        window.dialogOpen = true;\r\n    });\r\n\r\n    $(document).off(\'click\', \'#addvaluefield\');\r\n    $(document).on(\'click\', \'#addvaluefield\', function (e) {\r\n        e.preventDefault();\r\n        var fieldtype = $(\'#fieldType\').val();\r\n        var showColorSelect = fieldtype != \'10\' ? \'display:none;\' : \'\';\r\n        var value = \'<tr class=\"addcustomvalues\"><td><div class=\"customfieldcolorselects\" style=\"margin-top: -6px; float:right;\' + showColorSelect + \'\">\';\r\n        value += \'<input type=\"hidden\" class=\"colors\" id=\"color\' + ($(\'#valuestable tr\').length + 1) + \'\" name=\"color\' + ($(\'#valuestable tr\').length + 1) + \'\"/><input type=\"hidden\" class=\"colors2\" id=\"color2\' + ($(\'#valuestable tr\').length + 1) + \'\" name=\"color2\' + ($(\'#valuestable tr\').length + 1) + \'\"/>\';\r\n        value += \'<img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(LS.General.PathPrefix());
                // Every ($('#valuestable tr').length + 1) inside the row string is evaluated
                // before the append, so all names in one new row share the same number.
                __w.Write("images/dynamic/FFFFFF.png\"/></div></td><td><input style=\"width: 160px;\" type=\"text\" id=\"Text1\" class=\"nospecialsigns\" name=\"val\' + ($(\'#valuestable tr\').length + 1) + \'\"/></td></tr>\';\r\n        $(\'#valuestable\').append(value);\r\n        $(\'#nroffields\').val($(\'#valuestable tr\').length);\r\n    });\r\n    \r\n    $(document).off(\'change\', \'#fieldType\');\r\n    $(document).on(\'change\', \'#fieldType\', function () {\r\n        $(\'.addcustomvalues\').find(\'input\').val(\"\");\r\n        switch ($(this).val()) {\r\n        case \'4\':\r\n        case \'5\':\r\n            case \'12\':                  //Multiple values\r\n            $(\'.addcustomvalues\').show();\r\n            $(\'.customfieldcolorselects\').hide();\r\n            $(\'#addvaluefield\').show();\r\n            break;\r\n            case \'10\':                  //Multiple values, color select\r\n            $(\'.addcustomvalues\').show();\r\n            $(\'.customfieldcolorselects\').show();\r\n            $(\'#addvaluefield\').show();\r\n            break;\r\n            default:                    //No predefined value\r\n            $(\'.addcustomvalues\').hide();\r\n            $(\'.customfieldcolorselects\').hide();\r\n            $(\'#addvaluefield\').hide();\r\n            break;\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\', \'.customfieldcolorselects\', function (e) {\r\n        e.preventDefault();\r\n        e.stopPropagation();\r\n        \r\n        color2 = \'#FFFFFF\';\r\n        customcol = $(this);\r\n        var top = $(this).offset().top - $(document).scrollTop() + 8;\r\n        var left = $(this).offset().left - $(document).scrollLeft() + 20;\r\n\r\n        $(\'#metrocolorselect\').css({ \'top\': top + \'px\', \'left\': left + \'px\' });\r\n        $(\'#metrocolorselect\').css({ \'z-index\': \'9999\' });\r\n        $(\'#metrocolorselect\').attr(\'rel\', $(this).parent().parent().attr(\'data-fvid\'));\r\n        $(\'#metrocolorselect\').show();\r\n    });\r\n\r\n    $(window).scroll(function () {\r\n        $(\'#metrocolorselect\').hide();\r\n    });\r\n\r\n    $(document).on(\'click\', \'#metrocolorselect ul li\', function (e) {\r\n        e.stopPropagation();\r\n        color = $(this).attr(\'data-color\');\r\n        color2 = $(this).attr(\'data-color2\');\r\n        $(customcol).parent().parent().find(\'.colors2\').val(color2);\r\n        $(customcol).parent().parent().find(\'.colors\').val(color);\r\n        customcol.find(\'img\').attr(\'src\', \'");
                __w.Write(LS.General.PathPrefix());
                // Changing #fieldType clears all added value inputs first. Types 4, 5 and 12 show
                // the value rows without colour selects, type 10 shows them with colour selects,
                // and any other type hides the rows and the add button. The colour popup is placed
                // at the swatch's viewport position plus 20 px to the right and 8 px down, and it
                // is hidden on any window scroll because that position would no longer line up.
                // Picking a colour stores data-color into .colors and data-color2 into .colors2 in
                // the same row. The swatch image becomes images/dynamic/ plus data-color2 without
                // "#" plus ".png", so "#FF0000" gives "FF0000.png".
                __w.Write("images/dynamic/\' + color2.replace(\'#\', \'\') + \'.png\');\r\n        /*customcol.css({ \'background-color\': $(this).attr(\'data-color\') });\r\n        customcol.find(\'div\').css({ \'background-color\': $(this).attr(\'data-color2\') });*/\r\n        $(\'#metrocolorselect\').hide();\r\n    });\r\n\r\n    $(document).on(\'click\', function (e) {\r\n        if (!$(this).hasClass(\'customfieldcolorselects\') && $(this).parent().parent().attr(\'id\') != \'metrocolorselect\') $(\'#metrocolorselect\').hide();\r\n    });\r\n\r\n    \r\n\r\n</script>\r\n");
                // Controls[4] is rendered after the script, and its #valuestable, #fieldType and
                // #nroffields elements are the ones the script reads and writes.
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // "altertypecustomfields" branch. It loads every custom field, split into fields
            // already attached to the ticket type named by the "id" request value and fields not
            // attached to it. Both sets are merged into one dictionary keyed "custom_"+fieldid and
            // embedded as JSON for a drag-and-drop editor. The editor keeps that object in the
            // JavaScript variable customFields and serialises it into #fieldsHidden after every
            // change.
            if (((this.Request["action"] == "altertypecustomfields") 
                        && (this.IsPostBack != true))) {
                // The draggable cursor rule is written twice with the same image URL. Each url()
                // is built from LS.General.PathPrefix() plus the image path.
                __w.Write("\r\n<style>\r\n    .draggable {\r\n        background: whitesmoke;\r\n        border: 1px solid rgb(203, 203, 203);\r\n        padding: 7px;\r\n        border-radius: 3px; \r\n        box-shadow: 2px 2px 5px rgb(205, 205, 205);\r\n        overflow: hidden;\r\n        cursor: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/openhand.cur) , move;\r\n        cursor: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/openhand.cur) , move;\r\n    }\r\n    \r\n    .draggable:active {\r\n        cursor: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/closedhand.cur) , move;\r\n    }\r\n    \r\n    img.close {\r\n        cursor: pointer !important;\r\n        float: right;\r\n    }\r\n    \r\n    img.close:hover {\r\n        box-shadow: inset 1px 1px 5px rgb(207, 207, 207);\r\n    }\r\n    \r\n    img.minimize \r\n    {\r\n        cursor: pointer !important;\r\n        float: right;\r\n        margin-right: 3px;\r\n    }\r\n    \r\n    img.minimize:hover {\r\n        box-shadow: inset 1px 1px 5px rgb(207, 207, 207);\r\n    }\r\n    \r\n    .titleBar {\r\n        color: rgb(91, 148, 217);\r\n        font-weight: bold;\r\n    }\r\n    \r\n    .droppableHover {\r\n        background-color: rgb(255, 243, 206) !important;\r\n    }\r\n    \r\n    img.dropImg {\r\n        width: 13px;\r\n        height: 13px;\r\n        position: relative;\r\n        top: 3px;\r\n    }\r\n    \r\n    input[type=\'checkbox\'] {\r\n        cursor: pointer\r\n    }\r\n    \r\n    p.valueTitle {\r\n        text-align: center;\r\n        font-style: italic;\r\n        font-weight: bold;\r\n        font-size: 14px;\r\n        margin: 5px;\r\n        color: rgb(92, 92, 92);\r\n    }\r\n    \r\n    #collapseAll {\r\n        cursor: pointer;\r\n    }\r\n\r\n</style>\r\n<script src=\"");
                __w.Write(LS.General.PathPrefix());
                // After the script include, three queries run before any field markup is written,
                // because the JSON built from their results is embedded further down.
                __w.Write("js/jquery.aautoscroll.2.4.js\" type=\"text/javascript\"></script>\r\n");
                // All value rows for all fields are read in one query, ordered by visible, and
                // filtered per field in memory below instead of querying once per field. Each
                // field's list of values therefore keeps that visible ordering.
                DataTable ddsValues = LS.DB.ExecuteDataset(@"SELECT htblcustomfieldvalues.fieldvalueid , htblcustomfieldvalues.fieldid, value, visible FROM htblcustomfieldvalues 
    order by visible", new System.Data.IDbDataParameter[0]);
                // Fields whose id does not appear in htbltickettypecustomfield for this type. The
                // type id comes straight from the request and is passed as the @typeid parameter.
                DataTable ddsNotUsed = LS.DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
    WHERE fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)
    ORDER BY name", new System.Data.IDbDataParameter[] {
                            LS.DB.NewDBParameter("@typeid", this.Request["id"])});
                // Fields attached to the type, in orderindex order. The LEFT JOIN keeps fields
                // that have no value link, and for those the link columns parentfieldid and
                // fieldvalueid come back as DBNull. The NOT IN in the previous query makes the two
                // result sets disjoint by fieldid.
                DataTable ddsUsed = LS.DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
    JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
	LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
	WHERE tickettypeid = @typeid
    ORDER BY orderindex", new System.Data.IDbDataParameter[] {
                            LS.DB.NewDBParameter("@typeid", this.Request["id"])});
                // Keys are "custom_"+fieldid, the same form the client script uses in data-id and
                // in parentid. Dictionary.Add throws an ArgumentException on a repeated key, so a
                // fieldid that appears in more than one row of ddsUsed would stop rendering here.
                Dictionary<string, Dictionary<string, object>> fields = new Dictionary<string, Dictionary<string, object>>();
                // First pass: the fields already attached to the type, carrying their stored
                // flags, parent link and order.
                foreach (DataRow selected in ddsUsed.Rows) {
                    Dictionary<string, object> field = new Dictionary<string, object>();
                    // Picks this field's values from ddsValues. Each value becomes an object with
                    // id "fieldvalue_"+fieldvalueid, the HTML-encoded text and the visible flag.
                    // For example, fieldvalueid 57 gives the id "fieldvalue_57", which the client
                    // uses as the element id of that value's drop container. Field<int> and
                    // Field<bool> throw if those columns are DBNull.
                    List<Dictionary<string, object>> values = (from row in ddsValues.AsEnumerable()
                                where row.Field<int>("fieldid") == ((int)(selected["fieldid"]))
                                select new Dictionary<string, object> {
                                        {
                                            "id", ("fieldvalue_" 
                                                        + row.Field<int>("fieldvalueid"))},
                                        {
                                            "value", HttpUtility.HtmlEncode(row.Field<string>("value"))},
                                        {
                                            "visible", row.Field<bool>("visible")}}).ToList();
                    // Turns the nullable link columns into client ids, or null when there is no
                    // link. For example, parentfieldid 12 and fieldvalueid 57 give "custom_12" and
                    // "fieldvalue_57", matching the dictionary keys and value ids so the client
                    // can nest the field under that value.
                    string parentid = selected["parentfieldid"] != DBNull.Value ? "custom_" + selected["parentfieldid"] : null;
                    string parentvalueid = selected["fieldvalueid"] != DBNull.Value ? "fieldvalue_" + selected["fieldvalueid"] : null;
                    // typefieldid, the row id in the type-to-field link table, is only added for
                    // attached fields. The unattached fields below have no such key.
                    field.Add("id", selected["fieldid"]);
                    field.Add("typefieldid", selected["tickettypecustomfieldid"]);
                    // Names and values are HTML-encoded before serialisation because the client
                    // script inserts them with .html().
                    field.Add("name", HttpUtility.HtmlEncode(selected["name"]));
                    field.Add("type", selected["type"]);
                    field.Add("values", values);
                    field.Add("selected", true);
                    // The (bool) and (byte) casts unbox the column values directly. They throw
                    // InvalidCastException if a column is DBNull or holds another boxed type, for
                    // example if orderindex were not stored as a byte.
                    field.Add("required", (bool)selected["requiredOnCreation"]);
                    field.Add("requiredOnClosing", (bool)selected["requiredOnClosing"]);
                    field.Add("agentsOnly", (bool)selected["agentOnly"]);
                    field.Add("parentid", parentid);
                    field.Add("parentvalueid", parentvalueid);
                    field.Add("collapsed", (bool)selected["collapsed"]);
                    field.Add("linked",(bool)selected["linked"]);
                    field.Add("order",(byte)selected["orderindex"]);
                    // The field is stored under its "custom_" key. Because the two queries are
                    // disjoint by fieldid, the second loop cannot collide with a key added here.
                    fields.Add(("custom_" + selected["fieldid"]), field);
                }
                // Second pass: fields not attached to the type. They get every flag false, no
                // parent and order 1, the same state the client's close() gives a field that is
                // moved back to the available list.
                foreach (DataRow available in ddsNotUsed.Rows) {
                    Dictionary<string, object> field = new Dictionary<string, object>();
                    // Builds the value list in the same way as for attached fields. The client
                    // needs this list to draw the value drop targets when the field is dragged
                    // onto the type.
                    List<Dictionary<string, object>> values = (from row in ddsValues.AsEnumerable()
                                where row.Field<int>("fieldid") == ((int)(available["fieldid"]))
                                select new Dictionary<string, object> {
                                        {
                                            "id", ("fieldvalue_" 
                                                        + row.Field<int>("fieldvalueid"))},
                                        {
                                            "value", HttpUtility.HtmlEncode(row.Field<string>("value"))},
                                        {
                                            "visible", row.Field<bool>("visible")}}).ToList();
                    field.Add("id", available["fieldid"]);
                    field.Add("name", HttpUtility.HtmlEncode(available["name"]));
                    field.Add("type", available["type"]);
                    field.Add("values", values);
                    field.Add("selected", false);
                    field.Add("required", false);
                    field.Add("requiredOnClosing", false);
                    field.Add("agentsOnly", false);
                    field.Add("parentid",null);
                    field.Add("parentvalueid", null);
                    field.Add("collapsed", false);
                    field.Add("linked", false);
                    // order is a boxed int here but a boxed byte for attached fields. Both
                    // serialise as a plain JSON number, so the client sees no difference.
                    field.Add("order", 1);
                    fields.Add(("custom_" + available["fieldid"]), field);
                }
                // Serialises the whole dictionary into one JSON object whose property names are
                // the "custom_" keys, which is why the client can write customFields[id] with an
                // id taken from data-id.
                string fieldsJson = JsonConvert.SerializeObject(fields);
                __w.Write("\r\n\r\n\r\n<body>\r\n    ");
                // Controls[5] is rendered inside a body element, and the script follows it. The
                // script's ready handler expects #savedFields, #customFieldList and the .draggable
                // elements produced by that control.
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write("\r\n</body>\r\n<script type=\"text/javascript\">\r\n    var customFields = JSON.parse(\"");
                // JavaScriptStringEncode escapes quotes, backslashes and control characters so the
                // JSON can sit inside the double-quoted literal, and JSON.parse on the client
                // turns it back into an object.
                __w.Write(HttpUtility.JavaScriptStringEncode(fieldsJson));
                // On ready, each field whose collapsed flag is true gets its content minimised.
                // #savedFields, #customFieldList and every .fieldValue then become connected
                // sortables. On update the order is renumbered from position: in #savedFields
                // order = index+1, so the first field is 1. Inside a .fieldValue the noSort title
                // bar is child 0 and has no data-id, so order = index also starts the first field
                // at 1. The .upper and .lower zones scroll #savedFields by 5 px every 10 ms while
                // hovered or dragged over, clearing any running interval first so only one runs.
                // dropAction starts here.
                __w.Write("\");\r\n    var sourceElement;\r\n    var interval;\r\n    var allCollapsed = false;\r\n\r\n    $(document).ready(function (parameters) {\r\n        $.each(customFields , function () {\r\n            if(this.collapsed) {\r\n                var element = $(\".draggable[data-id=\'custom_\"+this.id+\"\']\");\r\n                if(element.length != 0) {\r\n                    minimize(element); \r\n                }\r\n            }\r\n        });\r\n\r\n        \r\n        $(\"#savedFields, #customFieldList, .fieldValue\").sortable(\r\n            {\r\n                receive: function (event, ui) { dropAction(event, ui, $(this)); },\r\n                connectWith:\"#savedFields, .fieldValue\",\r\n                start: function (event, ui) {\r\n                    sourceElement = ui.item.parent().attr(\"id\");\r\n                },\r\n                cancel:\".noSort\",\r\n                items: \'> .drag:not(.noSort)\',\r\n                placeholder: {\r\n                    element: function(currentItem) {\r\n                        return $(\"<div style=\'background: rgb(255, 251, 198);height: 30px;opacity: 0.7;border-radius: 3px;margin: 0px 0px 0px 25px\'><div>\");\r\n                    },\r\n                    update: function(container, p) {\r\n                        return;\r\n                    }\r\n                },\r\n                update: function (event, ui) {\r\n                    var item = $(ui.item);\r\n                    var parent = item.parent();\r\n                    var order;\r\n                    var id;\r\n                    if(parent.attr(\"id\") == \"savedFields\" || parent.is(\".fieldValue\")){\r\n                        if(parent.attr(\"id\") == \"savedFields\") {\r\n                            $.each(parent.children(), function () {\r\n                                id = $(this).data(\"id\");\r\n                                order = $(this).index()+1;\r\n                                customFields[id].order = order;\r\n                            });\r\n                        }else {\r\n                            $.each(parent.children(), function () {\r\n                                id = $(this).data(\"id\");\r\n                                if(id != undefined){\r\n                                    order = $(this).index();\r\n                                    customFields[id].order = order;\r\n                                }\r\n                            });\r\n                        }\r\n                        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n                    }  \r\n                }\r\n            }\r\n        ).disableSelection();\r\n\r\n        $(\".close\").on(\"click\",function () {\r\n            var field = $(this).parents().filter(\".draggable\").first();\r\n            close(field);\r\n        });\r\n        \r\n        $(\".minimize\").on(\"click\",function () {\r\n            var field = $(this).parents().filter(\".draggable\").first();\r\n            minimize(field);\r\n        });\r\n        \r\n        $(\"#collapseAll\").on(\"click\",function () {\r\n            collapseAll();\r\n        });\r\n        \r\n        $(\'.lower\').droppable(\r\n            {\r\n                tolerance:\"pointer\",\r\n                drop: function () {\r\n                    clearInterval(interval);\r\n                },over: function(event, ui){\r\n                    clearInterval(interval);\r\n                    interval = setInterval(function(){\r\n                        var pos = $(\'#savedFields\').scrollTop();\r\n                        $(\'#savedFields\').scrollTop(pos+5);\r\n                    }, 10);\r\n                },\r\n                out: function (){\r\n                    clearInterval(interval);\r\n                }\r\n                ,revert: \'invalid\'\r\n            });\r\n        \r\n        $(\'.upper\').droppable(\r\n            {\r\n                tolerance:\"pointer\",\r\n                drop: function () {\r\n                    clearInterval(interval);\r\n                },\r\n                over: function(event, ui){\r\n                    clearInterval(interval);\r\n                    interval = setInterval(function(){\r\n                        var pos = $(\'#savedFields\').scrollTop();\r\n                        $(\'#savedFields\').scrollTop(pos-5);\r\n                    }, 10);\r\n                },\r\n                out: function (){\r\n                    clearInterval(interval);\r\n                }\r\n                ,revert: \'invalid\'\r\n            });\r\n\r\n        $(\'.lower\').on(\"mouseover\",function () {\r\n            clearInterval(interval);\r\n            interval = setInterval(function(){\r\n                var pos = $(\'#savedFields\').scrollTop();\r\n                $(\'#savedFields\').scrollTop(pos+5);\r\n            }, 10);\r\n        });\r\n        \r\n        $(\'.lower\').on(\'mouseout\', function() {\r\n            clearInterval(interval);\r\n        });\r\n\r\n        $(\'.upper\').on(\"mouseover\",function () {\r\n            clearInterval(interval);\r\n            interval = setInterval(function(){\r\n                var pos = $(\'#savedFields\').scrollTop();\r\n                $(\'#savedFields\').scrollTop(pos-5);\r\n            }, 10);\r\n        });\r\n        \r\n        $(\'.upper\').on(\'mouseout\', function() {\r\n            clearInterval(interval);\r\n        });\r\n\r\n        \r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n        adaptDropboxSize();\r\n    });\r\n\r\n        \r\n    function dropAction(event, ui, droppedOnEl) {\r\n        var dropped = $(ui.item);\r\n        var id = dropped.data(\"id\");\r\n        var droppedOn = droppedOnEl;\r\n        $(this).removeClass(\"border\").removeClass(\"over\");\r\n            \r\n        $(droppedOn).removeClass(\"droppableHover\");\r\n            \r\n        if (sourceElement == \"customFieldList\") {                                               //from available to selected\r\n            dropped.css(\'margin\',\'7px 0px 7px 25px\');\r\n            dropped.css(\'box-shadow\', \'inset 0px 0px 2px rgb(205, 205, 205),1px 1px 7px rgb(207, 207, 207)\');\r\n            dropped.addClass(\"selected\");\r\n            var fieldContent = dropped.find(\".fieldContent\");\r\n                    \r\n            var closeImg = $(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                // When a field arrives from #customFieldList, its new margins, shadow and
                // "selected" class are applied, and close and minimize buttons are added with
                // handlers bound to this element. Fields sorted within the selected area skip this
                // block.
                __w.Write("images/close.png\"/>\');             //render closing Img\r\n            closeImg.addClass(\"close\");\r\n            dropped.find(\".titleBar\").append(closeImg);\r\n            closeImg.bind(\"click\", function () { close(dropped)});\r\n                \r\n            var minimizeImg = $(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                // Adds the Agents Only, Required and Required for Closing checkboxes. Their change
                // handlers further down find the enclosing .draggable and write the flag into
                // customFields. For type 3 fields the values "0" and "1" are shown as Off and On.
                // Empty or undefined values get no drop container.
                __w.Write("images/minus2.png\"/>\');             //render minimize Img\r\n            minimizeImg.addClass(\"minimize\");\r\n            dropped.find(\".titleBar\").append(minimizeImg);\r\n            minimizeImg.bind(\"click\", function () { minimize(dropped)});\r\n            \r\n            var checkBoxContainer = $(\"<div></div>\").css({border: \"1px solid rgb(206, 206, 206)\", \"border-radius\": \"3px\", \"padding\": \"3px\", \'margin\': \'10px 0px 10px 25px\', \'box-shadow\': \'1px 1px 3px rgb(198, 198, 198)\', \'background\': \'white\', \"color\":\"black\", \"font-weight\":\"normal\"});  \r\n            checkBoxContainer.addClass(\"checkBoxContainer\");\r\n            var agentsOnlyElement = $(\"<div></div>\");\r\n            var agentsOnlyCheck = $(\"<input type=\'checkbox\'/>\");\r\n            agentsOnlyCheck.addClass(\"agentsOnly\");\r\n            agentsOnlyElement.append(agentsOnlyCheck);\r\n            agentsOnlyElement.append(\"<span>Agents Only</span>\");\r\n            checkBoxContainer.append(agentsOnlyElement);\r\n\r\n            var requiredElement = $(\"<div></div>\");                                             //render checkboxes\r\n            var requiredCheck = $(\"<input type=\'checkbox\'/>\");\r\n            requiredCheck.addClass(\"req\");\r\n            requiredElement.append(requiredCheck);\r\n            requiredElement.append(\"<span>Required</span>\");\r\n            checkBoxContainer.append(requiredElement);\r\n\r\n            var requiredForClosingElement = $(\"<div></div>\");\r\n            var requiredOnClosingCheck = $(\"<input type=\'checkbox\'/>\");\r\n            requiredOnClosingCheck.addClass(\"requiredOnClosing\");\r\n            requiredForClosingElement.append(requiredOnClosingCheck);\r\n            requiredForClosingElement.append(\"<span>Required for Closing</span>\");\r\n            checkBoxContainer.append(requiredForClosingElement);\r\n\r\n            fieldContent.append(checkBoxContainer);\r\n                \r\n            var valuetitle = $(\"<p class=\'valueTitle\'>Values</p>\");\r\n            fieldContent.append(valuetitle);\r\n            \r\n            $.each(customFields[id].values, function () {                       //render values\r\n                var value;\r\n                switch (this.value) {\r\n                case \"0\":\r\n                    if(customFields[id].type == 3) {\r\n                        value = \"Off\";\r\n                    }else {\r\n                        value = this.value;\r\n                    }\r\n                    break;\r\n                case \"1\":\r\n                    if(customFields[id].type == 3) {\r\n                        value = \"On\";\r\n                    }else {\r\n                        value = this.value;\r\n                    }\r\n                    break;\r\n                default:\r\n                    value = this.value;\r\n                    break;\r\n\r\n                }\r\n                if (value != \"\" && value != undefined) {\r\n                    var valueContainer = $(\"<div></div>\");\r\n                    var angleImage = $(\"<img style=\'float: left;margin-left:3px;  margin-top: 5px;\' alt=\'\' src=\'/images/angle.png\' valign=\'absbottom\' width=\'16\' height=\'16\'>\");\r\n                    valueContainer.append(angleImage);\r\n                        \r\n                    var valueElement = $(\"<div></div>\");\r\n                    valueElement.addClass(\'droppable fieldValue\');\r\n                    valueElement.attr(\'id\',this.id);\r\n                    var backgroundColor = \'white\';\r\n                    valueElement.css({ background: backgroundColor, padding: \'3px 10px\',\"border-radius\": \"4px\",border : \"1px solid lightgrey\", \"margin-bottom\": \"1px\",color: \"rgb(255, 152, 62)\",\"font-weight\": \"bold\", \"margin\": \"3px 0px 3px 25px\" });\r\n                        \r\n                    var fieldValueTitle = $(\"<div></div>\");\r\n                    fieldValueTitle.addClass(\"titlebar noSort\");\r\n                    var titleSpan = $(\"<span></span>\");\r\n                    titleSpan.addClass(\"titleSpan\");\r\n                    titleSpan.html(value);\r\n                    fieldValueTitle.append(titleSpan);\r\n                    fieldValueTitle.css(\"margin-bottom\",\"5px\");\r\n                        \r\n                    var dropImage = $(\"<img src=\'");
                __w.Write(LS.General.PathPrefix());
                // Each value container becomes its own sortable with the same receive and
                // renumbering logic, so fields can be nested under a value to any depth. After the
                // drop the field is marked selected. If it landed in a .fieldValue, parentid
                // becomes the data-id of the nearest enclosing .draggable, parentvalueid becomes
                // the container id (or -1 if it has none) and linked becomes true. Otherwise all
                // three are cleared. close() collects the field and every nested .draggable and
                // reverses the list so the nested ones come first, the outer field last. Each is
                // replaced in #customFieldList by a bare clone holding only its titleBar, and its
                // flags are reset to their unattached defaults. minimize() toggles the content and
                // sets collapsed to true when the content ends up hidden.
                __w.Write("images/small_plus.png\'/>\");\r\n                    dropImage.css(\"float\",\"right\");\r\n                    dropImage.addClass(\"dropImg\");\r\n                    fieldValueTitle.append(dropImage);\r\n                    valueElement.append(fieldValueTitle);\r\n                    valueContainer.append(valueElement);\r\n                    fieldContent.append(valueContainer);\r\n\r\n                    valueElement.sortable(\r\n                        {\r\n                            receive: function (event, ui) { dropAction(event, ui, $(this)); },\r\n                            start: function (event, ui) {\r\n                                sourceElement = ui.item.parent().attr(\"id\");\r\n                            },\r\n                            cancel:\".noSort\",\r\n                            items: \'> .drag:not(.noSort)\',\r\n                            placeholder: {\r\n                                element: function(currentItem) {\r\n                                    return $(\"<div style=\'background: rgb(255, 251, 198);height: 30px;opacity: 0.7;border-radius: 3px;margin: 7px 0px 7px 25px\'><div>\");\r\n                                },\r\n                                update: function(container, p) {\r\n                                    return;\r\n                                }\r\n                            },\r\n                            connectWith:\"#savedFields, .fieldValue\",\r\n                            update: function (event, ui) {\r\n                                var item = $(ui.item);\r\n                                var parent = item.parent();\r\n                                var order;\r\n                                var id;\r\n                                if(parent.attr(\"id\") == \"savedFields\" || parent.is(\".fieldValue\")){\r\n                                    if(parent.attr(\"id\") == \"savedFields\") {\r\n                                        $.each(parent.children(), function () {\r\n                                            id = $(this).data(\"id\");\r\n                                            order = $(this).index()+1;\r\n                                            customFields[id].order = order;\r\n                                        });\r\n                                    }else {\r\n                                        $.each(parent.children(), function () {\r\n                                            id = $(this).data(\"id\");\r\n                                            if(id != undefined){\r\n                                                order = $(this).index();\r\n                                                customFields[id].order = order;\r\n                                            }\r\n                                        });\r\n                                    }\r\n                                    $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n                                } \r\n                            }\r\n                        }\r\n                    ).disableSelection();\r\n                        \r\n                }\r\n            });\r\n            adaptDropboxSize();\r\n        }\r\n            \r\n        customFields[id].selected = true;\r\n\r\n        if($(droppedOn).is(\".fieldValue\")){\r\n            customFields[id].parentid = dropped.parents().filter(\".draggable\").first().data(\"id\");      //set parent fields\r\n            customFields[id].parentvalueid = $(droppedOn).attr(\"id\") != undefined? $(droppedOn).attr(\"id\") : -1;\r\n            customFields[id].linked = true;\r\n        }else{\r\n            customFields[id].parentid = null;      //set parent fields\r\n            customFields[id].parentvalueid = null;\r\n            customFields[id].linked = false;\r\n        }\r\n            \r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n    }\r\n        \r\n    function close(customField) {\r\n        customField.removeClass(\"selected\");\r\n        \r\n        var fields = customField.find(\".draggable\").get();        //get inner custom fields\r\n        fields.unshift(customField);                              //add this to inner custom fields\r\n        var clone;\r\n        \r\n        customField.find(\".close\").remove() ;\r\n        customField.find(\".minimize\").remove() ;\r\n        \r\n        \r\n        $.each(fields.reverse(), function () {\r\n            var id = $(this).data(\"id\");\r\n            clone = $(\"<div></div>\");\r\n            clone.addClass(\"draggable drag \");\r\n            clone.attr(\"data-id\",$(this).data(\"id\"));\r\n\r\n            clone.append($(this).find(\".titleBar\"));                 //Clone & remove\r\n            \r\n            var fieldContent = $(\"<div></div>\");\r\n            fieldContent.addClass(\"fieldContent\");\r\n            clone.append(fieldContent);\r\n            \r\n            $(this).remove();\r\n            $(\"#customFieldList\").append(clone);\r\n            \r\n            customFields[id].selected = false;                           //set selected\r\n            customFields[id].required = false;\r\n            customFields[id].requiredOnClosing = false;\r\n            customFields[id].agentsOnly = false;\r\n            customFields[id].parentid = null;\r\n            customFields[id].parentvalueid = null;\r\n            customFields[id].collapsed = false;\r\n            customFields[id].linked = false;\r\n        });\r\n        adaptDropboxSize();\r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n    }\r\n    \r\n    function minimize(field) {\r\n        var id = field.data(\"id\");\r\n        var fieldContent = field.find(\".fieldContent\");\r\n        fieldContent.toggle();\r\n        if(fieldContent.is(\":visible\")) {\r\n            customFields[id].collapsed = false;\r\n        }else {\r\n            customFields[id].collapsed = true;\r\n        }\r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n    }\r\n    \r\n    function collapseAll() {\r\n        if(allCollapsed) {\r\n            $.each($(\".selected\"), function () {\r\n                var id = $(this).data(\"id\");\r\n                var fieldContent = $(this).find(\".fieldContent\");\r\n                fieldContent.show();\r\n                customFields[id].collapsed = false;\r\n                allCollapsed = false;\r\n                $(\"#collapseAll\").attr(\"src\",\"");
                __w.Write(LS.General.PathPrefix());
                // collapseAll() acts on every .selected field as a group. If allCollapsed is true
                // it shows all of them, clears their collapsed flags and switches the icon to
                // collapse_all. Otherwise it hides them all and shows the expand_all icon.
                // allCollapsed and the icon change only when at least one .selected field exists.
                __w.Write("images/collapse_all.png\");\r\n            });\r\n        }else {\r\n            $.each($(\".selected\"), function () {\r\n                var id = $(this).data(\"id\");\r\n                var fieldContent = $(this).find(\".fieldContent\");\r\n                fieldContent.hide();\r\n                customFields[id].collapsed = true;\r\n                allCollapsed = true;\r\n                $(\"#collapseAll\").attr(\"src\",\"");
                __w.Write(LS.General.PathPrefix());
                // adaptDropboxSize() widens #savedFields by 700 px for every six levels of
                // nesting: width = 700 × (floor(depth / 6) + 1). So depths 0 to 5 give 700 px and
                // depths 6 to 11 give 1400 px. countNesting() recurses into every .selected
                // descendant with the count raised by one and returns the largest count reached,
                // which equals the deepest chain of nested selected fields. Every checkbox change
                // rewrites #fieldsHidden so the posted JSON matches what is on screen.
                __w.Write("images/expand_all.png\");\r\n            });\r\n        }\r\n        \r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n    }\r\n\r\n    function adaptDropboxSize() {\r\n        var maxNestCount = countNesting($(\"#savedFields\"), 0);\r\n        var widthMultiplier = Math.floor(maxNestCount / 6) + 1;\r\n        $(\"#savedFields\").css(\"width\", 700 * widthMultiplier + \"px\");\r\n    }\r\n\r\n    function countNesting(selector, count) {\r\n        var highestNestCount = count;\r\n        $.each(selector.find(\".selected\"),\r\n            function() {\r\n                var counter = count + 1;\r\n                var childNests = countNesting($(this), counter);\r\n                if (childNests > highestNestCount) highestNestCount = childNests;\r\n            });\r\n        return highestNestCount;\r\n    }\r\n\r\n    $(document).on(\"change\",\".req[type=\'checkbox\']\",function () {\r\n        var field = $(this).parents().filter(\".draggable\").first();\r\n        var id = field.data(\"id\");\r\n        customFields[id].required = $(this).is(\":checked\"); \r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n    });\r\n    \r\n    $(document).on(\"change\",\".requiredOnClosing[type=\'checkbox\']\", function () {\r\n        var field = $(this).parents().filter(\".draggable\").first();\r\n        var id = field.data(\"id\");\r\n        customFields[id].requiredOnClosing = $(this).is(\":checked\"); \r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n    });\r\n    \r\n    $(document).on(\"change\", \".agentsOnly[type=\'checkbox\']\", function () {\r\n        var field = $(this).parents().filter(\".draggable\").first();\r\n        var id = field.data(\"id\");\r\n        customFields[id].agentsOnly = $(this).is(\":checked\"); \r\n        $(\"#fieldsHidden\").val(JSON.stringify(customFields));\r\n    });\r\n    \r\n</script>\r\n");
                // Returns without writing anything after the script, because the form control was
                // already rendered inside the body above.
                return;
            }
            // "changetemplatetext" branch. The editor height is the window height minus 310,
            // capped at 420. A 900 px window gives 590, capped to 420, and a 600 px window gives
            // 290. When $.browser reports Internet Explorer at version 11 or below, the
            // overlapping browse button is removed and #templatefiles is shown instead. Files
            // already attached are moved from #currentfiles into the MultiFile list. Clicking an
            // existing file appends "|||" and its data-name to #filestodelete and removes it from
            // view, so deleting a.txt and then b.pdf gives "|||a.txt|||b.pdf".
            if (((this.Request["action"] == "changetemplatetext") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n    <style type=\"text/css\">\r\n        .cleditorPopup \r\n        {\r\n            z-index: 101;   \r\n        }\r\n        .MultiFile-title \r\n        {\r\n            float: left;\r\n        }\r\n        #frmchangetemplatetext .MultiFile-remove, #frmchangetemplatetext .ExistingFile a\r\n        {\r\n            color: #0084B4;\r\n        }\r\n        #frmchangetemplatetext .MultiFile-remove:hover, #frmchangetemplatetext .ExistingFile a:hover\r\n        {\r\n            color: #FF6600;\r\n        }\r\n        #templatefiles_list \r\n        {\r\n            margin-top: 5px;\r\n        }\r\n        .MultiFile-label {\r\n            float: left;\r\n            margin-top: 5px;\r\n        }\r\n        .MultiFile-label a\r\n        {\r\n            margin-top: 4px;\r\n        }\r\n        \r\n        #DialogLoader \r\n        {\r\n            overflow-y: auto;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            window.inlineattachmentteller = 0;\r\n            var editorHeight = parseInt($(window).height()) - 310;\r\n            if (editorHeight > 420) editorHeight = 420;\r\n            createCLeditor(\'templatetext\', \'templatefiles_wrap_list\', \'inlineattachments\', 890, editorHeight);\r\n\r\n            if (!($.browser.msie && $.browser.version <= 11)) {\r\n                $(document).off(\'click\', \'#ButtonBrowseOverlap\');\r\n                $(document).on(\'click\', \'#ButtonBrowseOverlap\', function (e) {\r\n                    e.preventDefault();\r\n                    $(this).parent().find(\'.MultiFile-wrap input\').each(function () {\r\n                        if ($(this).attr(\'id\').indexOf(\'templateattachment\') == -1 && $(this).attr(\'id\').indexOf(\'inlineattachment\') == -1 && $(this).attr(\'style\') == undefined || $(this).attr(\'style\').indexOf(\'-3000px\') == -1) $(this).trigger(\'click\');\r\n                    });\r\n                });\r\n            } else {\r\n                $(\'#ButtonBrowseOverlap\').remove();\r\n                $(\'#templatefiles\').show();\r\n            }\r\n            \r\n            $(\'#templatefiles\').MultiFile();\r\n            $(\'#currentfiles li\').each(function () {\r\n                $(\'#templatefiles_list\').append($(this).find(\'div\'));\r\n            });\r\n\r\n            $(document).on(\'click\', \'.ExistingFile a\', function (e) {\r\n                e.preventDefault();\r\n                $(\'#filestodelete\').val($(\'#filestodelete\').val() + \'|||\' + $(this).parent().attr(\'data-name\'));\r\n                $(this).parent().remove();\r\n            });\r\n\r\n            if (!($.browser.msie && $.browser.version <= 11)) $(\".infoIcon\").tooltip();\r\n\r\n            $(\'#dropzonetemplatetext\').css(\'z-index\', \'1\');\r\n        });\r\n\r\n        \r\n    </script>\r\n    ");
                // Controls[6] must contain the templatetext editor field, #templatefiles,
                // #currentfiles and #filestodelete that the ready handler uses.
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // "addtemplate" branch. It uses the same editor and attachment setup as
            // "changetemplatetext", with no existing files to load, and a height of window height
            // minus 280 capped at 450. For example, a 700 px window gives 420.
            if (((this.Request["action"] == "addtemplate") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n    <style type=\"text/css\">\r\n        .cleditorPopup \r\n        {\r\n            z-index: 101;   \r\n        }\r\n        .MultiFile-title \r\n        {\r\n            float: left; \r\n        }\r\n        #addtemplatefrm .MultiFile-remove \r\n        {\r\n            color: #0084B4;\r\n        }\r\n        #addtemplatefrm .MultiFile-remove:hover\r\n        {\r\n            color: #FF6600;\r\n        }\r\n        .MultiFile-label {\r\n            float: left;\r\n            margin-top: 5px;\r\n        }\r\n        .MultiFile-label a\r\n        {\r\n            margin-top: 4px;\r\n        }\r\n        #DialogLoader \r\n        {\r\n            overflow-y: auto;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            window.inlineattachmentteller = 0;\r\n            var editorHeight = parseInt($(window).height()) - 280;\r\n            if (editorHeight > 450) editorHeight = 450;\r\n            createCLeditor(\'templatetext\', \'templatefiles_wrap_list\', \'inlineattachments\', 890, editorHeight);\r\n            window.inlineattachmentteller = 0;\r\n            \r\n            if (!($.browser.msie && $.browser.version <= 11)) {\r\n                $(document).off(\'click\', \'#ButtonBrowseOverlap\');\r\n                $(document).on(\'click\', \'#ButtonBrowseOverlap\', function (e) {\r\n                    e.preventDefault();\r\n                    $(this).parent().find(\'.MultiFile-wrap input\').each(function () {\r\n                        if ($(this).attr(\'id\').indexOf(\'templateattachment\') == -1 && $(this).attr(\'id\').indexOf(\'inlineattachment\') == -1 && $(this).attr(\'style\') == undefined || $(this).attr(\'style\').indexOf(\'-3000px\') == -1) $(this).trigger(\'click\');\r\n                    });\r\n                });\r\n            } else {\r\n                $(\'#ButtonBrowseOverlap\').remove();\r\n                $(\'#templatefiles\').show();\r\n            }\r\n            \r\n            $(\'#templatefiles\').MultiFile();\r\n\r\n            if (!($.browser.msie && $.browser.version <= 11)) $(\".infoIcon\").tooltip();\r\n\r\n            $(\'#dropzonetemplatetext\').css(\'z-index\', \'1\');\r\n        });\r\n\r\n        \r\n    </script>\r\n    ");
                // Controls[7] is the new-template form. The category arrives as the cid value in
                // the link written by the "getcategory" branch.
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // "addvalues" branch. It appends numbered value rows like "addcustomfield", but rows
            // are created with the colour select hidden and are shown again only when #type is
            // "10". After each append it triggers change on #fieldType. Ticking #commadelimited
            // swaps #manualfieldinput for #delimitedfieldinput, and unticking swaps them back.
            if (((this.Request["action"] == "addvalues") 
                        && (this.IsPostBack != true))) {
                // The ready handler reveals every colour select at once when the field being
                // edited has type "10", covering the rows that Controls[8] renders.
                __w.Write("\r\n    <style type=\"text/css\">\r\n        #fieldType option {\r\n            padding-left: 4px;\r\n        }\r\n        .customfieldcolorselects\r\n        {\r\n            float: left;\r\n            width: 17px;\r\n            height: 17px;\r\n            box-shadow: 2px 2px 5px #AAAAAA;\r\n            cursor: pointer;\r\n            border: solid 1px #ffffff;\r\n            border: solid 1px #aaaaaa \\9;\r\n            border-radius: 5px;\r\n        }\r\n        .customfieldcolorselects:hover\r\n        {\r\n            border: solid 1px highlight;\r\n        }\r\n        .customfieldcolorselects div\r\n        {\r\n            float: left;\r\n            width: 14px;\r\n            height: 14px;\r\n            cursor: pointer;\r\n            margin-left: 1px;\r\n            margin-top: 1px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            if ($(\'#type\').val() == \'10\') $(\'.customfieldcolorselects\').show();\r\n            window.dialogOpen = true;\r\n        });\r\n        $(document).off(\'click\', \'#addvaluefield\');\r\n        $(document).on(\'click\', \'#addvaluefield\', function (e) {\r\n            e.preventDefault();\r\n            var value = \'<tr class=\"addcustomvalues\"><td><div class=\"customfieldcolorselects\" style=\"margin-top: -6px; display:none;float:right;\">\';\r\n            value += \'<input type=\"hidden\" class=\"colors\" id=\"color\' + ($(\'#valuestable tr\').length + 1) + \'\" name=\"color\' + ($(\'#valuestable tr\').length + 1) + \'\"/><input type=\"hidden\" class=\"colors2\" id=\"color2\' + ($(\'#valuestable tr\').length + 1) + \'\" name=\"color2\' + ($(\'#valuestable tr\').length + 1) + \'\"/>\';\r\n            value += \'<img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/dynamic/FFFFFF.png\" width=\"16\" height=\"16\"/></div></td><td><input style=\"width: 160px;\" type=\"text\" id=\"Text1\" class=\"nospecialsigns\" name=\"val\' + ($(\'#valuestable tr\').length + 1) + \'\"/></td></tr>\';\r\n            $(\'#valuestable\').append(value);\r\n            $(\'#nroffields\').val($(\'#valuestable tr\').length);\r\n            $(\'#fieldType\').trigger(\'change\');\r\n            if ($(\'#type\').val() == \'10\') $(\'.customfieldcolorselects\').show();\r\n        });\r\n        $(document).on(\'change\', \'#commadelimited\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(\'#delimitedfieldinput\').show();\r\n                $(\'#manualfieldinput\').hide();\r\n            }\r\n            else {\r\n                $(\'#delimitedfieldinput\').hide();\r\n                $(\'#manualfieldinput\').show();\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'.customfieldcolorselects\', function (e) {\r\n            e.preventDefault();\r\n            e.stopPropagation();\r\n\r\n            color2 = \'#FFFFFF\';\r\n            customcol = $(this);\r\n            var top = $(this).offset().top - $(document).scrollTop() + 8;\r\n            var left = $(this).offset().left - $(document).scrollLeft() + 20;\r\n\r\n            $(\'#metrocolorselect\').css({ \'top\': top + \'px\', \'left\': left + \'px\' });\r\n            $(\'#metrocolorselect\').css({ \'z-index\': \'9999\' });\r\n            $(\'#metrocolorselect\').attr(\'rel\', $(this).parent().parent().attr(\'data-fvid\'));\r\n            $(\'#metrocolorselect\').show();\r\n        });\r\n\r\n        $(window).scroll(function () {\r\n            $(\'#metrocolorselect\').hide();\r\n        });\r\n\r\n        $(document).on(\'click\', \'#metrocolorselect ul li\', function (e) {\r\n            e.stopPropagation();\r\n            color = $(this).attr(\'data-color\');\r\n            color2 = $(this).attr(\'data-color2\');\r\n            $(customcol).parent().parent().find(\'.colors2\').val(color2);\r\n            $(customcol).parent().parent().find(\'.colors\').val(color);\r\n            //$.post(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=setcustomfieldcolor\', { id: $(\'#metrocolorselect\').attr(\'rel\'), color: $(this).attr(\'data-color\'), color2: $(this).attr(\'data-color2\') });\r\n            customcol.find(\'img\').attr(\'src\', \'");
                __w.Write(LS.General.PathPrefix());
                // Picking a colour stores the two data attributes in the row's hidden .colors and
                // .colors2 inputs and swaps the swatch image to the data-color2 file name without
                // "#". The chosen values are only sent when the form is posted.
                __w.Write("images/dynamic/\' + $(this).attr(\'data-color2\').replace(\'#\', \'\') + \'.png\');\r\n            /*customcol.css({ \'background-color\': $(this).attr(\'data-color\') });\r\n            customcol.find(\'div\').css({ \'background-color\': $(this).attr(\'data-color2\') });*/\r\n            $(\'#metrocolorselect\').hide();\r\n        });\r\n\r\n        $(document).on(\'click\', function (e) {\r\n            if (!$(this).hasClass(\'customfieldcolorselects\') && $(this).parent().parent().attr(\'id\') != \'metrocolorselect\') $(\'#metrocolorselect\').hide();\r\n        });\r\n    </script>\r\n    ");
                // Controls[8] is rendered after the script. Its #type field decides whether colour
                // selects are shown.
                parameterContainer.Controls[8].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            // "deltickettype" branch. The first dialog button starts disabled, and clicking a row
            // in #replacementTypesTbl writes that row's data-id to #newid, marks the row and
            // enables the button. This means the delete cannot be confirmed until a replacement
            // type has been chosen.
            if (((this.Request["action"] == "deltickettype") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n<style type=\"text/css\">\r\n     #replacementTypesTbl {\r\n         border-collapse: collapse;\r\n     }\r\n     #replacementTypesTbl tr \r\n     {\r\n         cursor: pointer;\r\n         border-radius: 3px;\r\n     }\r\n     #deltickettypefrm ul ul label {\r\n        border: solid 1px transparent;\r\n        float: none;\r\n        padding: 3px;\r\n     }\r\n     #deltickettypefrm ul ul label.verror {\r\n         border: dotted 1px #ff0000;\r\n     }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).off(\'click\', \'#replacementTypesTbl tr\');\r\n    $(document).on(\'click\', \'#replacementTypesTbl tr\', function (e) {\r\n        $(\'#replacementTypesTbl tr\').removeClass(\'selectedrow\');\r\n        $(\'#newid\').val($(this).attr(\'data-id\'));\r\n        $(this).addClass(\'selectedrow\');\r\n        $(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n    });\r\n</script>\r\n    ");
                // Controls[9] must contain #replacementTypesTbl and #newid for the selection
                // script to take effect.
                parameterContainer.Controls[9].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            // "addtemplatecategory" branch. It writes no script or style and only renders
            // Controls[10].
            if (((this.Request["action"] == "addtemplatecategory") 
                        && (this.IsPostBack != true))) {
                parameterContainer.Controls[10].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            // "getcategory" branch. It also requires the id value to differ from an empty string.
            // It registers the #tbltemplates table through MakeConfigtablesArray with renderers
            // for columns 3, 4 and 5. Column 3 shows a paperclip only when its cell holds '1',
            // column 4 shows the edit link, and column 5 shows a language link carrying the id
            // from column 1.
            if (((this.Request["action"] == "getcategory") 
                        && ((this.Request["id"] != "") 
                        && (this.IsPostBack != true)))) {
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        window.tables[\"tbltemplates\"] = MakeConfigtablesArray(\"#tbltemplates\", \"TicketContentActions.aspx\", {\r\n            \"aoColumnDefs\": [\r\n                        {\r\n                            \"fnRender\": function (data) {\r\n                                return data.aData[3] == \'1\' ? \'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/icon-paperclip.png\"/>\' : \'\';\r\n                            }, \"aTargets\": [3]\r\n                        },\r\n                        {\r\n                            \"fnRender\": function (data) {\r\n                                return \'<a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext\" class=\"changetemplate\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/edit.png\" /></a>\';\r\n                            }, \"aTargets\": [4]\r\n                        },\r\n                        {\r\n                            \"fnRender\": function (data) {\r\n                                return \'<a href=\"#\" class=\"altertextlanguages\" data-type=\"template\" data-id=\"\' + data.aData[1] + \'\"><img alt=\"lang\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/translate.png\" /></a>\';\r\n                            }, \"aTargets\": [5]\r\n                        }\r\n                    ]\r\n        })[\"tbltemplates\"];\r\n    </script>\r\n    <style type=\"text/css\">\r\n        .ui-dialog .ui-dialog-content {\r\n            overflow: hidden;\r\n        }\r\n      \r\n    </style>\r\n    ");
                // Reads this category's templates ordered by name, with the category id taken from
                // the request and passed as @p1.
                System.Data.DataTable dtTemplates = LS.DB.ExecuteDataset("SELECT * FROM htbltemplates WHERE categoryid=@p1 ORDER BY name ASC", new System.Data.IDbDataParameter[] {
                            LS.DB.NewDBParameter("@p1", this.Request["id"])});
                __w.Write("     \r\n    <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addtemplate&cid=");
                // The category id is HTML-encoded because it is copied from the request into the
                // href attribute of the Add Template link.
                __w.Write(HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\" rel=\"tbltemplates\" class=\"btn AddForm\" title=\"Add Template\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Template</a>\r\n    <br /><br/>\r\n    <table id=\"tbltemplates\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th class=\"lock\">&nbsp;</th>\r\n                <th class=\"dummy\">&nbsp;</th>\r\n                <th>Name</th>\r\n                <th width=\"16\"></th>\r\n                <th width=\"16\"></th>\r\n                <th width=\"16\"></th>\r\n                <th width=\"16\"></th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");
                // One table row per template. The cell order (icon, templateid, name, attachments,
                // edit, language, delete) must match the column indexes the renderers above
                // expect.
                foreach (System.Data.DataRow dr in dtTemplates.Rows) {
                    // Attachments are the files in the template-attachments folder whose names
                    // start with the template id and an underscore. For example, template 42
                    // matches "42_logo.png" but not "420_a.png". If the folder does not exist, the
                    // array stays empty and the row shows no paperclip.
                    FileInfo[] attachments = new FileInfo[0];
                    if (Directory.Exists(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.TemplateAttachments))) {
                        DirectoryInfo di = new DirectoryInfo(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.TemplateAttachments));
                        attachments = di.GetFiles((dr["templateid"] + "_*"));
                    }
                    __w.Write("\r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/card-export.png\" width=\"16\" height=\"16\" /></td>\r\n                    <td axis=\"templateid\" class=\"dummy lock\">");
                    __w.Write(HttpUtility.HtmlEncode(dr["templateid"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"name\" style=\"border-right: none;\">");
                    __w.Write(HttpUtility.HtmlEncode(dr["name"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"attachments\" class=\"lock\">");
                    // Writes "1" only when at least one file matched, which is the value the
                    // column 3 renderer turns into the paperclip icon. With no match the cell
                    // stays empty.
                    if (attachments.Any()) {
                        __w.Write("1");
                    }
                    __w.Write("</td>\r\n                    <td><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext\" class=\"changetemplate\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                    <td class=\"lock\"><a href=\"#\" class=\"altertextlanguages\" data-type=\"template\" data-id=\"");
                    // The template id in data-id is what the altertextlanguages link passes on,
                    // and it is the same value the column 5 renderer reads from aData[1].
                    __w.Write(HttpUtility.HtmlEncode(dr["templateid"]));
                    __w.Write("\"><img alt=\"lang\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                    <td><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("configuration/TicketContent/TicketContentActions.aspx\" rel=\"deltemplate\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>\r\n            ");
                }
                // After the data rows, a row with class "dummy" is written with empty cells. It
                // carries the same links as a data row, the attachments and name cells are blank,
                // and it has no language link.
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/card-export.png\" width=\"16\" height=\"16\" /></td>\r\n                    <td axis=\"templateid\" class=\"dummy lock\"></td>\r\n                    <td axis=\"name\" style=\"border-right: none;\"></td>\r\n                    <td axis=\"attachments\" class=\"lock\"></td>\r\n                    <td><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext\" class=\"changetemplate\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                    <td class=\"lock\">\r\n                    <td><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx\" rel=\"deltemplate\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>\r\n        </tbody>\r\n    </table>\r\n  ");
                return;
            }
            // "getCustomFields" branch. It is the only branch with no postback check, so it
            // renders on postbacks as well. The table's data-ctsecret attribute holds the current
            // user's ConfigTableSecret, HTML-encoded.
            if ((this.Request["action"] == "getCustomFields")) {
                __w.Write("\r\n    <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addcustomfield\" rel=\"tblcustomfields\" class=\"btn AddForm addcustomfield\" title=\"Add Custom Field\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Custom Field</a>\r\n                &nbsp;<a href=\"#\" data-expanded=\"0\" id=\"expandcustomvalues\" class=\"btn\"><img width=\"9\" height=\"9\" style=\"padding-top:1px;\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/expand.gif\">&nbsp;Expand all values</a>\r\n                <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Custom fields are used to add more information depending on the ticket type. When using a combobox or radio buttons it is even possible to display even more custom fields, depending on the selected value. <br/><br/>A color combobox will do the same as a regular combobox but will also make it possible to give a color to all or specific values, making it easier to distinguish between similar issues. \"/>\r\n                <br/>\r\n                <br/>\r\n                <table id=\"tblcustomfields\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\" data-ctsecret=\"");
                __w.Write(HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
                __w.Write("\">\r\n                    <thead>\r\n                        <tr>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                            <th class=\"dummy\">&nbsp;</th>\r\n                            <th>Name (label)</th>\r\n                            <th width=\"115\">Info (what is this?)</th>\r\n                            <th width=\"105\">Type</th>\r\n                            <th width=\"35\">Used</th>\r\n                            <th width=\"455\">Values</th>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                            <th width=\"16\"></th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n                     ");
                // One row per row of DsCustomFields, using the columns name, fieldid, labeltext,
                // type and linkcount. The field named OLD_TICKET_ID is handled differently
                // throughout: it gets the customfields2 icon, locked cells, a fixed "Numeric"
                // label instead of a type select, and no language or delete link.
                foreach (DataRow drField in DsCustomFields.Rows) {
                    __w.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/customfields");
                    __w.Write(drField["name"].ToString() == "OLD_TICKET_ID" ? "2" : "");
                    __w.Write(".png\" width=\"16\" height=\"16\" /></td>\r\n                                <td axis=\"fieldid\" class=\"dummy lock\">");
                    __w.Write(HttpUtility.HtmlEncode(drField["fieldid"].ToString()));
                    __w.Write("</td>\r\n                                <td axis=\"name\" ");
                    if (drField["name"].ToString() == "OLD_TICKET_ID") {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(drField["name"].ToString()));
                    __w.Write("</td>\r\n                                <td axis=\"labeltext\" ");
                    if (drField["name"].ToString() == "OLD_TICKET_ID") {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(drField["labeltext"].ToString()));
                    __w.Write("</td>\r\n                                <td  ");
                    if (drField["name"].ToString() == "OLD_TICKET_ID") {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">\r\n                                    ");
                    if (drField["name"].ToString() == "OLD_TICKET_ID") {
                        __w.Write("\r\n                                        Numeric\r\n                                    ");
                    }
                    else {
                        __w.Write("\r\n                                        <select class=\"customtypeselect\" title=\"type\" name=\"type\" style=\"font-size:11px;\">\r\n                                            ");
                        // The type select lists every row of CustomFieldTypes and marks as
                        // selected the option whose typeid equals the field's type. Both values
                        // are unboxed as int, so any other stored type throws
                        // InvalidCastException.
                        foreach (DataRow drType in CustomFieldTypes.Rows) {
                            __w.Write("\r\n                                                <option value=\"");
                            __w.Write(HttpUtility.HtmlEncode(drType["typeid"]));
                            __w.Write("\" ");
                            if (((int)(drField["type"])) == ((int)(drType["typeid"]))) {
                                __w.Write(" selected=\'selected\'");
                            }
                            __w.Write(">");
                            __w.Write(HttpUtility.HtmlEncode(drType["typename"]));
                            __w.Write("</option>\r\n                                            ");
                        }
                        __w.Write("\r\n                                        </select>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                                <td class=\"lock\">");
                    // Shows "Yes" when linkcount is above zero. The cast needs linkcount to be a
                    // boxed int.
                    __w.Write(((int)(drField["linkcount"])) > 0 ? "Yes" : "No");
                    __w.Write("</td>\r\n                                <td class=\"lock\"  ");
                    if (drField["name"].ToString() == "OLD_TICKET_ID") {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">\r\n                                    <a href=\"#\" class=\"showdetails\" ");
                    // The Show values link is hidden unless the type is 4, 5, 10 or 12, and the No
                    // values needed text below uses the exact opposite test, so exactly one of the
                    // two is visible. These four types are the same ones the add-field script
                    // treats as having predefined values.
                    if ((((int)(drField["type"])) != 4) 
                                && ((((int)(drField["type"])) != 5) 
                                && ((((int)(drField["type"])) != 10) 
                                && (((int)(drField["type"])) != 12)))) {
                        __w.Write("style=\"display: none;\"");
                    }
                    __w.Write("><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top:1px;\"/>&nbsp;Show values</a>\r\n                                    <span class=\"shownovalues\" style=\"color: lightgrey; ");
                    if ((((int)(drField["type"])) == 4) 
                                || ((((int)(drField["type"])) == 5) 
                                || ((((int)(drField["type"])) == 10) 
                                || (((int)(drField["type"])) == 12)))) {
                        __w.Write("display: none;");
                    }
                    // The value list starts hidden inside this div. Its Values button carries the
                    // field id in data-fid.
                    __w.Write("\">No values needed.</span>\r\n                                    <div style=\"display: none;\">\r\n                                        <a href=\"#\" class=\"btn addvalues\" data-fid=\"");
                    __w.Write(HttpUtility.HtmlEncode(drField["fieldid"].ToString()));
                    __w.Write("\" style=\"margin-left: 5px; margin-top: 10px; margin-bottom: 5px;\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px;\"/>&nbsp;Values</a>\r\n                                        ");
                    // Runs a separate query for every field row, so a table of N fields issues N
                    // value queries. Values whose text matches 'Filled In' are left out. The LIKE
                    // pattern has no wildcards, so only that exact text is excluded, subject to
                    // the database's comparison rules.
                    DataTable dtValues = LS.DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues WHERE fieldid = @p1 AND value NOT LIKE \'Filled In\'", new System.Data.IDbDataParameter[] {
                                    LS.DB.NewDBParameter("@p1", drField["fieldid"])});
                    foreach (DataRow drFieldValues in dtValues.Rows) {
                        __w.Write("\r\n                                            <div style=\"width: 100%; *float: left;\" data-fvid=\"");
                        __w.Write(HttpUtility.HtmlEncode(drFieldValues["fieldvalueid"]));
                        // data-fvid holds the value id. The colour popup script reads it from the
                        // swatch's grandparent, so the nesting of these two divs must stay as it
                        // is.
                        __w.Write("\">\r\n                                                <div class=\"lijntje\" style=\"position: relative;\">\r\n                                                    <a href=\"#\" style=\"float: right; margin-right: 10px;\" class=\"removevalue\"><img src=\"../../images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                                    <div class=\"customfieldcolorselect\" style=\"");
                        // The colour swatch is only visible for type 10, the colour-combobox type.
                        if (((int)(drField["type"])) != 10) {
                            __w.Write("display: none;");
                        }
                        __w.Write("\">\r\n                                                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/dynamic/");
                        // The swatch image is named after color2 with "#" removed, so "#00AAFF"
                        // loads images/dynamic/00AAFF.png. A missing color2 gives the name ".png".
                        __w.Write(HttpUtility.HtmlEncode(drFieldValues["color2"].ToString().Replace("#", "")));
                        __w.Write(".png\"/>\r\n                                                    </div>\r\n                                                    <span class=\"grr editcustomvalue\" title=\"");
                        __w.Write(HttpUtility.HtmlEncode(drFieldValues["value"]));
                        __w.Write("\" >");
                        __w.Write(HttpUtility.HtmlEncode(drFieldValues["value"]));
                        __w.Write("</span>\r\n                                                </div>\r\n                                                \r\n                                            </div>\r\n                                        ");
                    }
                    __w.Write("\r\n                                    </div>\r\n                                </td>\r\n                                <td class=\"lock\" valign=\"top\">\r\n                                     ");
                    // The language link is written for every field except OLD_TICKET_ID.
                    if (drField["name"].ToString() != "OLD_TICKET_ID") {
                        __w.Write("\r\n                                        <a href=\"#\" class=\"alteritemlanguages\" data-type=\"customfield\" data-id=\"");
                        __w.Write(HttpUtility.HtmlEncode(drField["fieldid"]));
                        __w.Write("\"><img alt=\"lang\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                                <td valign=\"top\" class=\"lock\">\r\n                                    ");
                    // The delete link is left out for OLD_TICKET_ID, so that field cannot be
                    // deleted from this table.
                    if (drField["name"].ToString() != "OLD_TICKET_ID") {
                        __w.Write("\r\n                                        <a href=\"#\" class=\"delcustomfield\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                      ");
                }
                // A "dummy" row with empty cells and a delete link closes the table body, after
                // all field rows.
                __w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/customfields.png\" width=\"16\" height=\"16\" width=\"16\" height=\"16\"/></td>\r\n                                <td axis=\"fieldid\" class=\"dummy lock\"></td>\r\n                                <td axis=\"name\"></td>\r\n                                <td axis=\"labeltext\"></td>\r\n                                <td></td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"lock\"  valign=\"top\"></td>\r\n                                <td  valign=\"top\"><a href=\"#\" class=\"delcustomfield\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            </tr>\r\n                    </tbody>\r\n                </table>\r\n");
                return;
            }
            // "addticketsource" branch. It lifts the size limits on #DialogLoader so the dialog
            // can grow with its content, and turns every .selectp element into a selectpicker with
            // icons, the same setup as "addtickettype".
            if (((this.Request["action"] == "addticketsource") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader\r\n    {\r\n        overflow: visible !important;\r\n        height: auto !important;\r\n        max-height: none !important;\r\n        max-width: none !important;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".selectp\").selectpicker(\r\n            {\r\n                showIcon: true\r\n            });\r\n    });\r\n</script>\r\n");
                // Controls[11] is the source form, and its .selectp elements must exist when the
                // ready handler runs.
                parameterContainer.Controls[11].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // "delsource" branch. The first dialog button stays disabled until a row of
            // #replacementSourceTbl is clicked. The click writes that row's data-sid to #repl and
            // highlights the row's second cell through the selected class.
            if (((this.Request["action"] == "delsource") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n<style type=\"text/css\">\r\n    #delsourcefrm #replacementSourceTbl tr \r\n    {\r\n        cursor: pointer;   \r\n    }\r\n    #delsourcefrm #replacementSourceTbl tr.selected td:nth-child(2)\r\n    {\r\n        background-color: highlight;\r\n        color: #ffffff;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).off(\'click\', \'#replacementSourceTbl tr\');\r\n    $(document).on(\'click\', \'#replacementSourceTbl tr\', function (e) {\r\n        $(\'#replacementSourceTbl tr\').removeClass(\'selected\');\r\n        $(\'#repl\').val($(this).attr(\'data-sid\'));\r\n        $(this).addClass(\'selected\');\r\n        $(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n    });\r\n</script>\r\n");
                // Controls[12] must contain #delsourcefrm, #replacementSourceTbl and #repl, which
                // the CSS and script select by id.
                parameterContainer.Controls[12].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // "delticketstate" branch. Before marking the clicked row, every row already selected
            // gets its text colour restored from its own data-color attribute, and the new row's
            // text turns white. The chosen data-id is written to the #newid inside
            // #delticketstatefrm, so a #newid in another form on the page is not affected. The
            // first dialog button is enabled only after this choice.
            if (((this.Request["action"] == "delticketstate") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n<style type=\"text/css\">\r\n     #replacementStatesTbl {\r\n         border-collapse: collapse;\r\n     }\r\n     #replacementStatesTbl tr \r\n     {\r\n         cursor: pointer;\r\n         border-radius: 3px;\r\n     }\r\n     #delticketstatefrm ul ul label {\r\n         border: solid 1px transparent;\r\n         float: none;\r\n         padding: 3px;\r\n     }\r\n     #delticketstatefrm ul ul label.verror {\r\n         border: dotted 1px #ff0000;\r\n     }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).off(\'click\', \'#replacementStatesTbl tr\');\r\n    $(document).on(\'click\', \'#replacementStatesTbl tr\', function (e) {\r\n        $(\'#replacementStatesTbl tr.selectedrow\').each(function () {\r\n            $(this).css(\'color\', $(this).attr(\'data-color\')).removeClass(\'selectedrow\');\r\n        });\r\n        $(\'#delticketstatefrm #newid\').val($(this).attr(\'data-id\'));\r\n        $(this).css(\'color\', \'#ffffff\').addClass(\'selectedrow\');\r\n        $(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n    });\r\n</script>\r\n    ");
                // Controls[13] must contain #delticketstatefrm with its #newid field and the
                // #replacementStatesTbl rows with their data-id and data-color attributes.
                parameterContainer.Controls[13].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            // "delpriority" branch. It follows the same select-and-restore pattern as
            // "delticketstate", scoped to #replacementPrioritiesTbl and the #newid inside
            // #delpriorityfrm.
            if (((this.Request["action"] == "delpriority") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n<style type=\"text/css\">\r\n     #replacementPrioritiesTbl {\r\n         border-collapse: collapse;\r\n     }\r\n     #replacementPrioritiesTbl tr \r\n     {\r\n         cursor: pointer;\r\n         border-radius: 3px;\r\n     }\r\n     #delpriorityfrm ul ul label {\r\n         border: solid 1px transparent;\r\n         float: none;\r\n         padding: 3px;\r\n     }\r\n     #delpriorityfrm ul ul label.verror {\r\n         border: dotted 1px #ff0000;\r\n     }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).off(\'click\', \'#replacementPrioritiesTbl tr\');\r\n    $(document).on(\'click\', \'#replacementPrioritiesTbl tr\', function (e) {\r\n        $(\'#replacementPrioritiesTbl tr.selectedrow\').each(function () {\r\n            $(this).css(\'color\', $(this).attr(\'data-color\')).removeClass(\'selectedrow\');\r\n        });\r\n        $(\'#delpriorityfrm #newid\').val($(this).attr(\'data-id\'));\r\n        $(this).css(\'color\', \'#ffffff\').addClass(\'selectedrow\');\r\n        $(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n    });\r\n</script>\r\n");
                // Controls[14] must contain #delpriorityfrm and its replacement table for the
                // scoped selectors to match.
                parameterContainer.Controls[14].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            // "delteam" branch. It follows the same select-and-restore pattern, scoped to
            // #replacementTeamsTbl and #delteamfrm. Being the last branch, it has no return, since
            // reaching the end of the method has the same effect.
            if (((this.Request["action"] == "delteam") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n<style type=\"text/css\">\r\n     #replacementTeamsTbl {\r\n         border-collapse: collapse;\r\n     }\r\n     #replacementTeamsTbl tr \r\n     {\r\n         cursor: pointer;\r\n         border-radius: 3px;\r\n     }\r\n     #delteamfrm ul ul label {\r\n         border: solid 1px transparent;\r\n         float: none;\r\n         padding: 3px;\r\n     }\r\n     #delteamfrm ul ul label.verror {\r\n         border: dotted 1px #ff0000;\r\n     }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).off(\'click\', \'#replacementTeamsTbl tr\');\r\n    $(document).on(\'click\', \'#replacementTeamsTbl tr\', function (e) {\r\n        $(\'#replacementTeamsTbl tr.selectedrow\').each(function () {\r\n            $(this).css(\'color\', $(this).attr(\'data-color\')).removeClass(\'selectedrow\');\r\n        });\r\n        $(\'#delteamfrm #newid\').val($(this).attr(\'data-id\'));\r\n        $(this).css(\'color\', \'#ffffff\').addClass(\'selectedrow\');\r\n        $(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n    });\r\n</script>\r\n");
                // Controls[15] is the last index in use. A new action added after this branch
                // would need its own return in front of it, or this branch's output would run on
                // into the new one.
                parameterContainer.Controls[15].RenderControl(__w);
                __w.Write(" \r\n");
            }
        }
    }
}
