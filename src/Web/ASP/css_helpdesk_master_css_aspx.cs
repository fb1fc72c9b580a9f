/*
 * Serves a stylesheet for the help desk layout as an ASP.NET page whose render step writes CSS
 * text instead of markup. The first instance stores a dependency on the page's own virtual path in
 * static fields. On each request, FrameworkInitialize configures the page, installs
 * __Render__control1 as the render delegate and attaches that stored dependency. When rendering,
 * the method sets a text/css content type and a cache lifetime. It then writes fixed CSS,
 * interleaved with fragments chosen per request from the customheader, aa and agent values, plus
 * an image URL built from LS.General.PathPrefix().
 */
namespace ASP {
    using System;
    using System.Web.Profile;
    
    
    /// <summary>
    /// Implementing IReadOnlySessionState tells ASP.NET this handler needs session state only for
    /// reading. Such requests do not take the session's exclusive write lock, so several of them
    /// from one session can run at once.
    /// </summary>
    public class css_helpdesk_master_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has filled __fileDependencies. Being static, it is
        /// shared by every instance of this page in the application domain.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the dependency list built in the constructor and passed to
        /// AddWrappedFileDependencies in every FrameworkInitialize. It is typed as object because
        /// the code only hands it back to the framework.
        /// </summary>
        private static object __fileDependencies;
        
