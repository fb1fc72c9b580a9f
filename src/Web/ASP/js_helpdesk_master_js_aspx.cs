/*
 * Serves a JavaScript file whose text changes with each request: the page writes one long script
 * body and splices into it request values, strings from LS.General.PathPrefix() and LS.Tr.Do, and
 * the Lang, JDateFormat, moment formats and IsAgent() values from LS.User.Current(). Construction
 * fills a static dependency list once; FrameworkInitialize then builds the control tree, attaches
 * that list and turns on request validation before rendering reads any request value. The control
 * tree sets a JavaScript content type and hands all rendering to __Render__control1. The request
 * values aa, customheader and agent pick pixel offsets and decide whether agent-only sections are
 * written at all. In the browser, the script ties tabs, resizing, custom field rows, linked-field
 * chains, validation, hover menus and counters together through shared globals such as
 * alteredCustomfields, closing, tickettype and the menu hover flags.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Caching;
    using System.Xml.Serialization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// A page that also serves as the IHttpHandler for its own request. IReadOnlySessionState gives
    /// the request read-only access to session state, so nothing written during rendering can store
    /// values in the session.
    /// </summary>
    public class js_helpdesk_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true by the first constructor run, so the dependency list is built once per
        /// application domain and shared by every later instance of this page.
        /// </summary>
        private static bool @__initialized;

		/// <summary>
		/// Holds the wrapped dependency list built in the constructor. FrameworkInitialize attaches
		/// it to each instance, and because construction always comes before FrameworkInitialize,
		/// the field is filled by the time it is read.
		/// </summary>
		private static object @__fileDependencies;
        
        /// <summary>
        /// DebuggerNonUserCode lets a debugger with Just My Code turned on step over this
        /// constructor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_helpdesk_master_js_aspx() {
            string[] dependencies;
            // Set on every instance, before the static check, so each page object carries the
            // virtual path of the .aspx file it renders even when the dependency block is skipped.
            this.AppRelativeVirtualPath = "~/js/helpdesk.master.js.aspx";
            // Only the first construction enters this block. The flag is set after the list is
            // stored, so instances that see true find the shared list already in place.
            if ((ASP.js_helpdesk_master_js_aspx.@__initialized == false)) {
                // The page depends on exactly one file, its own .aspx path, so the array has a
                // single slot.
                dependencies = new string[1];
                dependencies[0] = "~/js/helpdesk.master.js.aspx";
                ASP.js_helpdesk_master_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.js_helpdesk_master_js_aspx.@__initialized = true;
            }
        }

		/// <summary>
		/// Casts Context.Profile to DefaultProfile. If the configured profile object is of some
		/// other type, reading this property throws InvalidCastException.
		/// </summary>
		protected global::System.Web.Profile.DefaultProfile Profile {
			get {
				return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}

		/// <summary>
		/// Returning false turns off the automatic wiring of Page_Load-style handlers by method
		/// name. No handler in this class relies on that wiring, since all output comes from the
		/// render delegate.
		/// </summary>
		protected override bool SupportAutoEvents {
			get {
				return false;
			}
		}

		/// <summary>
		/// Casts the running application instance to global_asax; the cast throws if the instance
		/// is of a different type.
		/// </summary>
		protected global::ASP.global_asax ApplicationInstance {
			get {
				return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
			}
		}
        
        /// <summary>
        /// Runs from FrameworkInitialize before any rendering. It sets the response to UTF-8
        /// text/javascript so browsers treat the body as a script. It turns off view state and
        /// event validation, because the output has no form or postback controls. It calls
        /// InitializeCulture before rendering starts. Finally it installs __Render__control1 as the
        /// page's render method, so the response contains only what that method writes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(js_helpdesk_master_js_aspx @__ctrl) {
            this.ContentType = "text/javascript";
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

		/// <summary>
		/// Writes the whole script in one pass. Literal script text alternates with values computed
		/// per request: the LS.General.PathPrefix() string in front of relative URLs, LS.Tr.Do
		/// results inside script string literals, LS.User.Current() values, and three request
		/// flags. C# if blocks on the agent flag decide which script sections are written at all,
		/// so a request with agent set to "1" and one without receive different scripts from the
		/// same page.
		/// </summary>
		private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
			// Local copies let the code below use the short names Request and Response.
			global::System.Web.HttpRequest Request = this.Request;
			
			global::System.Web.HttpResponse Response = this.Response;
			
// Expires is counted in minutes: 10080 minutes is 7 days (60 × 24 × 7). The body holds the
// user's date formats, so the response is marked no-cache and fetched again each time.
Response.Expires = 10080;
Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

			// The browser sets webaccess to true only when the request value aa is exactly "1". An
			// absent aa writes an empty literal, the comparison '' == '1' is false, and webaccess
			// becomes false.
			@__w.Write("\r\n\r\nvar webaccess = \'");
			
			// The request value is HtmlEncoded before it is placed between the single quotes of
			// the script literal.
			@__w.Write(System.Web.HttpUtility.HtmlEncode(Request["aa"]));
			
			// Declares script-wide globals. shuvtabs starts at 0 and is later set to -1, 0 or 1 by
			// the mousemove handler to scroll the tab strip. The ready handler opens the email
			// dialog only when window.askforemail is truthy. The dialog submits to
			// HelpdeskActions.aspx with action submitemail, and the callback that follows receives
			// the server's response text.
			@__w.Write("\' == \'1\' ? true : false;\r\nvar nrjump = \'\';\r\nvar shorcutignore = false;\r\nvar shuvtabs = " +
					"0;\r\n\r\n$(document).ready(function() {\r\n\r\n    if(window.askforemail) \r\n    {\r\n   " +
					"     StandardDialog(\'");
			
			// Relative URLs in the script begin with the string LS.General.PathPrefix() returns at
			// render time, so each post or link target is that prefix followed by a path such as
			// helpdesk/HelpdeskActions.aspx.
			@__w.Write(LS.General.PathPrefix());
			
			@__w.Write("helpdesk/HelpdeskActions.aspx?action=submitemail\',\'");
			
			// LS.Tr.Do results are written directly into script string literals. The second
			// argument picks HTML or TEXT encoding, and it is not the same in every call.
			@__w.Write(LS.Tr.Do("Getting Started", LS.Tr.TranslationEncoding.HTML));
			
			// The callback parses the response as JSON and reads the first cell of the first added
			// row as a status. '-1' asks whether to request assignment of an address already in
			// the database. '-2' reports an address assigned to another user and keeps the page
			// open. Any other value reloads the page. For '-1', the email posted with
			// asksubmitemail is taken from the second cell, AddedRows[0][1].
			@__w.Write("\',function(data){\r\n            data = JSON.parse(data);\r\n            if (data.AddedRo" +
					"ws[0][0] == \'-1\') {\r\n                var test;\r\n                CustomConfirmdia" +
					"log(\'");
			
			@__w.Write(LS.Tr.Do("This email-address is already found in the database", LS.Tr.TranslationEncoding.TEXT));
			
			@__w.Write(". ");
			
			@__w.Write(LS.Tr.Do("Do you want to ask an administrator to assign it to you", LS.Tr.TranslationEncoding.HTML));
			
			// Only a confirmed dialog posts the assignment request. After the server answers, the
			// script shows a notice, destroys #DialogLoader and reloads, so the notice stays
			// visible only until the reload. A declined dialog returns false and nothing is
			// posted.
			@__w.Write("?\', function(conf2) {\r\n                    test = conf2;\r\n                    if (conf2) " +
					"{\r\n                        $.post(\'");
			
			@__w.Write(LS.General.PathPrefix());
			
			@__w.Write("helpdesk/HelpdeskActions2.aspx?action=asksubmitemail\', { email: data.AddedRows[0][1]" +
					" }, function() {\r\n                            CustomAlert(\'");
			
			@__w.Write(LS.Tr.Do("A request has been sent", LS.Tr.TranslationEncoding.HTML));
			
			@__w.Write(".\', \'");
			
			@__w.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.HTML));
			
			@__w.Write("\', \'info\');\r\n                            $( \"#DialogLoader\" ).dialog( \"destroy\" " +
					");\r\n                            window.location.reload();\r\n                     " +
					"   });\r\n                    } else return false;\r\n                });\r\n            " +
					"    return false;\r\n            } else if (data.AddedRows[0][0] == \'-2\') {\r\n             " +
					"   CustomAlert(\'");
			
			@__w.Write(LS.Tr.Do("This email-address is already assigned to another user! Please enter another email" +
						"-address", LS.Tr.TranslationEncoding.TEXT));
			
			@__w.Write("!\', \'");
			
			@__w.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.HTML));
			
			// After the email block, the left menu is sized to the window height minus a header
			// offset that the server chooses.
			@__w.Write("\', \'info\');\r\n                return false;\r\n            }\r\n            else wind" +
					"ow.location.reload();\r\n        });\r\n    }\r\n\r\n    $(\'#hdMenuLeft\').css(\'height\', " +
					"$(window).height() - \'");
			
			// The offset is 104 when aa is "1" or when customheader is anything other than "1",
			// including absent; otherwise it is 136. The browser evaluates height - '104' + 'px'.
			// The minus turns the string into a number, so a 900px window gives 796, and the plus
			// then appends 'px' to give '796px'. With aa absent and customheader "1", the same
			// window gives 764px.
			@__w.Write(((("1" == Request["aa"]) 
						|| ("1" != Request["customheader"])) ? "104" : "136"));
			
			@__w.Write("\' + \'px\');\r\n                \r\n    ");
			
			 // When the agent value is "1", the open-ticket tab's list item, which is the
			 // grandparent of .opentickettab, is moved to just before the last tab. Otherwise it
			 // is moved to just after the last tab.
			 if ("1" == Request["agent"]) { 
			
			@__w.Write("\r\n        $(\'#tickettabs > li:last\').before($(\'.opentickettab\').parent().parent());\r\n  " +
					"  ");
			
			 } else { 
			
			@__w.Write("\r\n        $(\'#tickettabs > li:last\').after($(\'.opentickettab\').parent().parent());\r" +
					"\n    ");
			
			 } 
			
			// After the move, the tab's inner divs are shown and a resize event is triggered, so
			// the resize handler recomputes heights for the new layout. #tickstonewtab is removed
			// when jQuery's $.browser reports Chrome.
			@__w.Write("\r\n    $(\'.opentickettab\').parent().parent().find(\'div\').show();\r\n\r\n                " +
					"\r\n    $(window).trigger(\'resize\');\r\n                \r\n    if($.browser.chrome) $" +
					"(\'#tickstonewtab\').remove();\r\n            \r\n    ");
			
			 // The drag-to-reorder setup for filter tabs is written only for agent requests. Other
			 // requests get a script with no sortable call and no changefiltersorder post.
			 if ("1" == Request["agent"]) { 
			
			// Only li.filtertab items can be dragged, and a drag cannot start on .nodrag elements.
			// window.isActive is false while dragging and set back to true at the end of stop. On
			// stop, the data-fid values of the tabs are joined with commas in their new order and
			// posted. Three tabs dragged into the order 2, 0, 1 post the string '2,0,1'.
			@__w.Write("\r\n        $(\"#tickettabs\").sortable({\r\n\r\n            placeholder: \'ui-state-highlig" +
					"ht\', \r\n    \t    tolerance: \'pointer\',\r\n            items: \"li.filtertab\",\r\n      " +
					"      cancel: \".nodrag\",\r\n            forcePlaceholderSize:true,\r\n            start:" +
					" function(e, ui){\r\n                ui.helper.height(\'15\');\r\n                ui.he" +
					"lper.width(parseInt($(ui.item).width()) + 10);\r\n                ui.placeholder.hei" +
					"ght(\'15\');\r\n                window.isActive = false;\r\n            },\r\n            c" +
					"hange: function(event, ui){\r\n                if(ui.placeholder.index() == 0){\r\n " +
					"                       $(ui.placeholder).hide();\r\n                }\r\n            }" +
					",\r\n    \t    stop: function(event, ui) {\r\n                if($(ui.item).prev().attr(\'i" +
					"d\') != undefined) {\r\n                    $(ui.item).prev().attr(\'id\').replace(\'tabi" +
					"d\', \'\');\r\n                }\r\n\t            var order = \'\';\r\n\t            $(\'#tickett" +
					"abs li.filtertab\').each(function() {\r\n\t                if (order != \'\') order += " +
					"\',\';\r\n\t                order += $(this).attr(\'data-fid\');\r\n\t            });\r\n\t            " +
					"$.post(\'");
			
			@__w.Write(LS.General.PathPrefix());
			
			// If the response has Error set, data.Emsg is shown and the tabs keep their old
			// numbers. On success, every filter tab is renumbered by position from 0. Its
			// .selecttab id becomes filtertab0, filtertab1 and so on, data-fid takes the same
			// index, and its first link points at Tickets.aspx?fid= with that index. The tabs
			// posted as 2,0,1 therefore end up as 0,1,2.
			@__w.Write("helpdesk/HelpdeskActions2.aspx?action=changefiltersorder\', { order: order }, function" +
					"(data) {\r\n\t                data = JSON.parse(data);\r\n\t                if (data.Erro" +
					"r) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n\t                else {\r\n\t             " +
					"       var teller = 0;\r\n\t                    $(\'#tickettabs li.filtertab\').each(fun" +
					"ction() {\r\n\t                        $(this).find(\'.selecttab\').attr(\'id\', \'filtertab\' + " +
					"teller);\r\n\t                        $(this).attr(\'data-fid\', teller);\r\n\t              " +
					"          $(this).find(\'div a:first-child\').attr(\'href\', \'");
			
			@__w.Write(LS.General.PathPrefix());
			
			@__w.Write("helpdesk/Tickets.aspx?fid=\' + (teller++));\r\n\t                    });\r\n\t                }\r" +
					"\n\t            });\r\n                window.isActive = true;\r\n\t        }\r\n        });\r" +
					"\n    ");
			
			 } 
			
			// Copies the span text of each action item and option item into its title for hover
			// tooltips. When window.filtercount parses to more than 29, the links in the
			// custom-filter menu are removed. The #newtickettabclose handler asks for
			// confirmation. An href of '#' posts closetab with id 0 and then removes the tab item
			// and its two neighbours; any other href navigates to that link.
			@__w.Write("\r\n\r\n    $(\'#ticketactionslist li\').each(function() {\r\n        $(this).attr(\'title\', $(t" +
					"his).find(\'> span\').text());\r\n    });\r\n    $(\'#ticketoptions ul li\').each(functi" +
					"on() {\r\n        $(this).attr(\'title\', $(this).find(\'> span\').text());\r\n    });\r\n    \r\n " +
					"   if(parseInt(window.filtercount) > 29) $(\'#selectcustomfilter ul a\').remove();\r\n});" +
					"\r\n            \r\n$(document).on(\'click\', \'#newtickettabclose\', function (e) {\r\n    e.p" +
					"reventDefault();\r\n    var link = $(this).attr(\'href\');\r\n    var element = $(this);" +
					"\r\n    CustomConfirmdialog(\'Are you sure you want to close this tab without saving?" +
					"\', function (data) {\r\n        if (data) {\r\n            if (link == \'#\') {\r\n       " +
					"         $.post(\'");
			
			@__w.Write(LS.General.PathPrefix());
			
			// For .closetab and .closefiltertab, the tab item's neighbouring siblings are removed
			// only when webaccess is true or customheader is not '1'. The filter menu entry with
			// the same data-id and the tab item itself are removed in every case. The post sends
			// type '1' for .closetab and '2' otherwise, and the numeric response is stored in
			// window.tabscount.
			@__w.Write("helpdesk/HelpdeskActions2.aspx?action=closetab\', { \"id\": \'0\' }, function (dat) {\r\n  " +
					"                  element.parent().next().remove();\r\n                    element" +
					".parent().prev().remove();\r\n                    element.parent().remove();\r\n      " +
					"          });\r\n            }\r\n            else window.location = link;\r\n        }" +
					"\r\n        else return false;\r\n    });\r\n});\r\n\r\n$(document).on(\'click\', \'.closetab" +
					", .closefiltertab\', function (e) {\r\n    e.preventDefault();\r\n    var element = $(" +
					"this);\r\n    if(webaccess || \'");
			
			// customheader is written with JavaScriptStringEncode because it sits inside a
			// single-quoted script string. When it is absent nothing is written, so the test '' !=
			// '1' holds.
			@__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["customheader"]));
			
			@__w.Write("\' != \'1\')\r\n    {\r\n        element.parent().next().remove();\r\n        element.pare" +
					"nt().prev().remove();     \r\n    }\r\n    $(\'.hdfiltermenuitem[data-id=\"\' + element.dat" +
					"a(\'id\') + \'\"]\').remove();\r\n    element.parent().remove();\r\n    $(window).trigger(\'re" +
					"size\');\r\n    $.post(\'");
			
			@__w.Write(LS.General.PathPrefix());
			
			// The resize handler repeats the #hdMenuLeft height rule from the ready handler, so
			// the two stay in step whenever the window size changes.
			@__w.Write("helpdesk/HelpdeskActions2.aspx?action=closetab&type=\' + (element.hasClass(\'closetab\'" +
					") ? \'1\' : \'2\'), { \"id\": $(this).data(\'id\') }, function (dat) {\r\n        window.tab" +
					"scount = parseInt(dat);\r\n    });\r\n});\r\n            \r\n$(window).resize(function() {\r\n    " +
					"$(\'#hdMenuLeft\').css(\'height\', $(window).height() - \'");
			
			@__w.Write(((("1" == Request["aa"]) 
						|| ("1" != Request["customheader"])) ? "104" : "136"));
			
			@__w.Write("\' + \'px\');\r\n    $(\'#filtersdiv\').css(\'height\', $(window).height() - \'");
			
			// #filtersdiv uses 102 or 135 under the same condition as the 104/136 choice, and it
			// also subtracts the height of #configtable. A 900px window with a 40px config table
			// and the 102 offset gives 900 - 102 - 40 = 758px.
			@__w.Write(((("1" == Request["aa"]) 
						|| ("1" != Request["customheader"])) ? "102" : "135"));
			
			// #hdcontent gets the window height minus 101 only when a #newticketfrm exists and is
			// shorter than the window height minus 115; otherwise its height is set back to auto.
			// #ticketcont gets the window height minus 140 under the same 115 test, and otherwise
			// its inline height is cleared. makeCustomField starts here. The 'req' and
			// 'requiredOnClosing' classes it adds are the ones checkRequiredFields and
			// checkRequiredOnClosingFields later select.
			@__w.Write("\' - parseInt($(\'#configtable\').height()) + \'px\');\r\n                \r\n    if($(\'#n" +
					"ewticketfrm\').length != 0 && $(\'#newticketfrm\').height() < ($(window).height() - 115" +
					")) $(\'#hdcontent\').css(\'height\', $(window).height() - 101 + \'px\');\r\n    else $(\'#hdco" +
					"ntent\').css(\'height\', \'auto\');\r\n                \r\n    if($(\'#ticketcont\').height() " +
					"< ($(window).height() - 115)) $(\'#ticketcont\').css(\'height\', $(window).height() - 1" +
					"40 + \'px\');\r\n    else $(\'#ticketcont\').css(\'height\', \'\');\r\n});\r\n       \r\nfunctio" +
					"n makeCustomField(field, editaction) {\r\n    var required = field.Required ? \'req\' :" +
					" \'\';\r\n    var requiredOnClosing = field.RequiredOnClosing ? \'requiredOnClosing\' : " +
					"\'\';\r\n    var fieldName;\r\n\r\n    if (field.NameTranslations[\"");
			
			// The Lang value of LS.User.Current() is written four times, HtmlEncoded, as a
			// double-quoted object key. NameTranslations and LabelTextTranslations are looked up
			// with it, and the code falls back to field.Name and field.LabelText when that entry
			// is missing or empty.
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
			
			@__w.Write("\"]) {\r\n        fieldName = field.NameTranslations[\"");
			
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
			
			@__w.Write("\"];\r\n    } else {\r\n        fieldName = field.Name;\r\n    }\r\n\r\n    var labelText;" +
					"\r\n\r\n    if (field.LabelTextTranslations[\"");
			
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
			
			@__w.Write("\"]) {\r\n        labelText = field.LabelTextTranslations[\"");
			
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
			
			// Each control's id uses TypeCustomFieldID and its name uses HDCustomFieldID, both
			// with the c_ prefix. editAction later splits the name on '_' and keeps the second
			// part, so 'c_12' gives field id '12'. A checkbox gets a visible input named cc_ and a
			// hidden c_ input holding 1 or 0, and the label's for attribute gets an extra 'c' to
			// match the cc_ id. filledInLinked holds the id of the value named 'filled in' in any
			// letter case. editAction uses it whenever the field holds a value.
			@__w.Write("\"];\r\n    } else {\r\n        labelText = field.LabelText;\r\n    }\r\n\r\n    var row = \'<" +
					"tr data-fid=\"\' + field.TypeCustomFieldID + \'\" data-cfid=\"\'+field.HDCustomFieldID+\'\"" +
					"><td valign=\"top\"><label for=\"\' + (field.Type == customFieldTypes.Checkbox ? \'c\' :" +
					" \'\')  + \'c_\' + field.TypeCustomFieldID + \'\" \' + (field.Type == customFieldTypes.Che" +
					"ckbox ? \" class=\'checkboxLbl\' \" : \"\")+\' style=\"white-space:nowrap; float: none;displa" +
					"y:inline-block\"> \' + fieldName + \' : <\\/label><\\/td><td style=\"  white-space: nowrap;" +
					"\">\';\t\r\n    row += \'<div class=\"displayspan\" style=\"display: none;\"><\\/div>\';" +
					"\r\n                \r\n    var filledInLinked;\r\n    $.each(field.Values, function () {" +
					"\r\n        if(this.Name.toLowerCase() == \"filled in\") filledInLinked = this.CustomF" +
					"ieldValueID;\r\n    });\r\n                \r\n    switch (field.Type)\r\n    {\r\n        ca" +
					"se customFieldTypes.Textbox:\r\n        case customFieldTypes.Hyperlink:\r\n           " +
					" row += \'<input class=\"editfield stylish \' + required + \' \' + requiredOnClosing + " +
					"\'\" data-type=\"\' + field.Type + \'\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_" +
					"\' + field.HDCustomFieldID + \'\" value=\"\' + field.Data + \'\" filledInLinked=\"\'+filledIn" +
					"Linked+\'\"\';\r\n            row += \'style=\"width: 252px;\" type=\"text\" \\/>\';\r\n        " +
					"    break;\r\n        case customFieldTypes.Textarea:\r\n            row += \'<textarea" +
					" class=\"editfield stylish \' + required + \' \' + requiredOnClosing + \'\" data-type=\"1\" id" +
					"=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID + \'\" filledIn" +
					"Linked=\"\'+filledInLinked+\'\" \';\r\n            row += \'style=\"width: 230px; height:100" +
					"px;\" >\' + field.Data + \'<\\/textarea>\';\r\n            break;\r\n        case customFie" +
					"ldTypes.Date:   \r\n            row += \'<input data-type=\"2\" class=\"datepicker2 editfiel" +
					"d stylish \' + required + \' \' + requiredOnClosing + \'\" type=\"text\"  id=\"c_\' + field.Type" +
					"CustomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID + \'\" value=\"\' + field.Data + \'\" f" +
					"illedInLinked=\"\'+filledInLinked+\'\"\';\r\n            row += \'style=\"width: 80px;\" \\/>\';" +
					" \r\n            break;\r\n        case customFieldTypes.Checkbox:\r\n            var on" +
					"Linked = \"\";\r\n            var offLinked = \"\";\r\n            $.each(field.Values, " +
					"function () {\r\n                if(this.Name == \"1\") onLinked = this.CustomFieldValue" +
					"ID;\r\n                if(this.Name == \"0\") offLinked = this.CustomFieldValueID;\r\n    " +
					"        });\r\n            row += \'<input class=\"editfield \' + required + \' \' + requi" +
					"redOnClosing + \'\" data-type=\"3\" type=\"checkbox\" name=\"cc_\' + field.HDCustomFieldID + " +
					"\'\" filledInLinked=\"\'+filledInLinked+\'\" onLinked=\"\'+onLinked+\'\" offLinked=\"\'+offLinked" +
					"+\'\" id=\"cc_\' + field.TypeCustomFieldID + \'\" \' + (field.Data== \'1\' ? \'checked=\"checke" +
					"d\" \' : \' \');\r\n            row += \' \\/><input type=\"hidden\" name=\"c_\' + field.HDCustom" +
					"FieldID + \'\" id=\"c_\' + field.TypeCustomFieldID + \'\" value=\"\' + field.Data + \'\"\\/>\';" +
					"\r\n            break;\r\n        case customFieldTypes.Combobox:\r\n            row += " +
					"\'<select class=\"editfield selectp \' + required + \' \' + requiredOnClosing + \'\" data-typ" +
					"e=\"4\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID + \'\" f" +
					"illedInLinked=\"\'+filledInLinked+\'\">\';\r\n            row += \'<option value=\"\">\' + htm" +
					"lEncode(\'");
			
			@__w.Write(LS.Tr.Do("None selected", LS.Tr.TranslationEncoding.HTML));
			
			// Combobox options are copied from field.Values into an array, which is sorted with
			// SortValueByName when it has two or more entries. The 'filled in' value is skipped.
			// The option whose name matches field.Data, ignoring case, is marked selected. Every
			// option carries data-fvid, the value id that editAction reads to find the fields
			// linked to that choice.
			@__w.Write("\') + \'...<\\/option>\';\r\n                        \r\n            var values = new Array" +
					"(); \r\n            $.each(field.Values, function () {          //omzetten naar arr" +
					"ay om sortorder om te sorteren\r\n                values.push(this);\r\n            });" +
					"\r\n            if(values.length > 1) values.sort(SortValueByName);\r\n                " +
					"        \r\n            $.each(values,function () {\r\n                if(this.Name.to" +
					"LowerCase() != \'filled in\'){\r\n                    row += \'<option data-color=\"\' + this" +
					".Color1 + \'\" data-color2=\"\' + this.Color2 + \'\" data-fid=\"\' + field.HDCustomFieldID + \'" +
					"\" value=\"\' + this.Name + \'\" data-fvid=\"\' + this.CustomFieldValueID + \'\" \' + (this.Name" +
					".toLowerCase() == field.Data.toLowerCase() ? \'selected=\"selected\"\' : \'\') + \'>\' + this" +
					".Name + \'<\\/option>\';\r\n                }\r\n            }); \r\n            row += \'<\\/s" +
					"elect>\';\r\n            break;\r\n        case customFieldTypes.ColorCombobox:\r\n      " +
					"      row += \'<select class=\"editfield selectp \' + required + \' \' + requiredOnClosin" +
					"g + \'\" data-type=\"10\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCus" +
					"tomFieldID + \'\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n            row += \'>\';\r\n   " +
					"         row += \'<option value=\"\">\' + htmlEncode(\'");
			
			@__w.Write(LS.Tr.Do("None selected", LS.Tr.TranslationEncoding.HTML));
			
			// ColorCombobox builds the same sorted option list with the same skip and selection
			// rules, and adds colour data for the picker widget to show.
			@__w.Write("\') + \'...<\\/option>\';\r\n                        \r\n            var values = new Array" +
					"(); \r\n            $.each(field.Values, function () {          //omzetten naar arr" +
					"ay om sortorder om te sorteren\r\n                values.push(this);\r\n            });" +
					"\r\n            if(values.length > 1) values.sort(SortValueByName);\r\n\r\n            $" +
					".each(values,function () {\r\n                if(this.Name.toLowerCase() != \'filled in\')" +
					"{\r\n                    row += \'<option data-content=\"<img style=\\\'margin-top:1px\\\' hei" +
					"ght=\\\'16\\\' width=\\\'16\\\' align=\\\'absbottom\\\' src=\\\'");
			
			@__w.Write(LS.General.PathPrefix());
			
			// The option image path is images/dynamic/ followed by Color2 without '#' and then
			// '.png', so a Color2 of '#ff0000' gives ff0000.png. Radio buttons share the name c_
			// plus HDCustomFieldID, so the browser keeps one checked per field. MultiSelect marks
			// a cell checked when its lowercased name appears in the comma-split, lowercased
			// field.Data. Data 'Red,blue' therefore checks cells named 'red' and 'Blue'. The
			// hidden input after the table keeps the comma list.
			@__w.Write("images/dynamic/\' + this.Color2.replace(\"#\",\"\") + \'.png\\\'> \'+this.Name+\'\" data-co" +
					"lor2=\"\'+ this.Color1 + \'\" data-color2=\"\' + this.Color2 + \'\" data-fid=\"\' + field.HDC" +
					"ustomFieldID + \'\" value=\"\' + this.Name + \'\" data-fvid=\"\' + this.CustomFieldValueID + " +
					"\'\" \' + (this.Name.toLowerCase() == field.Data.toLowerCase() ? \'selected=\"selected\"\' :" +
					" \'\') + \'>\' + this.Name + \'<\\/option>\';\r\n                }\r\n            }); \r\n        " +
					"    row += \'<\\/select>\';\r\n            break;\r\n        case customFieldTypes.Radio" +
					"buttons:\r\n            row += \"<div style=\'display: inline-block;vertical-align: top" +
					";margin-right: 1px;\'>\";\r\n            $.each(field.Values,function () {\r\n            " +
					"    if(this.Name.toLowerCase() != \'filled in\'){\r\n                    row += \'<div sty" +
					"le=\"margin-bottom: 3px;\"><label style=\"float:none; margin-top: 3px; display:inline-bl" +
					"ock; width:100%; max-width:252px;overflow:hidden; text-overflow:ellipsis;\">\';\r\n       " +
					"             row += \'<input data-fid=\"\' + field.HDCustomFieldID + \'\" style=\"vertical-al" +
					"ign: sub;\" class=\"radio editfield \' + required + \' \' + requiredOnClosing + \'\" data-type=" +
					"\"5\" type=\"radio\" name=\"c_\' + field.HDCustomFieldID + \'\" value=\"\' + this.Name + \'\" fil" +
					"ledInLinked=\"\'+filledInLinked+\'\" data-fvid=\"\' + this.CustomFieldValueID + \'\" \' + (field" +
					".Data.toLowerCase() == this.Name.toLowerCase() ? \'checked=\"checked\"\' : \'\') + \'\\/>\' + t" +
					"his.Name + \'<\\/label>\';\r\n                    row += \"<\\/div>\";\r\n                } " +
					"\r\n            }); \r\n            row += \"</div>\";  \r\n\r\n            break;\r\n       " +
					" case customFieldTypes.Currency:          \r\n            row += \'<input data-type=\"7\" " +
					"pattern=\"[0-9]*\" class=\"numeric editfield stylish \' + required + \' \' + requiredOnClos" +
					"ing + \'\" type=\"text\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCust" +
					"omFieldID + \'\" filledInLinked=\"\'+filledInLinked+\'\" value=\"\' + field.Data + \'\" \';\r\n  " +
					"          row += \' style=\"width: 237px;\" /><span style=\"line-height:21px; displa" +
					"y: inline-block; margin: 0 4px\">\' + window.currency + \'</span>\';\r\n            brea" +
					"k;\r\n        case customFieldTypes.Numeric:\r\n            row += \'<input class=\"editf" +
					"ield stylish numeric \' + required + \' \' + requiredOnClosing + \'\" data-type=\"8\" pattern" +
					"=\"[0-9]*\" type=\"text\"  id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCust" +
					"omFieldID + \'\" value=\"\' + field.Data + \'\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n    " +
					"        row += \'style=\"width: 252px;\" \\/>\';\r\n            break;\r\n        case cu" +
					"stomFieldTypes.Time:\r\n            row += \'<input data-type=\"9\" class=\"timepicker edi" +
					"tfield stylish \' + required + \' \' + requiredOnClosing + \'\" type=\"text\"  id=\"c_\' + field" +
					".TypeCustomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID + \'\" value=\"\' + field.Data +" +
					" \'\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n            row += \'style=\"width: 80px;\"" +
					"\\/>\';\r\n            break;\r\n        case customFieldTypes.DateTime:\r\n            ro" +
					"w += \'<input data-type=\"11\" class=\"datetimepicker editfield stylish \' + required + \' " +
					"\' + requiredOnClosing + \'\" type=\"text\"  id=\"c_\' + field.TypeCustomFieldID + \'\" name=" +
					"\"c_\' + field.HDCustomFieldID + \'\" value=\"\' + field.Data + \'\" filledInLinked=\"\'+filled" +
					"InLinked+\'\"\';\r\n            row += \'style=\"width: 252px;\"\\/>\';\r\n            bre" +
					"ak;\r\n        case customFieldTypes.MultiSelect:\r\n            row += \'<table class=" +
					"\"multiselect\" data-type=\"12\" data-id=\"c_\' + field.TypeCustomFieldID + \'\" filledInLink" +
					"ed=\"\'+filledInLinked+\'\">\';\r\n            var values = new Array(); \r\n            $." +
					"each(field.Values, function () {          //omzetten naar array om sortorder om te s" +
					"orteren\r\n                values.push(this);\r\n            });\r\n            if(values" +
					".length > 1) values.sort(SortValueByName);\r\n            var enteredValues = field.D" +
					"ata.split(\",\");\r\n            enteredValues = enteredValues.map(function(elem) { retur" +
					"n elem.toLowerCase(); }); \r\n            $.each(values,function () {\r\n                if" +
					"(this.Name.toLowerCase() != \'filled in\'){\r\n                    row += \'<tr><td style=" +
					"\"max-width:245px;overflow:hidden; text-overflow:ellipsis;\" class=\'+($.inArray(this.Name" +
					".toLowerCase(), enteredValues) != -1 ? \'checked\' : \'\')+\' value=\"\' + this.Name + \'\" data-fvi" +
					"d=\"\' + this.CustomFieldValueID + \'\" >\' + this.Name + \'<\\/td><\\/tr>\';\r\n               " +
					" }\r\n            }); \r\n            row += \'<\\/table>\';\r\n            row += \"<input da" +
					"ta-type=\'12\' class=\'editfield stylish \" + required + \" \" + requiredOnClosing + \"\' type=\'h" +
					"idden\'  id=\'c_\" + field.TypeCustomFieldID + \"\' name=\'c_\" + field.HDCustomFieldID + \"\' value" +
					"=\'\" + field.Data + \"\'  filledInLinked=\'\" + filledInLinked + \"\'>\";;\r\n            break;" +
					"\r\n    }\r\n    if(labelText != \'\') {\r\n        row += \"<img align=\'absbottom\' class=" +
					"\'infoImageBalloon\' style=\'cursor: help;margin-left: 5px;width: 14px;height: 14px;marg" +
					"in-top:2px;vertical-align:top;\' src=\'");
			
			@__w.Write(LS.General.PathPrefix());
			
			// A non-empty labelText adds a help icon that carries the text. SortValueByName
			// compares the lowercased a.value when it is defined, else the lowercased a.Name, and
			// returns -1, 1 or 0 for Array.sort. Comparing 'beta' with 'Alpha' compares 'beta'
			// with 'alpha' and returns 1, so Alpha sorts first.
			@__w.Write("images/unknown16.png\' width=\'12\' height=\'12\' rel=\\\"1\" + labelText  + \"\\\"/>\";\r\n " +
					"   }\r\n    row += \'<\\/td>\';\r\n    return row;\r\n}\r\n            \r\nfunction SortValue" +
					"ByName(a, b) {\r\n    var aName = (a.value === undefined ? a.Name : a.value).toLower" +
					"Case();\r\n    var bName = (b.value === undefined ? b.Name : b.value).toLowerCase(); " +
					"\r\n    return ((aName < bName) ? -1 : ((aName > bName) ? 1 : 0));\r\n}\r\n            " +
					"\r\nfunction setDatePickers() {\r\n    $(\".datepicker2\").datepicker({\r\n        dateFor" +
					"mat: \'");
			
			// setDatePickers applies the datepicker to every .datepicker2 element, using the
			// JDateFormat of LS.User.Current() and window.firstDayOfWeek. It has to be called
			// again after rows are inserted, because new elements do not pick up the widget on
			// their own.
			@__w.Write(LS.User.Current().JDateFormat);
			
			// setTimePickers applies the LSTimePicker plugin to .timepicker elements.
			// setDateTimePickers reads the current hour and minute with moment and passes them to
			// the picker as its starting time, so an empty picker opens at the browser's current
			// time.
			@__w.Write("\',\r\n        firstDay: window.firstDayOfWeek\r\n    });\r\n}\r\n\r\nfunction setTimePicker" +
					"s() {\r\n    $(\".timepicker\").LSTimePicker();\r\n}\r\n            \r\nfunction setDateTime" +
					"Pickers() {\r\n    var hour = new moment().hour();\r\n    var minutes = new moment().min" +
					"utes();\r\n    $(\".datetimepicker\").datetimepicker({\r\n        dateFormat: \'");
			
			// The date part of the date-time picker uses the HtmlEncoded JDateFormat, while the
			// time part is fixed to 24-hour HH:mm.
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().JDateFormat));
			
			// setMultiSelect removes any earlier delegated click handler for .multiselect td
			// before adding its own, so calling it for every newly inserted multi-select leaves
			// exactly one handler. A click toggles the cell's checked class and gathers the text
			// of all checked cells in that table. It joins them with commas into the hidden input
			// whose id is the table's data-id, then fires change so editAction runs.
			// parents().eq(2) climbs from the cell past its tr and tbody to the table.
			@__w.Write("\', \r\n\t\ttimeFormat: \'HH:mm\',\r\n        firstDay: window.firstDayOfWeek,\r\n        hour:" +
					" hour,\r\n        minute: minutes\r\n    });\r\n}\r\n            \r\nfunction setMultiSelect(" +
					") {\r\n    $(document).off(\"click\", \".multiselect td\");\r\n    $(document).on(\"click" +
					"\", \".multiselect td\", function (event) {\r\n        var parent = $(this).parents()." +
					"eq(2);\r\n        var selected = new Array();\r\n        if (!$(this).hasClass(\"checked" +
					"\")) {\r\n            $(this).addClass(\"checked\");\r\n        }\r\n        else {\r\n        " +
					"    $(this).removeClass(\"checked\");\r\n        }\r\n        $.each(parent.find(\"td.che" +
					"cked\"),function () {\r\n            selected.push($(this).text());\r\n        });\r\n    " +
					"    var hidden = $(\"#\" + parent.data(\"id\"));\r\n        hidden.val(selected.join(" +
					"\",\"));\r\n        hidden.trigger(\'change\');\r\n    });\r\n}\r\n\r\n    /* customfield metho" +
					"ds for newticket & ticket */\r\n            \r\nfunction setCustomFields(ticketid, callba" +
					"ck, type)   {\r\n    tickettype = type;                      //tickettype is globaal gede" +
					"fineerd om bij te houden van welk type de velden getoond moeten worden\r\n\r\n    $.post(\'");
			
			// setCustomFields stores type in the global tickettype and fetches the field rows for
			// that ticket and type as HTML from getcustfields. It first removes the previous rows,
			// separators, independent fields and #editTicketScript, then adds the new HTML to
			// #newtickettable. mergeIndependantFields, called afterwards, looks for another row
			// with the same data-cfid for each independent row. When one exists, it copies the
			// independent row's first field value into that row and removes the independent row.
			@__w.Write(LS.General.PathPrefix());
			
			// SetFieldValues puts back values the user entered before a type swap, walking
			// alteredCustomfields, which maps field ids to their last entries. A checkbox entry of
			// true or false sets checked and writes 1 or 0 to the hidden c_ input; any other value
			// makes the box indeterminate. Comboboxes go through selectpicker except under IE 7,
			// radios check the button with the stored value, and multi-selects re-mark cells by
			// text and rebuild the hidden list. editAction then runs on each restored field.
			// Deleting an independent field appends its cfid to #deletedCustomFields with a '|'
			// separator, for example '5' and then '5|7'.
			@__w.Write("helpdesk/HelpdeskActions.aspx?action=getcustfields&typeSwap=true&ticketid=\'+ticketid" +
					"+\'&typeid=\'+type, function(html){\r\n        $(\".customfield\").remove();\r\n       " +
					" $(\".fieldSeparator\").remove();\r\n        $(\".independantCustomField\").remove();\r\n  " +
					"      $(\"#editTicketScript\").remove();\r\n        $(\"#subjecttd\").css(\"width\", $(\'#n" +
					"ewtickettable tbody tr:first-child td:first-child\').css(\"width\"));\r\n        if($(\"." +
					"fieldSeparator\").length != 0){\r\n            $(\".fieldSeparator\").before(html);\r\n   " +
					"     }else{\r\n            $(\"#newtickettable\").append(html);\r\n        }\r\n\r\n       " +
					" SetFieldValues();\r\n        mergeIndependantFields();\r\n    },\'html\');\r\n          " +
					"      \r\n}\r\n            \r\nfunction SetFieldValues() {\r\n    $.each(alteredCustomf" +
					"ields, function (key, value) {\r\n        var field = $(\".editfield:not(div)[name=\'c_" +
					"\"+key+\"\'],.editfield:not(div)[name=\'cc_\"+key+\"\']\");\r\n        if(field.length != 0){" +
					"\r\n            var type = field.data(\"type\");\r\n            if(type == customFieldT" +
					"ypes.Checkbox) {                  //checkbox (element wordt niet gevonden omdat name" +
					" begint met cc_ ipv c_)\r\n                if(value === true || value === false){        " +
					"\r\n                    field.prop(\"indeterminate\",false);\r\n                    field" +
					".prop(\"checked\",value);\r\n                    field.parent().find(\"[name=\'c_\"+key+\"\']\"" +
					").val(value ? 1 : 0);\r\n                }else {\r\n                    field.prop(\"ind" +
					"eterminate\",true);\r\n                }\r\n            }else if(type == customFieldTypes" +
					".Combobox || type == customFieldTypes.ColorCombobox) {\r\n                if (!($.browse" +
					"r.msie  && parseInt($.browser.version, 10) === 7)) {   \r\n                    $(field" +
					").selectpicker(\'val\', value);\r\n                }else {\r\n                    $(fi" +
					"eld).val(value);\r\n                }\r\n            }else if(type == customFieldTypes.Radi" +
					"obuttons) {\r\n                field = field.filter(\"input[value=\'\"+value+\"\']\");\r\n    " +
					"            field.prop(\"checked\",true);\r\n            }else if(type == customFieldTy" +
					"pes.MultiSelect) {\r\n                field.parent().find(\".multiselect td\").removeClas" +
					"s(\"checked\");\r\n                $.each(value, function() {\r\n                    var dit =" +
					" this;\r\n                    field.parent().find(\".multiselect td\").filter(function() " +
					"{ return $(this).text() == dit; }).addClass(\"checked\");\r\n                });\r\n     " +
					"           var selected = new Array();\r\n                $.each(field.parent().find" +
					"(\".multiselect td.checked\"),function () {\r\n                    selected.push($(this" +
					").html());\r\n                });\r\n                field.val(selected.join(\",\"));\r\n      " +
					"          field.trigger(\'change\');\r\n            }else {\r\n                field.val(v" +
					"alue);\r\n            }\r\n                                            \r\n            if(fi" +
					"eld.length != 0){          //nog eens checken voor radiobuttons\r\n                edi" +
					"tAction(field);\r\n            }\r\n        }\r\n    });\r\n}\r\n            \r\nfunction mergeI" +
					"ndependantFields() {\r\n    $.each($(\".independantCustomField\"), function () {\r\n        " +
					"var dit = $(this);\r\n        var visible = true;\r\n                        \r\n        $" +
					"(\".editfield:not(div)\").each(function () {\r\n            var parent = $(this).parent" +
					"s().eq(1);\r\n            if(dit.data(\'cfid\') == parent.data(\"cfid\") && dit[0] !== parent[0]" +
					") {\r\n                var type = $(this).data(\"type\");\r\n                if(type == cus" +
					"tomFieldTypes.Combobox || type == customFieldTypes.ColorCombobox) {\r\n                  " +
					"  if (!($.browser.msie  && parseInt($.browser.version, 10) === 7)) {  \r\n              " +
					"          $(this).selectpicker(\'val\', dit.find(\".editfield:not(div)\").eq(0).val());\r\n       " +
					"             }else {\r\n                        $(this).val(dit.find(\".editfield:not(di" +
					"v)\").eq(0).val());\r\n                    }\r\n                }else {\r\n               " +
					"     $(this).val(dit.find(\".editfield:not(div)\").eq(0).val());\r\n                }\r\n " +
					"               visible = false;\r\n            }\r\n        });\r\n                     " +
					"   \r\n        if(!visible) {\r\n            dit.remove();\r\n        }\r\n\r\n    });\r\n}\r\n " +
					"           \r\n$(document).on(\'click\', \".deleteCustomField\", function () {\r\n    var ro" +
					"w = $(this).parents(\".independantCustomField\");\r\n    var id = row.data(\"cfid\");\r\n   " +
					" var deleted = $(\"#deletedCustomFields\").val();\r\n    if ($(\"#deletedCustomFields\")." +
					"val() != \'\') deleted += \'|\'; \r\n    deleted += id;\r\n    $(\"#deletedCustomFields\").v" +
					"al(deleted);\r\n    row.remove();\r\n});\r\n           \r\nvar alteredCustomfields = new Obj" +
					"ect();\r\nvar closing = false;\r\n$(document).on(\'change\', \'#newtickettable .editfield:" +
					"not(div)\', function () {\r\n    editAction($(this));\r\n});\r\n            \r\nfunction edit" +
					"Action(element) {\r\n    if(element.length != 0){\r\n        var fieldid = element.attr(" +
					"\"name\").split(\"_\")[1];\r\n        var ticketid = $(\'#newtickettable\').attr(\'data-tick" +
					"\') == undefined ? 0 : $(\'#newtickettable\').attr(\'data-tick\');\r\n        var tickett" +
					"ype = $(\"#ttype\").val();\r\n        var linkedValues = new Array();\r\n        var valu" +
					"e = \"\";\r\n                \r\n        //get linked values\r\n        switch(element.da" +
					"ta(\'type\')) {\r\n            case customFieldTypes.Combobox:\r\n            case customFi" +
					"eldTypes.ColorCombobox:\r\n                alteredCustomfields[fieldid] = element.val();" +
					"\r\n                value = element.val();\r\n                if (element.find(\'option:se" +
					"lected\').attr(\'data-fvid\') != undefined) {\r\n                    if(element.attr(\'filledIn" +
					"Linked\') != undefined) linkedValues.push(element.attr(\'filledInLinked\'));\r\n            " +
					"        linkedValues.push(element.find(\'option:selected\').attr(\'data-fvid\'));\r\n           " +
					"     } \r\n                break;\r\n            case customFieldTypes.MultiSelect:\r\n   " +
					"             alteredCustomfields[fieldid] = element.val().split(\',\');\r\n              " +
					"  value = element.val();\r\n                $.each(element.parent().find(\".multiselect" +
					" td.checked\"), function () {\r\n                    if ($(this).attr(\'data-fvid\') != unde" +
					"fined) {\r\n                        if(element.attr(\'filledInLinked\') != undefined) linkedV" +
					"alues.push(element.attr(\'filledInLinked\'));\r\n                        linkedValues.push($(" +
					"this).attr(\'data-fvid\'));\r\n                    } \r\n                });\r\n          " +
					"      break;\r\n            case customFieldTypes.Checkbox:\r\n                alteredCus" +
					"tomfields[fieldid] = element.prop(\"indeterminate\") ? \"\" : element.is(\":checked\");\r\n    " +
					"            value = element.prop(\"indeterminate\") ? \"\" : (element.is(\":checked\") ? \"1" +
					"\" : \"0\");\r\n                if(!element.prop(\"indeterminate\") && element.attr(\'filled" +
					"InLinked\') != undefined && element.attr(\'filledInLinked\') != \"\") {\r\n                  " +
					"  linkedValues.push(element.attr(\'filledInLinked\'));\r\n                } \r\n          " +
					"      if(element.is(\":checked\")) {\r\n                    if(element.attr(\'onLinked\') !=" +
					" undefined && element.attr(\'onLinked\') != \"\") {\r\n                        linkedValues" +
					".push(element.attr(\'onLinked\'));\r\n                    }\r\n                }else {\r\n     " +
					"               if(element.attr(\'offLinked\') != undefined && element.attr(\'offLinked\') " +
					"!= \"\") {\r\n                        linkedValues.push(element.attr(\'offLinked\'));\r\n     " +
					"               }\r\n                }\r\n                break;\r\n            case cus" +
					"tomFieldTypes.Radiobuttons:\r\n                var selected = element.filter(\":checked" +
					"\");\r\n                if(selected.length != 0){\r\n                    alteredCustomfiel" +
					"ds[fieldid] = selected.val();\r\n                    value = selected.val();\r\n          " +
					"          if(selected.attr(\'filledInLinked\') != undefined && selected.attr(\'filledInLin" +
					"ked\') != \"\") {\r\n                        linkedValues.push(selected.attr(\'filledInLinked" +
					"\'));\r\n                    }\r\n                    if (selected.attr(\'data-fvid\') != unde" +
					"fined && selected.attr(\'data-fvid\') != \"\" ) {\r\n                        linkedValues.pus" +
					"h(element.attr(\'data-fvid\'));\r\n                    }\r\n                }\r\n            " +
					"    break;\r\n            default:\r\n                alteredCustomfields[fieldid] = elem" +
					"ent.val();\r\n                value = element.val();\r\n                if(element.val() " +
					"!= \"\"){\r\n                    if(element.attr(\'filledInLinked\') != undefined && element.a" +
					"ttr(\'filledInLinked\') != \"\") {\r\n                        linkedValues.push(element.attr(" +
					"\'filledInLinked\'));\r\n                    }\r\n                }\r\n                break" +
					";\r\n        }\r\n        var field = searchCustomField(customFieldCollection[tickettype" +
					"].CustomFields, fieldid);\r\n        if(field != undefined){\r\n            RemoveCustom" +
					"FieldsChained(fieldid, field, value);\r\n            $(\"#subjecttd\").css(\"width\", $(\'#ne" +
					"wtickettable tbody tr:first-child td:first-child\').css(\"width\"));\r\n                  " +
					"  \r\n            $.each(linkedValues, function (){\r\n                var linkedFields = fie" +
					"ld.Values[this] === undefined ? new Array() : field.Values[this].LinkedFields;        " +
					" //customFieldCollection is gedefinieerd in helpdeskactions savefrm\r\n \r\n             " +
					"   var sortedFields = new Array();\r\n                $.each(linkedFields, function () {  " +
					"     \r\n                    sortedFields.push(this);\r\n                });\r\n              " +
					"  sortedFields.sort(function(a, b) {return a.OrderIndex - b.OrderIndex});\r\n\r\n          " +
					"      $.each(sortedFields, function () {\r\n                    var linkedField = this;" +
					"\r\n                    var exists = $(\"tr.customfield .editfield:not(div)\").filter(fun" +
					"ction() {                       //Is het veld al aanwezig in de form: ja -> laten sta" +
					"an , nee -> toevoegen\r\n                        if ($(this).attr(\"name\") != undefine" +
					"d && $(this).attr(\'name\') != \'\') {\r\n                            if($(this).attr(\"name\")" +
					".split(\'_\')[1] == linkedField.HDCustomFieldID) {\r\n                                return " +
					"true;\r\n                            } \r\n                        }\r\n                        re" +
					"turn false;\r\n                    }).length != 0;\r\n                            \r\n        " +
					"            if(!exists && (this.AgentsOnly == false || this.AgentsOnly == (\"");
			
			// editAction records each change in alteredCustomfields and collects linkedValues, the
			// value ids whose LinkedFields must be shown: the selected option, the checked cells,
			// the on or off value, or filledInLinked when any value is present. Each value's
			// LinkedFields are sorted by OrderIndex. The server writes IsAgent() as 'True' or
			// 'False', so the '=== "True"' test holds only for agents. A linked field is added
			// only if no tr.customfield row already holds it, and only if its AgentsOnly is false
			// or the viewer is an agent.
			@__w.Write(LS.User.Current().IsAgent());
			
			// Each new row gets the customfield class, which the exists test above and
			// declareCustomFields rely on. Its label gets an arrow image whose left margin is 0
			// when the parent's label has no image, and otherwise the parent image's left margin
			// plus 20. A parent at 5px gives a child at 25px and a grandchild at 45px, so the
			// depth of a chain shows as indentation.
			@__w.Write("\" === \"True\"))){\r\n                            var newrow = $(makeCustomField(linkedField" +
					", element.hasClass(\'selectpdropup\')));\r\n                            newrow.addClass(\'c" +
					"ustomfield\');\r\n                            var marginforparent = element.closest(\'td" +
					"\').prev().find(\'> label:first-child img\').length <= 0 ? 0 : parseInt(element.closest(" +
					"\'td\').prev().find(\'img:first-child\').css(\'margin-left\')) + 20;\r\n                      " +
					"      newrow.find(\'td:first-child > label:first-child\').prepend(\'<img style=\"margin-le" +
					"ft: \' + marginforparent + \'px; margin-right: 5px;vertical-align: top;\" alt=\"\" src=\"");
			
			@__w.Write(LS.General.PathPrefix());
			
			// The row also gets class c_ plus the parent's id, which RemoveCustomFieldsChained
			// uses to find children. It goes after the last row already marked with that class, or
			// directly after the parent row when there is none, so siblings keep their OrderIndex
			// order. Any value remembered for the new field is restored, and the field's plugin is
			// set up by type. When ticketid is not 0, editAction runs on the new field, so its own
			// children can appear. Afterwards the script merges independent rows, triggers a
			// resize and rebuilds the id lists. When closing is set, all checks run again.
			@__w.Write("images/ar3.gif\"  width=\"16\" height=\"16\"/>\');\r\n\r\n                            newrow" +
					".addClass(\"c_\"+fieldid);\r\n                        \r\n                            if($(\"" +
					"#newtickettable tr.customfield.c_\"+fieldid).length == 0){\r\n                            " +
					"    $(\"#newtickettable tr.customfield[data-cfid=\'\" + fieldid + \"\']\").after(newrow);" +
					"\r\n                            }else{\r\n                                $(\"#newtickett" +
					"able tr.customfield.c_\"+fieldid).last().after(newrow);\r\n                            }" +
					"\r\n\r\n                            $(\"#subjecttd\").css(\"width\", $(\'#newtickettable tbody" +
					" tr:first-child td:first-child\').css(\"width\"));\r\n                                \r" +
					"\n                            var field = $(\".editfield:not(div)[name=\'c_\"+linkedField" +
					".HDCustomFieldID+\"\'],.editfield:not(div)[name=\'cc_\"+linkedField.HDCustomFieldID +\"\']\")" +
					";\r\n                            if(field.length != 0){\r\n                               " +
					" var type = field.data(\"type\");\r\n                                if(type == customFie" +
					"ldTypes.Checkbox) {                  //checkbox (element wordt niet gevonden omdat " +
					"name begint met cc_ ipv c_)\r\n                                    if(alteredCustomfield" +
					"s[linkedField.HDCustomFieldID ] === true || alteredCustomfields[linkedField.HDCustomFiel" +
					"dID] === false){        \r\n                                        field.prop(\"indete" +
					"rminate\",false);\r\n                                        field.prop(\"checked\",alte" +
					"redCustomfields[linkedField.HDCustomFieldID]);\r\n                                        field.parent().find" +
					"(\"[name=\'c_\"+linkedField.HDCustomFieldID+\"\']\").val(alteredCustomfields[linkedField.HDCust" +
					"omFieldID] ? 1 : 0);\r\n                                    }else {\r\n                     " +
					"                   field.prop(\"indeterminate\",true);\r\n                               " +
					" }\r\n                                }else if(type == customFieldTypes.Combobox || typ" +
					"e == customFieldTypes.ColorCombobox) {\r\n                                    if (!($.b" +
					"rowser.msie  && parseInt($.browser.version, 10) === 7)) {   \r\n                         " +
					"               $(\'.selectp\').selectpicker({width:\'252px\', showIcon: true});\r\n          " +
					"                          $(\'.selectpdropup\').selectpicker({ width: \'252px\', showIcon" +
					": true, dropupAuto: false });\r\n                                        $(field).selec" +
					"tpicker(\'val\', alteredCustomfields[linkedField.HDCustomFieldID]);\r\n                      " +
					"              }else{\r\n                                        $(field).val(alteredCust" +
					"omfields[linkedField.HDCustomFieldID]);\r\n                                    }\r\n        " +
					"                        }else if(type == customFieldTypes.Radiobuttons) {\r\n           " +
					"                         field = field.filter(\"input[value=\'\"+alteredCustomfields[lin" +
					"kedField.HDCustomFieldID]+\"\']\");\r\n                                    field.prop" +
					"(\"checked\",true);\r\n                                }else if(type == customFieldType" +
					"s.MultiSelect) {\r\n                                    if(alteredCustomfields[linkedFie" +
					"ld.HDCustomFieldID] != undefined && alteredCustomfields[linkedField.HDCustomFieldID] !" +
					"= \"\") {\r\n                                        var selectedValues = alteredCustomf" +
					"ields[linkedField.HDCustomFieldID];\r\n                                        $.each" +
					"(selectedValues, function () {\r\n                                            var dit = th" +
					"is;\r\n                                            field.parent().find(\".multiselect" +
					" td\").filter(function() { return $(this).text() == dit; }).addClass(\"checked\");\r\n       " +
					"                                 });\r\n                                        field.v" +
					"al(alteredCustomfields[linkedField.HDCustomFieldID].join(\',\'));\r\n                        " +
					"                field.trigger(\'change\');\r\n                                    }\r\n  " +
					"                              }else {\r\n                                    field.val(a" +
					"lteredCustomfields[linkedField.HDCustomFieldID]);\r\n                                 " +
					"}\r\n                                        \r\n                                if(field.le" +
					"ngth != 0){          //nog eens checken voor radiobuttons\r\n                          " +
					"          editAction(field);\r\n                                }\r\n                      " +
					"      }\r\n                                \r\n                            if (linkedFie" +
					"ld.Type == customFieldTypes.Date) setDatePickers();\r\n                            else i" +
					"f (linkedField.Type == customFieldTypes.Time) setTimePickers();\r\n                      " +
					"      else if (linkedField.Type == customFieldTypes.DateTime) setDateTimePickers();\r\n  " +
					"                          else if (linkedField.Type == customFieldTypes.MultiSelect" +
					") setMultiSelect();\r\n                            else if (linkedField.Type == customFie" +
					"ldTypes.Numeric || linkedField.Type == customFieldTypes.Currency) $(\".numeric\").numeri" +
					"c();\r\n\r\n                            if(ticketid != 0){\r\n                            " +
					"    if(linkedField.Type != customFieldTypes.Radiobuttons) {\r\n                           " +
					"         editAction(newrow.find(\'.editfield\'));\r\n                                }el" +
					"se{\r\n                                    editAction(newrow.find(\'.editfield:checked\'));" +
					"\r\n                                }\r\n                            }\r\n                        " +
					"    newrow.find(\'input:checkbox.editfield\').each(function() {\r\n                        " +
					"        if($(this).parent().find(\"[name=\'c_\"+fieldid+\"\']\").val() == \'\' || $(this).p" +
					"arent().find(\"[name=\'c_\"+fieldid+\"\']\").val() == undefined) $(this).prop(\"indeterminate" +
					"\", true);\r\n                            });\r\n                    }\r\n                });\r\n" +
					"\r\n                mergeIndependantFields();\r\n                            \r\n         " +
					"       $(window).trigger(\'resize\');\r\n                declareCustomFields();\r\n        " +
					"    });               \r\n        }\r\n\r\n        if(closing) {\r\n            checkRequiredFi" +
					"elds();\r\n            checkRequiredOnClosingFields();\r\n            checkValidity();\r" +
					"\n        }\r\n    }\r\n}\r\n\r\nfunction RemoveCustomFieldsChained(fieldid, field, value) {\r\n " +
					"   $.each($(\".c_\"+fieldid), function() {\r\n        var child = $(this).find(\".editfie" +
					"ld\");\r\n        var childid = child.attr(\"name\").split(\'_\')[1];\r\n        var exists = fal" +
					"se;\r\n\r\n        if(field != undefined) {\r\n            if(value != \"\" && value != null && valu" +
					"e != undefined) {\r\n                $.each(field.Values,function () {\r\n                    " +
					"if(this.Name == value || this.Name.toLowerCase() == \"filled in\") {\r\n                    " +
					"    $.each(this.LinkedFields, function () {\r\n                            if(childid == this.HD" +
					"CustomFieldID) {\r\n                                exists = true;\r\n                        " +
					"    }\r\n                        });\r\n                    }\r\n                                " +
					"\r\n                });\r\n            }\r\n        }\r\n                    \r\n        if(!exi" +
					"sts){\r\n            $(this).each(function () {\r\n                RemoveCustomFieldsCha" +
					"ined(childid);\r\n            });\r\n            $(this).remove();\r\n        }\r\n    });\r" +
					"\n}\r\n            \r\nfunction searchCustomField(customFields, fieldid) {\r\n    var field" +
					";\r\n    $.each(customFields, function () {\r\n        if(this.HDCustomFieldID == fieldid" +
					") {\r\n            field = this;\r\n            return;\r\n        }\r\n        $.each(this." +
					"Values, function() {\r\n            var result = searchCustomField(this.LinkedFields, fi" +
					"eldid);\r\n            if(result != undefined) {\r\n                field = result;\r\n      " +
					"          return;\r\n            }\r\n        });\r\n    });\r\n    return field;\r\n}\r\n\r\nfunc" +
					"tion checkRequiredFields() {\r\n    var valid = true;\r\n    $.each($(\".req\"), function " +
					"() {\r\n        if(!isFilledIn($(this))) valid = false;\r\n    });\r\n    return valid;\r\n}" +
					"\r\n        \r\nfunction checkRequiredOnClosingFields() {\r\n    var valid = true;\r\n    $." +
					"each($(\".requiredOnClosing\"), function () { \r\n        if(!isFilledIn($(this))) valid" +
					" = false;\r\n    });\r\n    return valid;\r\n}\r\n                        \r\nfunction isFilledI" +
					"n(field){\r\n    var valid = true;\r\n    var errorImg = $(\"<img src=\'");
			
			// RemoveCustomFieldsChained keeps a child row only when the field's current value, or
			// its 'filled in' value, lists that child in LinkedFields. An empty value therefore
			// removes every child. Removal calls itself with just the child's id, so that call
			// keeps nothing and every row below a removed child goes as well. searchCustomField
			// searches depth first through each value's LinkedFields. Its return statements do not
			// stop $.each, so when ids repeat, the last match found is the one returned.
			@__w.Write(LS.General.PathPrefix());
			
			// checkRequiredFields and checkRequiredOnClosingFields call isFilledIn on every
			// matching field without stopping early, so all empty fields get marked at once.
			// isFilledIn counts a field as empty when it is an unchecked checkbox or its trimmed
			// value is empty. It turns the row tomato, puts the red shadow on the widget button
			// that follows a select or on the input itself, and appends an error icon with a
			// tooltip. A filled field loses its shadow, icon and colour. Radio groups are judged
			// by the checked input with the same name.
			@__w.Write("images/everror.png\' title=\'Required\' class=\'errorTooltip\' style=\'vertical-align: to" +
					"p;width: 16px;height: 16px;margin-left:5px;\'/>\");\r\n\r\n    if (!field.is(\"input[type=" +
					"\'radio\']\")) {\r\n        if (((field.is(\":checkbox\") && !field.is(\":checked\")) || ($.tri" +
					"m(field.val()) == \"\" || field.val() == undefined)) && !field.is(\"div\")) {            " +
					"                    //Een paar extra checks voor selectbox plugin\r\n                \r" +
					"\n            field.parents(\"tr\").first().css(\"color\", \"tomato\");\r\n            field.p" +
					"arents(\"tr\").first().find(\".errorTooltip\").remove();\r\n            if (field.is(\"selec" +
					"t\")) {\r\n                field.next().find(\"button\").css(\"box-shadow\",\"inset 0px 0px 5" +
					"px rgb(255, 99, 99)\");\r\n            } else if(!field.is(\":checkbox\")) {\r\n                " +
					"field.css(\"box-shadow\",\"inset 0px 0px 5px rgb(255, 99, 99)\");     \r\n            }\r\n  " +
					"                      \r\n            field.parents(\"td\").first().append(errorImg);\r\n " +
					"                 \r\n            $(\".errorTooltip\").tooltip({\r\n                toolti" +
					"pClass: \"errTooltip\",\r\n                position: {\r\n                    at: \"center t" +
					"op+50\",\r\n                    my: \"center bottom\"\r\n                }\r\n            });\r\n  " +
					"          valid = false;\r\n        }  else if(!field.is(\"div\")){\r\n            if (f" +
					"ield.is(\"select\")) {\r\n                field.next().find(\"button\").css(\"box-shadow\",\"1" +
					"px 1px 2px rgb(175, 175, 175)\");\r\n            } else {\r\n                field.css(\"box" +
					"-shadow\",\"1px 1px 2px rgb(175, 175, 175)\");\r\n            }\r\n            field.parent" +
					"s(\"tr\").first().find(\".errorTooltip\").remove();\r\n            field.parents(\"tr\").first" +
					"().css(\"color\", \"black\");\r\n        }\r\n    }\r\n    else {\r\n        if ($(\"input[na" +
					"me=\'\"+$(field).attr(\"name\")+\"\']:checked\").val() == \"\" || $(\"input[name=\'\"+$(field).at" +
					"tr(\"name\")+\"\']:checked\").val() == undefined) {\r\n            field.parents(\"tr\").firs" +
					"t().find(\".errorTooltip\").remove();\r\n            field.parents(\"tr\").first().css(\"co" +
					"lor\", \"tomato\");\r\n            field.parents(\"td\").first().find(\"label\").css(\"color\"" +
					", \"tomato\");\r\n            field.parents(\"td\").first().append(errorImg);\r\n            " +
					"$(\".errorTooltip\").tooltip({\r\n                tooltipClass: \"errTooltip\",\r\n            " +
					"    position: {\r\n                    at: \"center top+50\",\r\n                    my: " +
					"\"center bottom\"\r\n                }\r\n            });\r\n            valid = false;" +
					"\r\n        }else {\r\n                field.parents(\"tr\").first().find(\".errorTooltip" +
					"\").remove();\r\n                field.parents(\"tr\").first().css(\"color\", \"black\");\r\n       " +
					"         field.parents(\"td\").first().find(\"label\").css(\"color\", \"black\");\r\n        }" +
					"\r\n    }\r\n    return valid;\r\n}\r\n                        \r\nfunction checkValidity(){" +
					"\r\n    var valid = true;\r\n    $.each($(\".editfield\"), function () { \r\n        if(!is" +
					"Valid($(this))) valid = false;\r\n    });\r\n    return valid;\r\n}\r\n                     " +
					"   \r\nfunction isValid(field){  \r\n    var valid = true;\r\n    var value = field.val();" +
					"\r\n    if(value != \"\"){\r\n        switch(field.data(\"type\")){\r\n            case cust" +
					"omFieldTypes.Date:\r\n                var date = new moment(value, \"");
			
			// isValid checks only non-empty values, so empty fields are left to the required
			// checks. Date, DateTime and Time values are parsed with moment in strict mode against
			// the formats written below, so a value that does not match the format exactly is
			// invalid. Numeric and Currency values must pass $.isNumeric, which a value such as
			// '12a' fails.
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateOnly, false, false, false)));
			
			// Each moment format comes from GetJMoment on LS.User.Current(), HtmlEncoded and
			// placed inside a double-quoted script string.
			@__w.Write("\", true);\r\n                if(!date.isValid()) valid = false;\r\n                bre" +
					"ak;\r\n            case customFieldTypes.DateTime:\r\n                var date = new mom" +
					"ent(value, \"");
			
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateAndTime, false, false, false)));
			
			@__w.Write("\", true);\r\n                if(!date.isValid()) valid = false;\r\n                bre" +
					"ak;\r\n            case customFieldTypes.Time:\r\n                var date = new moment(" +
					"value, \"");
			
			@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.TimeOnly, false, true, false)));
			
			// Only text inputs are marked or cleared after the check, and checkValidity runs
			// isValid on every .editfield so each invalid box is flagged in one pass.
			@__w.Write("\", true);\r\n                if(!date.isValid()) valid = false;\r\n                bre" +
					"ak;\r\n            case customFieldTypes.Numeric:\r\n            case customFieldTypes.Cu" +
					"rrency:\r\n                if(!$.isNumeric(value)) valid = false;\r\n                break" +
					";\r\n        }  \r\n                        \r\n        if(field.is(\"input[type=\'text\']\")" +
					"){\r\n            if(!valid) {\r\n                setInvalid(field)\r\n            }else{\r\n  " +
					"              resetInvalid(field)\r\n            }\r\n        }  \r\n    }\r\n            " +
					"            \r\n    \r\n    return valid;\r\n}\r\n                        \r\nfunction setInva" +
					"lid(field){\r\n    var errorImg = $(\"<img src=\'");
			
			// setInvalid clears any old error icon in the row before appending a new one, so
			// repeated checks leave at most the one icon it adds there. resetInvalid undoes the
			// shadow, icon and row colour.
			@__w.Write(LS.General.PathPrefix());
			
			// declareCustomFields writes the data-cfid values of tr.customfield rows, joined with
			// '|', into #customfields, and those of independent rows into
			// #customfieldsIndependant. Rows 3, 8 and 9 give '3|8|9'. The hover menus below follow
			// one pattern. Entering an item sets its own flag, clears the other flags, hides the
			// other submenus and places its submenu beside the item at its outer width plus left
			// margin. Leaving starts a 500 ms timer that hides the submenu unless entering the
			// submenu div has set the flag again.
			@__w.Write("images/everror.png\' title=\'Invalid value\' class=\'errorTooltip\' style=\'vertical-align:" +
					" top;width: 16px;height: 16px;margin-left:5px;\'/>\");\r\n    field.parents(\"tr\").first(" +
					").css(\"color\", \"tomato\");\r\n    field.parents(\"tr\").first().find(\".errorTooltip\").remov" +
					"e();\r\n    field.css(\"box-shadow\",\"inset 0px 0px 5px rgb(255, 99, 99)\");    \r\n    field.p" +
					"arents(\"td\").first().append(errorImg);\r\n                  \r\n    $(\".errorTooltip\").too" +
					"ltip({\r\n        tooltipClass: \"errTooltip\",\r\n        position: {\r\n            at: \"cente" +
					"r top+50\",\r\n            my: \"center bottom\"\r\n        }\r\n    });\r\n}\r\n                " +
					"        \r\nfunction resetInvalid(field){\r\n    field.css(\"box-shadow\",\"1px 1px 2px rgb(1" +
					"75, 175, 175)\");\r\n    field.parents(\"tr\").first().find(\".errorTooltip\").remove();\r\n  " +
					"  field.parents(\"tr\").first().css(\"color\", \"black\");\r\n}\r\n\r\nfunction declareCustomField" +
					"s() {\r\n    var custs = \'\';\r\n    var custsIndependant = \'\';\r\n    $(\'tr.customfield\')" +
					".each(function () {\r\n            if (custs != \'\') custs += \'|\';\r\n            custs +" +
					"= $(this).data(\'cfid\');\r\n    });\r\n    $(\'tr.independantCustomField \').each(function" +
					" () {\r\n        if (custsIndependant != \'\') custsIndependant += \'|\';\r\n        custs" +
					"Independant += $(this).data(\'cfid\');\r\n    });\r\n\r\n    $(\'#customfields\').val(custs);" +
					"\r\n    $(\'#customfieldsIndependant\').val(custsIndependant);\r\n}\r\n            \r\nfunct" +
					"ion titlealign() {}\r\n            \r\n/* start arrow menu */\r\n            \r\n$(docume" +
					"nt).on(\'mouseover\', \'#addsubscriber\', function(ev) {\r\n    ev.stopPropagation();\r\n   " +
					" addfollowupmouseover = false;\r\n    closeticketsmouseover = false;\r\n    changeteams" +
					"mouseover = false;\r\n    addsubscribermouseover = true;\r\n    adjustslasmouseover = fa" +
					"lse;\r\n    clientactionsmenumouseover = false;\r\n    ticketchangesmouseover = false;\r\n " +
					"   setpersonalmouseover = false;\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n    $(\'#cl" +
					"osetickets\').find(\'div\').hide();\r\n    $(\'#changeteams\').find(\'div\').hide();\r\n    $(\'#a" +
					"djustSLAs\').find(\'div\').hide();\r\n    $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    " +
					"$(\'#ticketchanges\').find(\'div\').hide();\r\n    $(\'#setpersonal\').find(\'div\').hide();\r\n   " +
					" $(this).find(\' > div\').css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"ma" +
					"rgin-left\")) + \'px\'));\r\n    $(this).find(\'div\').show();\r\n    $(this).find(\'div ul\')." +
					"show();\r\n});\r\n$(document).on(\'mouseleave\', \'#addsubscriber\', function() {\r\n    addsu" +
					"bscribermouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        " +
					"if(!addsubscribermouseover) $(\'#addsubscriber\').find(\'div\').hide();\r\n    }, 500);\r\n}" +
					");\r\n$(document).on(\'mouseover\', \'#addsubscriber > div\', function() {\r\n    addsubscri" +
					"bermouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#addsubscriber > div\', functio" +
					"n() {\r\n    addsubscribermouseover = false;\r\n    window.slatimeout = setTimeout(functio" +
					"n() {\r\n        if(!addsubscribermouseover) $(\'#addsubscriber\').find(\'div\').hide();\r\n  " +
					"  }, 500);\r\n});\r\n    \r\n$(document).on(\'mouseover\', \'#addfollowup\', function(ev) {\r\n  " +
					"  ev.stopPropagation();\r\n    addsubscribermouseover = false;\r\n    closeticketsmouseo" +
					"ver = false;\r\n    changeteamsmouseover = false;\r\n    addfollowupmouseover = true;\r\n  " +
					"  adjustslasmouseover = false;\r\n    agentsmenuitemmouseover = false;\r\n    clientacti" +
					"onsmenumouseover = false;\r\n    ticketchangesmouseover = false;\r\n    setpersonalmouse" +
					"over = false;\r\n    $(\'#addsubscriber\').find(\'div\').hide();\r\n    $(\'#closetickets\').f" +
					"ind(\'div\').hide();\r\n    $(\'#changeteams\').find(\'div\').hide();\r\n    $(\'#adjustSLAs\').fi" +
					"nd(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    $(\'#clientactionsm" +
					"enu\').find(\'div\').hide();\r\n    $(\'#ticketchanges\').find(\'div\').hide();\r\n    $(\'#setpersona" +
					"l\').find(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this).outerWidth() + " +
					"parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\'div\').show();\r\n    $(th" +
					"is).find(\'div ul\').show();\r\n});\r\n\r\n$(document).on(\'mouseleave\', \'#addfollowup\', functio" +
					"n() {\r\n    addfollowupmouseover = false;\r\n    window.slatimeout = setTimeout(function()" +
					" {\r\n        if(!addfollowupmouseover) $(\'#addfollowup\').find(\'div\').hide();\r\n    }, 50" +
					"0);\r\n});\r\n$(document).on(\'mouseover\', \'#addfollowup > div\', function() {\r\n    addfollowup" +
					"mouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#addfollowup > div\', function() {\r" +
					"\n    addfollowupmouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n" +
					"        if(!addfollowupmouseover) $(\'#addfollowup\').find(\'div\').hide();\r\n    }, 500);\r\n" +
					"});\r\n    \r\n$(document).on(\'mouseover\', \'#closetickets\', function(ev) {\r\n    ev.stopPro" +
					"pagation();\r\n    addsubscribermouseover = false;\r\n    addfollowupmouseover = false;" +
					"\r\n    closeticketsmouseover = true;\r\n    adjustslasmouseover = false;\r\n    agentsmenu" +
					"itemmouseover = false;\r\n    clientactionsmenumouseover = false;\r\n    setpersonalmous" +
					"eover = false;\r\n    $(\'#addsubscriber\').find(\'div\').hide();\r\n    $(\'#addfollowup\').find" +
					"(\'div\').hide();\r\n    $(\'#adjustSLAs\').find(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find" +
					"(\'div\').hide();\r\n    $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    $(\'#setpersonal\').f" +
					"ind(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this).outerWidth() + parse" +
					"Int($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\'div\').show();\r\n    $(this).f" +
					"ind(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleave\', \'#closetickets\', function() {\r" +
					"\n    closeticketsmouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n" +
					"        if(!closeticketsmouseover) $(\'#closetickets\').find(\'div\').hide();\r\n    }, 500" +
					");\r\n});\r\n$(document).on(\'mouseover\', \'#closetickets > div\', function() {\r\n    closetic" +
					"ketsmouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#closetickets > div\', functi" +
					"on() {\r\n    closeticketsmouseover = false;\r\n    window.slatimeout = setTimeout(functi" +
					"on() {\r\n        if(!closeticketsmouseover) $(\'#closetickets\').find(\'div\').hide();\r\n   " +
					" }, 500);\r\n});\r\n            \r\n$(document).on(\'mouseover\', \'#adjustSLAs\', function(ev" +
					") {\r\n    ev.stopPropagation();\r\n    addsubscribermouseover = false;\r\n    addfollowupm" +
					"ouseover = false;\r\n    closeticketsmouseover = false;\r\n    adjustslasmouseover = tru" +
					"e;\r\n    agentsmenuitemmouseover = false;\r\n    clientactionsmenumouseover = false;\r\n    " +
					"setpersonalmouseover = false;\r\n    $(\'#addsubscriber\').find(\'div\').hide();\r\n    $(\'#add" +
					"followup\').find(\'div\').hide();\r\n    $(\'#closetickets\').find(\'div\').hide();\r\n    $(\'#agen" +
					"tsmenuitem\').find(\'div\').hide();\r\n    $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    $(" +
					"\'#setpersonal\').find(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this)." +
					"outerWidth() + parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\'div" +
					"\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleave\', \'#ad" +
					"justSLAs\', function() {\r\n    adjustslasmouseover = false;\r\n    window.slatimeout = " +
					"setTimeout(function() {\r\n        if(!adjustslasmouseover) $(\'#adjustSLAs\').find(\'div" +
					"\').hide();\r\n    }, 500);\r\n});\r\n$(document).on(\'mouseover\', \'#adjustSLAs > div\', functi" +
					"on() {\r\n    adjustslasmouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#adjustSLAs" +
					" > div\', function() {\r\n    adjustslasmouseover = false;\r\n    window.slatimeout = set" +
					"Timeout(function() {\r\n        if(!adjustslasmouseover) $(\'#adjustSLAs\').find(\'div\').hi" +
					"de();\r\n    }, 500);\r\n});\r\n            \r\n$(document).on(\'mouseover\', \'#agentsmenuitem\', f" +
					"unction(ev) {\r\n    ev.stopPropagation();\r\n    addfollowupmouseover = false;\r\n    close" +
					"ticketsmouseover = false;\r\n    adjustslasmouseover = false;\r\n    agentsmenuitemmouseov" +
					"er = true;\r\n    clientactionsmenumouseover = false;\r\n    ticketchangesmouseover = fals" +
					"e;\r\n    setpersonalmouseover = false;\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n    $" +
					"(\'#closetickets\').find(\'div\').hide();\r\n    $(\'#adjustSLAs\').find(\'div\').hide();\r\n    $(\'#c" +
					"lientactionsmenu\').find(\'div\').hide();\r\n    $(\'#ticketchanges\').find(\'div\').hide();\r\n    $" +
					"(\'#setpersonal\').find(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this).ou" +
					"terWidth() + parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\' > di" +
					"v\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleave\', \'#age" +
					"ntsmenuitem\', function() {\r\n    agentsmenuitemmouseover = false;\r\n    window.slatimeou" +
					"t = setTimeout(function() {\r\n        if(!agentsmenuitemmouseover) $(\'#agentsmenuitem\')" +
					".find(\'div\').hide();\r\n    }, 500);\r\n});\r\n$(document).on(\'mouseover\', \'#agentsmenuitem > d" +
					"iv\', function() {\r\n    agentsmenuitemmouseover = true;\r\n});\r\n$(document).on(\'mouseleave" +
					"\', \'#agentsmenuitem > div\', function() {\r\n    agentsmenuitemmouseover = false;\r\n    wind" +
					"ow.slatimeout = setTimeout(function() {\r\n        if(!agentsmenuitemmouseover) $(\'#agentsme" +
					"nuitem\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n            \r\n$(document).on(\'mouseove" +
					"r\', \'#clientactionsmenu\', function(ev) {\r\n    ev.stopPropagation();\r\n    addfollowupmo" +
					"useover = false;\r\n    closeticketsmouseover = false;\r\n    adjustslasmouseover = false" +
					";\r\n    agentsmenuitemmouseover = false;\r\n    clientactionsmenumouseover = true;\r\n    " +
					"ticketchangesmouseover = false;\r\n    setpersonalmouseover = false;\r\n    $(\'#addfollowup" +
					"\').find(\'div\').hide();\r\n    $(\'#closetickets\').find(\'div\').hide();\r\n    $(\'#adjustSLAs\'" +
					").find(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    $(\'#ticketchang" +
					"es\').find(\'div\').hide();\r\n    $(\'#setpersonal\').find(\'div\').hide();\r\n    $(this).find(" +
					"\' > div\').css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"margin-left\")) + \'" +
					"px\'));\r\n    $(this).find(\'div\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(d" +
					"ocument).on(\'mouseleave\', \'#clientactionsmenu\', function() {\r\n    clientactionsmenum" +
					"ouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if(!clien" +
					"tactionsmenumouseover) $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n" +
					"$(document).on(\'mouseover\', \'#clientactionsmenu > div\', function() {\r\n    clientaction" +
					"smenumouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#clientactionsmenu > div\'," +
					" function() {\r\n    clientactionsmenumouseover = false;\r\n    window.slatimeout = setTi" +
					"meout(function() {\r\n        if(!clientactionsmenumouseover) $(\'#clientactionsmenu\').fi" +
					"nd(\'div\').hide();\r\n    }, 500);\r\n});\r\n            \r\n$(document).on(\'mouseover\', \'#ticke" +
					"tchanges\', function(ev) {\r\n    ev.stopPropagation();\r\n    addfollowupmouseover = fal" +
					"se;\r\n    agentsmenuitemmouseover = false;\r\n    clientactionsmenumouseover = false;\r\n   " +
					" ticketchangesmouseover = true;\r\n    setpersonalmouseover = false;\r\n    $(\'#clientactio" +
					"nsmenu\').find(\'div\').hide();\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n    $(\'#agentsmenu" +
					"item\').find(\'div\').hide();\r\n    $(\'#setpersonal\').find(\'div\').hide();\r\n    $(this).find(" +
					"\' > div\').css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"margin-left\")) + \'" +
					"px\'));\r\n    $(this).find(\' > div\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$" +
					"(document).on(\'mouseleave\', \'#ticketchanges\', function() {\r\n    clientactionsmenumous" +
					"eover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if(!ticketcha" +
					"ngesmouseover) $(\'#ticketchanges\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n$(document).o" +
					"n(\'mouseover\', \'#ticketchanges > div\', function() {\r\n    ticketchangesmouseover = tru" +
					"e;\r\n});\r\n$(document).on(\'mouseleave\', \'#ticketchanges > div\', function() {\r\n    ticke" +
					"tchangesmouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if" +
					"(!ticketchangesmouseover) $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n" +
					"            \r\n$(document).on(\'mouseover\', \'#setpersonal\', function(ev) {\r\n    ev.stopPr" +
					"opagation();\r\n    addfollowupmouseover = false;\r\n    closeticketsmouseover = false;\r" +
					"\n    adjustslasmouseover = false;\r\n    agentsmenuitemmouseover = false;\r\n    clientac" +
					"tionsmenumouseover = false;\r\n    ticketchangesmouseover = false;\r\n    setpersonalmous" +
					"eover = true;\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n    $(\'#closetickets\').find(\'d" +
					"iv\').hide();\r\n    $(\'#adjustSLAs\').find(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find" +
					"(\'div\').hide();\r\n    $(\'#ticketchanges\').find(\'div\').hide();\r\n    $(\'#clientactionsmenu" +
					"\').find(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this).outerWidth() + " +
					"parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\'div\').show();\r\n    $" +
					"(this).find(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleave\', \'#setpersonal\', funct" +
					"ion() {\r\n    setpersonalmouseover = false;\r\n    window.slatimeout = setTimeout(functio" +
					"n() {\r\n        if(!setpersonalmouseover) $(\'#setpersonal\').find(\'div\').hide();\r\n    }, " +
					"500);\r\n});\r\n$(document).on(\'mouseover\', \'#setpersonal > div\', function() {\r\n    setper" +
					"sonalmouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#setpersonal > div\', functio" +
					"n() {\r\n    setpersonalmouseover = false;\r\n    window.slatimeout = setTimeout(function() " +
					"{\r\n        if(!setpersonalmouseover) $(\'#setpersonal\').find(\'div\').hide();\r\n    }, 500)" +
					";\r\n});\r\n            \r\n/* end arrow menu */\r\n\r\nvar down = false;\r\n$(document).mousedow" +
					"n(function() {\r\n    down = true;\r\n}).mouseup(function() {\r\n    down = false;  \r\n});\r\n$" +
					"(document).mousemove(function(e){\r\n    if(down) shuvtabs = 0;\r\n    else if(e.clientX" +
					" < 30 && e.clientY > 70 && e.clientY < 100) shuvtabs = -1;\r\n    else if(($(window).wi" +
					"dth() - e.clientX) < 30 && e.clientY > 70 && e.clientY < 100) shuvtabs = 1;\r\n    else s" +
					"huvtabs = 0;\r\n    if(shuvtabs == 1 || shuvtabs == -1) movetab();\r\n});\r\n$(document).mous" +
					"eout(function() {\r\n    shuvtabs = 0;\r\n});\r\n            \r\nfunction movetab() {\r\n    if(" +
					"$(\'#tickettabs li\').length > 0){\r\n        if(shuvtabs == 1 && $(\'#tickettabs li:last\')" +
					".offset().left + $(\'#tickettabs li:last\').width() > $(window).width()) {\r\n            $" +
					"(\'#tickettabs\').css(\'margin-left\', parseInt($(\'#tickettabs\').css(\'margin-left\')) - 2 + " +
					"\'px\');\r\n        }\r\n        else if(shuvtabs == -1 && $(\'#tickettabs li:first-child\').o" +
					"ffset().left < 0) {\r\n            $(\'#tickettabs\').css(\'margin-left\', parseInt($(\'#tick" +
					"ettabs\').css(\'margin-left\')) + 2 + \'px\');\r\n        }\r\n    }\r\n    if(shuvtabs == 1 ||" +
					" shuvtabs == -1) setTimeout(movetab, 45);\r\n}\r\n\r\n$(document).on(\'click\', \'.editfield:ch" +
					"eckbox\', function() {\r\n    var id = $(this).attr(\"name\").split(\'_\')[1];\r\n    $(this" +
					").parent().find(\"[name=\'c_\"+id+\"\']\").val($(this).prop(\'checked\') ? 1 : 0);\r\n});\r\n$(docu" +
					"ment).on(\'click\', \'.customfield label.checkboxLbl\', function() {\r\n    var element = " +
					"$(this).parent().next().find(\'input:checkbox\');\r\n    var id = element.attr(\"name\")." +
					"split(\'_\')[1];\r\n    element.parent().find(\"[name=\'c_\"+id+\"\']\").val(element.prop(\'chec" +
					"ked\') ? 1 : 0);\r\n});\r\n\r\n$(document).on(\'click\', \'#tickettabs a:first-child img\', func" +
					"tion(e) {\r\n    e.stopPropagation();\r\n    e.preventDefault();\r\n});\r\n            \r\n$(doc" +
					"ument).on(\'mouseover\', \'.closefiltertab, .closetab, .closingtab\', function() {\r\n    " +
					"$(this).find(\'img\').attr(\'src\', \'");
			
			// The mousemove handler just above sets shuvtabs to -1 when the pointer is within 30px
			// of the left edge and between 70 and 100px from the top, to 1 near the right edge,
			// and to 0 otherwise or while a button is held. movetab shifts the strip by 2px every
			// 45 ms, roughly 44px per second, while the last tab overflows the right edge or the
			// first tab sits left of 0. A mouseout resets shuvtabs to 0, which ends the loop.
			// Checkbox clicks copy the checked state into the hidden c_ input as 1 or 0.
			@__w.Write(LS.General.PathPrefix());
			
			// The hover image for close icons switches to closesmall.png on mouseover and back to
			// close.png on mouseout.
			@__w.Write("images/closesmall.png\'); \r\n});\r\n$(document).on(\'mouseout\', \'.closefiltertab, .closet" +
					"ab, .closingtab\', function() {\r\n    $(this).find(\'img\').attr(\'src\', \'");
			
			@__w.Write(LS.General.PathPrefix());
			
			@__w.Write("images/close.png\'); \r\n});\r\n            \r\n");
			
			// The dashboard hover panel is written only for agent requests.
			if ("1" == Request["agent"]) { 
			
			// On hover, #hddashboardtabdiv is placed 20px below the tab and hidden again if its
			// table has no body rows. Otherwise its first child is sized to the next sibling's
			// width and height plus 16 and takes the background colour of #underactionsbar.
			// Leaving the tab or the panel starts a 500 ms timer that hides the panel unless the
			// pointer has moved back onto either one.
			@__w.Write("\r\n    var dashboardhover = false;\r\n    $(document).on(\'mouseover\', \'#hddashboardtab" +
					"\', function() {\r\n        dashboardhover = true;\r\n        $(\'#hddashboardtabdiv\')." +
					"css({\'top\': $(\'#hddashboardtab\').offset().top + 20 + \'px\'}).show();\r\n        if($" +
					"(\'#hddashboardtabdivtbl tbody tr\').length == 0) $(\'#hddashboardtabdiv\').hide();\r\n     " +
					"   else $(\'#hddashboardtabdiv > div:first-child\').css({\'width\': $(\'#hddashboardtabdiv" +
					" > div:first-child\').next().width() + 16 + \'px\', \'height\': $(\'#hddashboardtabdiv > di" +
					"v:first-child\').next().height() + 16 + \'px\', \'background-color\': $(\'#underactionsbar" +
					"\').css(\'background-color\')});\r\n    });\r\n    $(document).on(\'mouseover\', \'#hddashboa" +
					"rdtabdiv\', function () {\r\n        dashboardhover = true;\r\n    });\r\n    $(document).o" +
					"n(\'mouseout\', \'#hddashboardtabdiv\', function () {\r\n        dashboardhover = false;\r" +
					"\n        setTimeout(function () {\r\n            if(!dashboardhover) $(\'#hddashboardtab" +
					"div\').hide();\r\n        }, 500);\r\n    });\r\n    $(document).on(\'mouseout\', \'#hddashboardt" +
					"ab\', function() {\r\n        dashboardhover = false;\r\n        setTimeout(function () {\r" +
					"\n            if(!dashboardhover) $(\'#hddashboardtabdiv\').hide();\r\n        }, 500);\r\n  " +
					"  });\r\n");
			
			} 
			
			// removeTicketNotification and removeUnassigned remove the row with the matching
			// data-tid and reduce the counter read from the span by one, but only when such a row
			// exists. A counter of 3 becomes 2. A counter of 1 becomes 0, which calls the disable
			// function to hide the counter, add a placeholder row and switch the icon to its grey
			// image.
			@__w.Write(" \r\n\r\nfunction removeTicketNotification(ticketid) {\r\n    var notification = $(\"#" +
					"notificationsdiv table tr[data-tid=\'\"+ticketid+\"\']\");\r\n    if(notification.length" +
					" > 0) {\r\n        notification.remove();\r\n        var count = parseInt($(\".notificat" +
					"ions span\").html());\r\n        $(\".notifications span\").html(count - 1);\r\n        if" +
					"(count - 1 <= 0) {\r\n            disableNotifications(); \r\n        }\r\n    }\r\n}\r\n         " +
					"               \r\nfunction removeUnassigned(ticketid) {\r\n    var unassigned = $(\"#un" +
					"assignedtickets table tr[data-tid=\'\"+ticketid+\"\']\");\r\n    if(unassigned.length > 0) {" +
					"\r\n        unassigned.remove();\r\n        var count = parseInt($(\".unassignedtickets" +
					" span\").html());\r\n        $(\".unassignedtickets span\").html(count - 1);\r\n        if" +
					"(count - 1 <= 0) {\r\n            disableUnassinged(); \r\n        }\r\n    }\r\n}\r\n\r\nfunction" +
					" disableNotifications() {\r\n    $(\'#notifications span\').hide();\r\n    $(\'#notifica" +
					"tionsdiv table tbody\').append(\'<tr><td style=\"padding-left:5px\"><div>");
			
			@__w.Write(LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.HTML));
			
			@__w.Write(".</div><\\/td><\\/tr>\');\r\n    $(\'#notifications a img\').attr(\'src\', \'");
			
			@__w.Write(LS.General.PathPrefix());
			
			@__w.Write("images/bell_grey.png\');\r\n}\r\n        \r\nfunction disableUnassinged() {\r\n    $(\'#unass" +
					"ignedtickets span\').hide();\r\n    $(\'#unassignedticketsdiv table tbody\').append(\'<t" +
					"r><td style=\"padding-left:5px\">");
			
			// The LS.Tr.Do result is passed through JavaScriptStringEncode because it lands inside
			// a single-quoted script string.
			@__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("No Unassigned Tickets", LS.Tr.TranslationEncoding.TEXT)));
			
			@__w.Write(".<\\/td><\\/tr>\');\r\n    $(\'#unassignedtickets a img\').attr(\'src\', \'");
			
			@__w.Write(LS.General.PathPrefix());
			
			// removeEventNotification follows the same count-down for event reminders.
			// disableEventReminders keeps #eventreminders visible while any table row remains, and
			// otherwise hides it and its panel. Unless window.websiteaccess is set, unselected
			// tabs take the selected colours on hover and get their own colours back on mouseout.
			// Changing #ttype reloads the custom fields for window.hdticketid when it is non-zero,
			// and for ticket 0 otherwise.
			@__w.Write("images/star_grey.png\');\r\n}\r\n\r\nfunction removeEventNotification(eventid) {\r\n    var n" +
					"otification = $(\"#eventreminders table tr.eventInfo[data-id=\'\"+eventid+\"\']\");\r\n    " +
					"if(notification.length > 0) {\r\n        notification.remove();\r\n        var count = " +
					"parseInt($(\".eventreminders span\").html());\r\n        $(\".eventreminders span\").htm" +
					"l(count - 1);\r\n        if(count - 1 <= 0) {\r\n            disableEventReminders(); \r" +
					"\n        }\r\n    }\r\n}\r\n        \r\nfunction disableEventReminders() {\r\n   if($(\'#eventr" +
					"emindersdiv table tr\').length > 0) $(\'#eventreminders\').css(\'visibility\', \'\');\r\n  " +
					"  else {\r\n        $(\'#eventreminders\').css(\'visibility\', \'hidden\');\r\n        $(\'#ev" +
					"ent" +
					"remindersdiv\').hide();\r\n    }\r\n}\r\n\r\nif(!window.websiteaccess)\r\n{\r\n    $(document).on(\'" +
					"mouseover\', \'.notselectedtab a\', function() {\r\n        $(this).parent().css(\'backgro" +
					"und-color\', window.selectedtabcolor);\r\n        $(this).css(\'color\', window.selectedtab" +
					"text);\r\n    });\r\n    $(document).on(\'mouseout\', \'.notselectedtab a\', function() {\r\n       " +
					" $(this).parent().css(\'background-color\', window.tabcolor);\r\n        $(this).css(\'col" +
					"or\', window.tabtext);\r\n    });\r\n}\r\n\r\n$(document).on(\'change\', \'#newticketfrm #ttype\'," +
					" function () {\r\n    if(window.hdticketid != 0) {\r\n        setCustomFields(window.hdtic" +
					"ketid,undefined,$(this).val());\r\n    }else {\r\n        setCustomFields(0,undefined,$(t" +
					"his).val());\r\n    }   \r\n});\r\n\r\n$(document).on(\'click\', \'#singlefollowup a\', function(" +
					"e) {\r\n    e.preventDefault();\r\n});");
		}
        
        /// <summary>
        /// DebuggerNonUserCode lets a debugger step over this method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_helpdesk_master_js_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns the same fixed integer for every instance and every call.
            return -1889826767;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates to Page.ProcessRequest, which runs the page lifecycle and, through the
            // render delegate, writes the script to the response.
            base.ProcessRequest(context);
        }
    }
}