        public css_helpdesk_master_css_aspx() {
            // Set on every instance, because the path is per-object state while the dependency
            // list below is shared.
            this.AppRelativeVirtualPath = "~/css/helpdesk.master.css.aspx";
            // Only the first construction enters this block. Later instances skip it and reuse the
            // static value, so the list is not rebuilt for each request.
            if ((__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                // The single dependency is the page's own virtual path.
                dependencies[0] = "~/css/helpdesk.master.css.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// The cast yields null for a null profile and throws InvalidCastException for a profile of
        /// any type other than DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops ASP.NET from binding methods such as Page_Load to page events by
        /// their names.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Same cast rule as Profile: null stays null, and an application object of another type
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize before rendering. It sets UTF-8 output, turns off view
        /// state and event validation, applies culture settings and hands rendering to
        /// __Render__control1.
        /// </summary>
        private void __BuildControlTree(css_helpdesk_master_css_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Once a render delegate is set, the page's output comes from that method rather than
            // from rendering child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole response body in call order. Within each CSS block the declarations
        /// appear in the order of the Write calls, so where one property is written twice, the
        /// later value wins in the browser.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 2 "css/helpdesk.master.css.aspx"
 
	// Sets the content type through the current context's response before any body text is
	// written.
	System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
	// Response.Expires is measured in minutes: 10080 / 60 / 24 = 7, so clients may cache this
	// stylesheet for seven days.
	Response.Expires = 10080;

            
            #line default
            #line hidden
__w.Write("\r\n\r\na {\r\n    border:none;\r\n    outline:none;\r\n}\r\n\r\n\r\n#hdcontent \r\n{\r\n    ");
            
#line 12 "css/helpdesk.master.css.aspx"
// Request[name] searches the query string, form, cookies and server variables, and returns null
// when nothing is found. Since null == "1" is false, a missing value takes the else branch. Either
// customheader=1 or aa=1 selects the taller header, making the content margin 134px instead of
// 102px, which is 32px more.
if (Request["customheader"] == "1" || Request["aa"] == "1") {
            
            #line default
            #line hidden
__w.Write("\r\n        margin-top: 134px;\r\n    ");
            
#line 15 "css/helpdesk.master.css.aspx"
}
            else {
            
            #line default
            #line hidden
__w.Write("\r\n        margin-top: 102px;\r\n    ");
            
#line 18 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n    height: 100%;\r\n    margin-left: 201px;\r\n    overflow: auto;\r\n}\r\n            \r\n#hdMenuLeft \r\n{\r\n    border-right: 1px solid #B6B6B6;\r\n    height: 100%;\r\n    left: 0;\r\n    position: fixed;\r\n    ");
            
#line 32 "css/helpdesk.master.css.aspx"
// Same test as for #hdcontent. The fixed left menu's top, 134px or 102px, matches the content's
// margin-top above, so menu and content begin at the same height.
if (Request["customheader"] == "1" || Request["aa"] == "1") {
            
            #line default
            #line hidden
__w.Write("\r\n        top: 134px;\r\n    ");
            
#line 35 "css/helpdesk.master.css.aspx"
}
            else {
            
            #line default
            #line hidden
__w.Write("\r\n        top: 102px;\r\n    ");
            
#line 38 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n    width: 200px;\r\n    background-color: #ffffff;\r\n    z-index: 80;\r\n}\r\n            \r\n#MainContent_hdmenubar\r\n{\r\n    ");
            
#line 48 "css/helpdesk.master.css.aspx"
// The same 32px shift for the menu bar: 70px with the taller header, 38px otherwise.
if (Request["customheader"] == "1" || Request["aa"] == "1") {
            
            #line default
            #line hidden
__w.Write("\r\n        top: 70px;\r\n    ");
            
#line 51 "css/helpdesk.master.css.aspx"
}
            else {
            
            #line default
            #line hidden
__w.Write("\r\n        top: 38px; \r\n    ");
            
#line 54 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n        height: 25px;\r\n}\r\n\r\n#fastactionsbar \r\n{\r\n    height: 35px; \r\n    width: 100%; \r\n    box-shadow: -1px 1px 2px 0 #CCCCCC;\r\n    *border-bottom: dotted 1px #cccccc;\r\n    position: fixed;\r\n    ");
            
#line 67 "css/helpdesk.master.css.aspx"
// The same shift for the fixed action bar: 98px versus 66px. With its 35px height, the bar ends at
// 133px or 101px, one pixel above the 134px or 102px where the content starts.
if (Request["customheader"] == "1" || Request["aa"] == "1") {
            
            #line default
            #line hidden
__w.Write("\r\n        top: 98px;\r\n    ");
            
#line 70 "css/helpdesk.master.css.aspx"
}
            else {
            
            #line default
            #line hidden
__w.Write("\r\n        top: 66px;\r\n    ");
            
#line 73 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n    left: 0px;\r\n    z-index: 90;\r\n    background-color: #FFFFFF;\r\n    border-bottom: 1px solid #CCCCCC;\r\n}\r\n#underactionsbar \r\n{\r\n    height: 1px;\r\n    margin-bottom: 4px;\r\n    width: 100%;\r\n}\r\n#fastactionsbar a.prevbtn, #fastactionsbar a.nextbtn\r\n{\r\n    color: #080808;\r\n}\r\n            \r\n#kbcategoriesleft tr td div \r\n{\r\n    padding: 5px; \r\n}\r\n#ticketactions, #sortbtn, #ticketoptions\r\n{\r\n    cursor: pointer;   \r\n}\r\n#ticketactionslist, #sortlist, #ticketoptions ul, #pagealterfollowup ul\r\n{\r\n    display: none;  \r\n    list-style: none;\r\n    box-shadow: 0 4px 8px #888888;\r\n    background-color: white;\r\n    position: absolute;\r\n    top: 13px;\r\n    *top: 23px;\r\n    padding: 0;\r\n    border: solid 1px #b6b6b6; \r\n    border-top: none;\r\n}\r\n#ticketoptions ul li ul \r\n{\r\n    *left: 12px; \r\n    *top: 13px;  \r\n}\r\n#ticketactionslist li ul\r\n{  \r\n    list-style: none;\r\n    box-shadow: 0 4px 8px #888888;\r\n    background-color: white;\r\n    position: absolute;\r\n    padding: 0;\r\n    border: solid 1px #b6b6b6; \r\n    border-top: none;\r\n}\r\n#ticketactionslist li, #ticketoptions ul li, #pagealterfollowup ul li\r\n{\r\n    padding: 8px 10px; \r\n    margin: 0px 2px;  \r\n    white-space: nowrap;\r\n    color: black;\r\n    text-align: left;\r\n    padding-right: 30px;\r\n}\r\n\r\n#stateMenu {\r\n    overflow-y: auto;\r\n    max-height: 500px;\r\n}\r\n\r\n#sortlist li \r\n{\r\n    padding: 8px 6px; \r\n    white-space: nowrap;\r\n    color: black;\r\n    text-align: left;\r\n}\r\n            \r\n#addfollowup ul li \r\n{\r\n    width: 160px;   \r\n}\r\n#ticketoptions ul li A:hover, #singlefollowup ul li:hover\r\n{\r\n    text-decoration: none;\r\n}\r\n#flagoptions li \r\n{\r\n    width: 80px;   \r\n}\r\n#ticketactionslist li img, #sortlist li img, #ticketoptions ul li img, #pagealterfollowup ul li img\r\n{\r\n    margin-right: 5px;   \r\n}\r\n#ticketactionslist li img, #ticketactionslist li span, #sortlist li span, #sortlist li img, #ticketoptions ul li img, #ticketoptions ul li span, #pagealterfollowup ul li span, #pagealterfollowup ul li img\r\n{\r\n    max-width: 185px;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}\r\n#ticketactionslist li:hover, #sortlist li:hover, #ticketoptions ul li:hover, #pagealterfollowup ul li:hover\r\n{\r\n        background-color: whitesmoke;   \r\n}\r\n#ticketactionslist li:active:not(.arrowmenu), #sortlist li:active, #ticketoptions ul li:active:not(.arrowmenu)\r\n{\r\n    color: black;\r\n    background-color: #aaa;   \r\n}\r\n.menubar {\r\n    position: fixed;\r\n    ");
            
#line 270 "css/helpdesk.master.css.aspx"
// Only aa changes the .menubar rule; customheader has no effect here. With aa=1 the bar is white
// and 41px tall. Otherwise it is 23px tall with no background image. Both branches write z-index
// 90.
if (Request["aa"] == "1") {
            
            #line default
            #line hidden
__w.Write("\r\n        background-color: #ffffff;\r\n        z-index: 90;\r\n        height: 41px;\r\n    ");
            
#line 275 "css/helpdesk.master.css.aspx"
}
            else {
            
            #line default
            #line hidden
__w.Write("\r\n        z-index: 90;\r\n        background-image: none;\r\n        height: 23px;\r\n    ");
            
#line 280 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n\r\n    left: 0px;\r\n}\r\n                 \r\n.newmessagesdiv\r\n{\r\n    position: absolute;\r\n    ");
            
#line 287 "css/helpdesk.master.css.aspx"
// Also keyed on aa alone. The new-messages badge sits at right -8px, top 10px when aa=1, and at
// right -5px, top 18px otherwise.
if (Request["aa"] == "1") {
            
            #line default
            #line hidden
__w.Write("\r\n        right: -8px;\r\n        top: 10px;\r\n    ");
            
#line 292 "css/helpdesk.master.css.aspx"
}
            else {
            
            #line default
            #line hidden
__w.Write("\r\n        right: -5px;\r\n        top: 18px;  \r\n    ");
            
#line 297 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n}\r\n            \r\na.disabled {\r\n    color: grey;             \r\n}\r\na.disabled:hover {\r\n    color: grey;\r\n    text-decoration: none;\r\n    cursor: auto;\r\n}\r\n            \r\n#sortlist {\r\n    padding-left: 5px;    \r\n}\r\n            \r\n#sortlist li \r\n{\r\n    padding-left: 20px;\r\n}\r\n#sortlist li.active\r\n{\r\n    background-image:url('");
            
#line 320 "css/helpdesk.master.css.aspx"
 // Whatever string the prefix call returns is written directly before images/hand.png inside
 // url('...'), so the image URL is the two joined together.
 __w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
__w.Write("images/hand.png');\r\n    background-repeat:no-repeat;\r\n    background-position:left center;\r\n}\r\n#configtable #kbsearchbtnleft:hover \r\n{\r\n    color: #333;\r\n    text-decoration: none;\r\n}\r\n.ui-timepicker-rtl dl dd { margin: 0 65px 10px 10px; }\r\n            \r\n#hdtitle:hover \r\n{\r\n    text-decoration: none;   \r\n}\r\n\r\n/* default left menu filters */\r\n            \r\n.filtercategory {\r\n    background: whitesmoke;\r\n    padding: 3px 7px;\r\n    border-radius: 3px;\r\n    margin: 3px 5px 5px 10px;\r\n    border: 1px solid rgb(213, 213, 213);\r\n}\r\n            \r\n#hdMenuLeft dt\r\n{\r\n    font-weight: bold;\r\n    cursor: pointer;\r\n}\r\n#hdMenuLeft dd\r\n{\r\n    margin-left: 5px;\r\n    margin-bottom: 15px;\r\n    -webkit-user-select: none; /* Chrome/Safari */        \r\n    -moz-user-select: none; /* Firefox */\r\n    -ms-user-select: none; /* IE10+ */\r\n}\r\n#hdMenuLeft dd ul \r\n{\r\n    padding: 0px;\r\n    list-style: none;   \r\n}\r\n#ticketfilters dd ul\r\n{\r\n    margin: 0;\r\n}\r\n#ticketfilters dd ul#agentfilters, #ticketfilters dd ul#clientfilters \r\n{\r\n    margin-left: 2px;\r\n    margin-bottom: 5px;\r\n}\r\n#hdMenuLeft dd label {\r\n    display: block;\r\n    margin-bottom: 5px;\r\n    font-weight: bold;\r\n}\r\n#hdMenuLeft dd input {\r\n    vertical-align: bottom;\r\n    top: -1px;\r\n    *overflow: hidden;\r\n}\r\n#ticketfilters input[type='text'] {\r\n    font-size: 11px; \r\n}\r\n\r\n#selectcustomfilter span\r\n{\r\n\t");
            
#line 434 "css/helpdesk.master.css.aspx"
// With agent=1 the custom filter spans get a pointer cursor. For any other value, including a
// missing one, this block is written with no declarations.
if (Request["agent"] == "1") {
            
            #line default
            #line hidden
__w.Write("\r\n\t\tcursor: pointer;\r\n\t");
            
#line 436 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n}\r\n\r\n#selectcustomfilter > div\r\n{\r\n    position: absolute; \r\n    top: 26px; \r\n    left: 291px; \r\n    ");
            
#line 442 "css/helpdesk.master.css.aspx"
// For any value other than agent=1, left: 164px is written after left: 291px in the same block.
// The later declaration wins, so non-agents get 164px and agents keep 291px.
if (Request["agent"] != "1") {
            
            #line default
            #line hidden
__w.Write("left: 164px;");
            
#line 442 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n    background-color: white; \r\n    padding: 5px;\r\n    border-radius: 0px 0px 5px 5px;\r\n    box-shadow: 0 4px 8px #888888;\r\n    border: solid 1px #b6b6b6; \r\n    border-top: none;\r\n}\r\n\r\n");
            
#line 450 "css/helpdesk.master.css.aspx"
// Also for non-agents, a separate rule sets the same 164px with !important. That value then holds
// over any later left declaration for this selector that is not marked important.
if (Request["agent"] != "1") {
            
            #line default
            #line hidden
__w.Write("\r\n\t#selectcustomfilter > div\r\n\t{\r\n\t\tleft: 164px !important;\r\n\t}\r\n");
            
#line 456 "css/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
__w.Write("\r\n            \r\n#selectcustomfilter > div ul li\r\n{\r\n    padding: 5px;\r\n    color: #000000;\r\n    cursor: pointer;\r\n    text-align: left;\r\n    word-wrap: normal;\r\n    white-space: nowrap;\r\n}\r\n            \r\n#selectcustomfilter > div ul li:hover\r\n{\r\n    background-color: whitesmoke;\r\n}\r\n\r\n#agentslist, #clientslist\r\n{\r\n    list-style: none;\r\n    font-size: 11px;\r\n    border: solid 1px lightgrey;\r\n    border-top: none;\r\n    width: 110px;\r\n    display: none;\r\n    position: absolute;\r\n    background-color: white;\r\n    overflow-y: auto;\r\n    z-index: 100;\r\n    left: 0px;\r\n    overflow: hidden;  \r\n}\r\n#agentslist li, #clientslist li\r\n{\r\n    margin-left: 3px;\r\n    cursor: pointer;\r\n    word-wrap: break-word;\r\n    display: none;\r\n    margin-top: 1px;\r\n}\r\n#statusfilters > li, #priorityfilters > li {\r\n    margin-bottom: 6px;\r\n}\r\n#statusfilters\r\n{\r\n    margin-top:10px;\r\n}\r\n#statusfilters tr\r\n{\r\n    height:26px;\r\n}\r\n#tickettabs \r\n{\r\n    float: left;\r\n    width: 9999px;\r\n    list-style: none;\r\n    margin: 0px;\r\n    padding: 0px;\r\n}\r\n#tickettabs li \r\n{\r\n    float: left;\r\n}\r\n            \r\n#tickettabs div.selectedtab a:hover\r\n{\r\n    text-decoration: none;   \r\n}\r\n#tickettabs li div.notselectedtab > a > img, a.selecttab > img {\r\n    padding-right: 3px;\r\n}\r\n            \r\n#relatedkb\r\n{\r\n    padding: 0px;\r\n    list-style: none;   \r\n    margin-top: 0px;\r\n    overflow-x: hidden;\r\n    overflow-y: auto;\r\n    height: 150px;\r\n    width: 151px;\r\n    margin-top: 10px;\r\n    margin-left: 0px;\r\n    margin-top: 164px;\r\n    position: fixed;\r\n    top: 0;\r\n    left: 0;\r\n}\r\n#relatedkb li\r\n{\r\n    border-bottom: solid 1px #ddd; \r\n    height: 28px;\r\n    padding: 5px;\r\n    width: 141px;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    white-space: normal;\r\n    font-size: 11px;\r\n    cursor: pointer;\r\n                \r\n    -ms-word-break: break-all;\r\n    word-break: break-all;\r\n    word-break: break-word;\r\n    -webkit-hyphens: auto;\r\n    -moz-hyphens: auto;\r\n    hyphens: auto;  \r\n}\r\n#relatedkb li:hover\r\n{\r\n    background-color: #F5F5F5;\r\n}\r\n#relatedkb li a\r\n{\r\n    height: 28px;\r\n    width: 100px;\r\n    text-overflow: \"...\";\r\n    word-wrap: break-word;\r\n    white-space: pre;\r\n    float: left;\r\n}\r\n#relatedkb li div\r\n{\r\n    float: left;\r\n    width: 22px;\r\n}\r\n#relatedkb li a:hover\r\n{\r\n    color: black;\r\n}\r\n#relatedkb li span\r\n{\r\n    float: left;\r\n}\r\n            \r\na \r\n{\r\n    cursor: pointer;   \r\n}\r\n\r\n          \r\n#ticketoptions ul li a\r\n{\r\n    color: black;\r\n}\r\npre { overflow: auto; width: 850px; white-space: pre-wrap; }\r\n            \r\n#sendmessage:hover, #savenewticket:hover \r\n{\r\n    box-shadow: 0px 0px 1px #DEDEDE inset,1px 1px 3px rgb(116, 116, 116);  \r\n}\r\n#sendmessage:active, #savenewticket:active \r\n{\r\n    box-shadow: 1px 1px 1px #333 inset;   \r\n}\r\n            \r\n.menuleftevent\r\n{\r\n    word-wrap: break-word;\r\n    white-space: nowrap !important;\r\n    overflow: hidden;    \r\n}\r\n            \r\n.filterselectall \r\n{\r\n    float: right;\r\n    display: none;\r\n    margin-right: 3px;\r\n    font-size: 10px;\r\n    *margin-top: -10px;\r\n    *float: none;\r\n    *margin-left: 10px;\r\n}\r\n#selectcustomfilter ul li \r\n{\r\n    position: relative;   \r\n}\r\n#selectcustomfilter ul li a \r\n{\r\n    -moz-border-bottom-colors: none;\r\n    -moz-border-left-colors: none;\r\n    -moz-border-right-colors: none;\r\n    -moz-border-top-colors: none;\r\n    background-color: #f5f5f5;\r\n    background-image: -moz-linear-gradient(center top , #ffffff, #e6e6e6);\r\n    background-repeat: repeat-x;\r\n    border-color: #cccccc #cccccc #bbbbbb;\r\n    border-image: none;\r\n    border-radius: 4px;\r\n    border-style: solid;\r\n    border-width: 1px;\r\n    box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);\r\n    color: #333333;\r\n    display: inline-block;\r\n    font-size: 12px;\r\n    margin-bottom: 0;\r\n    outline: medium none !important;\r\n    text-align: center;\r\n    text-shadow: 0 1px 1px rgba(255, 255, 255, 0.75);\r\n    vertical-align: middle;\r\n    position: absolute;\r\n    right: 0px;\r\n    top: 2px;\r\n    line-height: 10px;\r\n    padding: 2px 5px 1px;\r\n}\r\n#selectcustomfilter ul li a:focus {\r\n    outline: medium none !important;\r\n    outline: thin dotted #333333;\r\n    outline-offset: -2px;\r\n}\r\n#selectcustomfilter ul li a:hover, #selectcustomfilter ul li a:active, #selectcustomfilter ul li a.active, #selectcustomfilter ul li a.disabled, #selectcustomfilter ul li a[disabled] {\r\n    -moz-transition: background-position 0.1s linear 0s;\r\n    background-color: #E6E6E6;\r\n    background-position: 0 -15px;\r\n    color: #333333;\r\n    text-decoration: none;\r\n}\r\n#selectcustomfilter ul li a.active, #selectcustomfilter ul li a:active {\r\n    background-color: #E6E6E6;\r\n    background-image: none;\r\n    box-shadow: 0 2px 4px rgba(0, 0, 0, 0.15) inset, 0 1px 2px rgba(0, 0, 0, 0.05);\r\n    outline: 0 none;\r\n}\r\n            \r\n.errTooltip {\r\n    color: tomato;\r\n    border: none;\r\n    font-size: 13px;\r\n    font-weight: bold;\r\n    box-shadow: 1px 1px 3px rgb(148, 148, 148);\r\n    border-radius: 3px;\r\n}\r\n            \r\n.filtercatfilled {\r\n    position: absolute;\r\n    left: -13px;\r\n    top: -13px;\r\n}\r\n#filtersdiv {\r\n    box-shadow: inset 0 20px 20px -25px #ccc;\r\n}\r\n#tickettabs.ui-sortable li.filtertab a:first-child img {\r\n    cursor: move;\r\n}\r\n            \r\n.multiselect\r\n{\r\n    border: 1px solid #CFCFCF;\r\n    border-radius: 3px;\r\n    width: 252px;\r\n    border-spacing: 0px;\r\n    display: inline-table;\r\n    box-shadow: 1px 1px 2px rgb(175, 175, 175);\r\n}\r\n            \r\n.multiselect td\r\n{\r\n    padding: 2px 3px;\r\n    cursor: pointer;\r\n}\r\n            \r\n.multiselect .checked\r\n{\r\n    background: #D5E4FF;\r\n}\r\n#hddashboardtabdiv {\r\n    z-index: 95;\r\n    border: 0 none;\r\n    border-radius: 5px;\r\n    line-height: 16px;\r\n    outline: 0 none;\r\n    overflow: hidden;\r\n    padding: 8px;\r\n    position: absolute;\r\n    top: 0px;\r\n    left: 0px;\r\n    background-color: #181818;\r\n}\r\n#hddashboardtabdiv > div:nth-child(1) {\r\n    zoom: 1;\r\n\tposition: absolute;\r\n\ttop: 0px;\r\n\tleft: 0px;\r\n\tz-index: 95;\r\n\tfilter: alpha(opacity=50);\r\n    opacity: 0.6;\r\n}\r\n#hddashboardtabdiv > div:nth-child(2) {\r\n    float: left;\r\n    z-index: 96;\r\n    position: relative;\r\n    background-color: white;\r\n}\r\n#tickettabs li > div {\r\n    float: left;\r\n}\r\n#tickettabs .selectedtab, #tickettabs .notselectedtab {\r\n    height:18px;\r\n}\r\n#hdMenuLeft > table > tbody > tr {\r\n    height: 29px;\r\n}\r\n.agentstatusicon {\r\n    position: absolute;\r\n    top: 24px;\r\n    left: 23px;\r\n    border: solid 1px #ffffff;\r\n    border-radius: 50px;\r\n    background-color: #ffffff;\r\n    border-radius: 20px;\r\n}\r\n.agentassignedcount {\r\n    background-color: #aaa;\r\n    position: absolute;\r\n    right: 7px;\r\n    top: 7px;\r\n    border-radius: 3px;\r\n    padding: 2px;\r\n    font-size: 12px;\r\n    color: white;\r\n    height: 14px;\r\n}\r\n.customfield .dropdown-menu li a {\r\n    max-width: 350px;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}");
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Runs before rendering. Base setup comes first, then __BuildControlTree configures the
        /// page and installs the render delegate, and finally the stored dependencies are attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Attaches the list built by the first constructor; every instance passes the same
            // static object.
            this.AddWrappedFileDependencies(__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant for this page type; nothing at run time changes it.
        /// </summary>
        public override int GetTypeHashCode() {
            return 625986352;
        }
        
        /// <summary>
        /// Passes the call unchanged to Page.ProcessRequest, which runs the page lifecycle that
        /// ends in __Render__control1.
        /// </summary>
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
