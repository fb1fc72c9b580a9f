/*
 * Builds and renders the shared frame of the asset detail pages as a master page nested in
 * ~/main.master, filling that parent's HeadContent and MainContent areas. FrameworkInitialize
 * builds the control tree, which registers two templates. When the parent master instantiates
 * them, each template creates one nested placeholder (assethead or assetdetail), fills it from the
 * content page's matching template and hands rendering to a delegate. The head delegate writes
 * script and style tags and many inline jQuery handlers, then the content page's head markup. The
 * main delegate writes the left action menu, the asset header and tab bar, the content page's
 * detail markup, a scan footer and a polling script, reading request values and base-class data
 * such as DsAsset, Editing and Currentpage, which must be populated before rendering starts.
 */
using System.Collections.Generic;
using System.Linq;

namespace ASP
{
    /// <summary>
    /// Derives from the assetmaster base class, which supplies the data read while rendering
    /// (DsAsset, location, DsHost, MenuItems, the counters and flags); this class adds the two
    /// placeholders, their templates and the two render delegates on top of it.
    /// </summary>
    public class asset_master : global::assetmaster
    {
        
        /// <summary>
        /// Backing field for the content page's assethead template; __BuildControlassethead
        /// overwrites it from ContentTemplates whenever that dictionary exists, so a value set
        /// earlier through the property only survives when there is no ContentTemplates dictionary.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_assethead;
        
        /// <summary>
        /// Backing field for the assetdetail template, overwritten in __BuildControlassetdetail
        /// under the same rule as the assethead field.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_assetdetail;

        /// <summary>
        /// Static, so one value is shared by every instance in the application domain; the first
        /// constructor call sets it to true.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Runs when a page that uses this master is created, before FrameworkInitialize builds the
        /// tree; it sets the virtual path and declares which placeholder IDs content pages may
        /// fill.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_master()
        {
            // Relative URLs resolved by controls belonging to this master are based on this path,
            // so it has to match the master file's location under the site root.
            this.AppRelativeVirtualPath = "~/asset.master";
            // The check and assignment are not locked, so two instances created at the same moment
            // may both see false; the result is the same either way because only true is ever
            // written.
            if ((global::ASP.asset_master.__initialized == false))
            {
                global::ASP.asset_master.__initialized = true;
            }
            // Content pages may only target IDs registered here; a Content block whose
            // ContentPlaceHolderID is not in this list makes ASP.NET throw when the master is
            // applied. The same two strings are the keys later looked up in ContentTemplates.
            this.ContentPlaceHolders.Add("assethead");
            this.ContentPlaceHolders.Add("assetdetail");
        }

        /// <summary>
        /// TemplateInstance.Single tells the page parser the template is instantiated exactly once,
        /// which lets controls declared inside the content page's block be reached as fields.
        /// Setting the property only matters when the build method finds no ContentTemplates
        /// dictionary.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_assethead
        {
            get
            {
                return this.__Template_assethead;
            }
            set
            {
                this.__Template_assethead = value;
            }
        }

        /// <summary>
        /// Same contract as Template_assethead, for the placeholder that __RenderContent2 renders
        /// inside the #assetcontent cell.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_assetdetail
        {
            get
            {
                return this.__Template_assetdetail;
            }
            set
            {
                this.__Template_assetdetail = value;
            }
        }

        /// <summary>
        /// Creates the assethead placeholder, stores it in the base-class field of that name and
        /// fills it from the content page. It is reached only through __BuildControlContent1, i.e.
        /// when the parent master instantiates its HeadContent template.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassethead()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            // The field is set before the template is instantiated, so once the tree is built
            // other code can reach the placeholder through this.assethead.
            this.assethead = @__ctrl;
            // Binds the placeholder to this master as its template control, so path resolution
            // inside it is done relative to the master rather than to the page it ends up in.
            @__ctrl.TemplateControl = this;
            // The ID must equal the key looked up in ContentTemplates and the name registered in
            // the constructor, or the content page's block will not be found.
            @__ctrl.ID = "assethead";
            // ContentTemplates is null when no content templates were handed to the master; the
            // field then keeps its previous value instead of being cleared.
            if ((this.ContentTemplates != null))
            {
                this.__Template_assethead = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["assethead"]));
            }
            // With no template the placeholder stays empty, because this master declares no
            // default content for it.
            if ((this.__Template_assethead != null))
            {
                // Instantiates the content page's markup inside the placeholder, so the content
                // page's controls become its children and take part in the page lifecycle from
                // here on.
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_assethead);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Build callback for the parent's HeadContent template: the parent passes its own
        /// container as __ctrl, this adds the assethead placeholder as that container's first
        /// parsed child and routes rendering to __RenderContent1. The render delegate reads
        /// Controls[0], so nothing may be added to the container before the placeholder.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlassethead();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Going through IParserAccessor adds the placeholder the same way the page parser adds
            // declared controls, making it child 0 of the container.
            @__parser.AddParsedSubObject(@__ctrl1);
            // Once a render delegate is set, the container no longer renders its children on its
            // own; __RenderContent1 writes all literal markup itself and renders child 0
            // explicitly at the point where the content page's head markup belongs.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent1));
        }

        /// <summary>
        /// Writes everything this master adds to the parent's head area, in output order: the
        /// config script, the page icon, the inline CSS, the JSON helper script, one inline script
        /// whose handlers depend on request and asset state, and last the content page's assethead
        /// markup. Many handlers are written only when their server-side conditions hold, so
        /// different assets receive different scripts.
        /// </summary>
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n        <script src=\"");
            // PathPrefix is written in front of every site-relative URL in both render delegates,
            // so all scripts, images and links follow the same base path.
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/ConfigTable.js.aspx?");
            // The web version is used as the query string: when that value changes the URL
            // changes, so a copy cached under the old URL is not reused. It is HTML-encoded
            // because it sits inside an attribute value.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n\t    <link href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // assetimage is the page icon's file name, read from the base class and appended after
            // images/ without further encoding.
            __w.Write(assetimage);
            // The CSS covers the spinner, the three levels of hover popup menus (.menupopuptbl at
            // z-index 100, .menupopuptbl2 and .menupopuptbl3 at 101 so deeper levels stack on
            // top), the map pins and the left menu's inner div, whose height the resize handlers
            // below set from the window height.
            __w.Write("\" rel=\"icon\" type=\"image/png\" />\r\n        <style  type=\"text/css\">\r\n            body \r\n            {\r\n                background-color:#ffffff;\r\n            }\r\n            .ui-spinner {\r\n                display: inline-block;\r\n                overflow: hidden;\r\n                padding: 0;\r\n                position: relative;\r\n                vertical-align: middle;\r\n            }\r\n            .ui-spinner-input {\r\n                background: none repeat scroll 0 0 transparent;\r\n                border: medium none;\r\n                margin: 0.2em 22px 0.2em 0.4em;\r\n                padding: 0;\r\n                vertical-align: middle;\r\n            }\r\n            .ui-spinner-button {\r\n                cursor: default;\r\n                display: block;\r\n                font-size: 0.5em;\r\n                height: 50%;\r\n                margin: 0;\r\n                overflow: hidden;\r\n                padding: 0;\r\n                position: absolute;\r\n                right: 0;\r\n                text-align: center;\r\n                width: 16px;\r\n                z-index: 100;\r\n            }\r\n            .ui-spinner a.ui-spinner-button {\r\n                border-bottom: medium none;\r\n                border-right: medium none;\r\n                border-top: medium none;\r\n            }\r\n            .ui-spinner .ui-icon {\r\n                left: 0;\r\n                margin-top: -8px;\r\n                position: absolute;\r\n                top: 50%;\r\n            }\r\n            .ui-spinner-up {\r\n                top: 0;\r\n            }\r\n            .ui-spinner-down {\r\n                bottom: 0;\r\n            }\r\n            span.ui-spinner {\r\n                background: none repeat scroll 0 0 transparent;\r\n                background: white;\r\n            }\r\n            .ui-spinner .ui-icon-triangle-1-s {\r\n                background-position: -65px -16px;\r\n            }\r\n            .lef2 {\r\n                position: relative;\r\n            }\r\n            .menupopuptbl {\r\n                position: absolute;\r\n                left: -1px;\r\n                top: 24px;\r\n                background-color: #FDFDFC;\r\n                box-shadow: 2px 2px 3px #ccc;\r\n                border: solid 1px #ccc;\r\n                padding: 2px 3px 3px 3px;\r\n                z-index: 100;\r\n            }\r\n                .menupopuptbl tr td {\r\n                    border-bottom: 1px dotted #e1e1e1;\r\n                }\r\n\r\n            .menupopuptbl2 {\r\n                position: absolute;\r\n                left: 25px;\r\n                top: -3px;\r\n                background-color: #FDFDFC;\r\n                box-shadow: 2px 2px 3px #ccc;\r\n                border: solid 1px #ccc;\r\n                padding: 2px 3px 3px 3px;\r\n                z-index: 101;\r\n            }\r\n\r\n            .menupopuptbl3 {\r\n                position: absolute;\r\n                left: 23px;\r\n                top: -3px;\r\n                background-color: #FDFDFC;\r\n                box-shadow: 2px 2px 3px #ccc;\r\n                border: solid 1px #ccc;\r\n                padding: 2px 3px 3px 3px;\r\n                z-index: 101;\r\n            }\r\n\r\n            .menupopuptbl .popup:hover {\r\n                color: #ff6600 !important;\r\n            }\r\n\r\n            /* moved from asset page */\r\n\r\n            #userRelationsTable p \r\n            {\r\n                margin-top: 3px;\r\n                margin-bottom: 1px;\r\n            }\r\n            #hiddendiv {\r\n                z-index: 1100;\r\n                background-color: white;\r\n                padding: 7px;\r\n            }\r\n\r\n            .hidden {\r\n                display: none;\r\n            }\r\n\r\n            .last-child {\r\n                border-bottom: 1px solid grey;\r\n            }\r\n            #map\r\n            {\r\n                float: left;\r\n                position: relative;\r\n                width: 100%;\r\n            }\r\n            #map > div\r\n            {\r\n                    height: auto;\r\n                    margin: 2px;\r\n                    padding: 3px;\r\n                    z-index: 10;\r\n                    background:#121212;\r\n                    background:-webkit-gradient(linear, 0 0, 0 100%, from(#666666), to(#121212));\r\n                    background:-moz-linear-gradient(#666666, #121212);\r\n                    background:-o-linear-gradient(#666666, #121212);\r\n                    background:linear-gradient(#666666, #121212);\r\n                    border: 1px solid #555555;\r\n                }\r\n                    #map > div span, #map > div img\r\n                    {\r\n                        margin-right: 2px;\r\n                    }\r\n                #map a\r\n                {\r\n                    color: #ffffff;\r\n                }\r\n            .draggable\r\n            {\r\n                box-shadow: 7px 6px 8px #777777;\r\n                border-radius: 5px;\r\n            }\r\n                .draggable img\r\n                {\r\n                    cursor: pointer;\r\n                }\r\n            div.assetpin:after {\r\n                content:\"\";\r\n                position:absolute;\r\n                bottom:-15px; /* value = - border-top-width - border-bottom-width */\r\n                left:2px; /* controls horizontal position */\r\n                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n                border-style:solid;\r\n                border-color: #121212 transparent;\r\n                display:block;\r\n                width:0;\r\n            }\r\n            #userRelationsTable thead td\r\n            {\r\n                color: #333333;\r\n            }\r\n            #map > div.positionedasset:after\r\n            {\r\n                content:\"\";\r\n                position:absolute;\r\n                bottom:-14px; /* value = - border-top-width - border-bottom-width */\r\n                left:2px; /* controls horizontal position */\r\n                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n                border-style:solid;\r\n                border-color: #00333E transparent;\r\n                display:block;\r\n                width:0;\r\n            }\r\n            #map > div.positionedasset\r\n            {\r\n                height: auto;\r\n                margin: 2px;\r\n                padding: 3px;\r\n                z-index: 10;\r\n                background:#00333E;\r\n                background:-webkit-gradient(linear, 0 0, 0 100%, from(#0077ff), to(#00333E));\r\n                background:-moz-linear-gradient(#0077ff, #00333E);\r\n                background:-o-linear-gradient(#0077ff, #00333E);\r\n                background:linear-gradient(#0077ff, #00333E);\r\n                border: none;\r\n            }\r\n            .hiddenpin {\r\n                font-size:0px;\r\n                line-height:0;\r\n                margin:0;\r\n                padding:0;\r\n                height:0;\r\n            }\r\n\r\n            .dragimg {\r\n                vertical-align: middle;\r\n            }\r\n\r\n            #assetMenuLeft > div {\r\n                overflow-x: hidden;\r\n                overflow-y: auto;\r\n            }\r\n        </style>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/JSON2.js?");
            // The JSON2 script gets the same version query string as the config script above.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // Opens the single inline script block; every conditional write below adds or omits
            // handler code inside it, so the braces written in separate pieces have to stay
            // balanced across all branches.
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script type=\"text/javascript\">\r\n\r\n            ");
            // Request[...] searches the query string, form, cookies and server variables in that
            // order, so a 'new' value from any of them leaves out this whole block. It holds the
            // QR code, add-to-location and remove-location handlers, which all embed the current
            // asset's ID.
            if (Request["new"] == null)
            {
                __w.Write("\r\n            $(document).on('click', '#qrcode', function (e) {\r\n                e.preventDefault();\r\n                var tmprow = new Array();\r\n                tmprow.push('");
                // The request's AssetID is HTML-encoded and placed in a single-quoted JavaScript
                // literal; it becomes the one element of the row array the dialog receives.
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
                __w.Write("');\r\n                StandardDialog(this.href, \"Generate QR code (JPG)\", function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location.href = '");
                // On success the dialog returns a JSON array whose positions map to the QR query
                // parameters: 0 type, 1 color, 2 size and 3 showname; an object with Error set
                // shows its Emsg instead and no navigation happens.
                __w.Write(LS.General.PathPrefix());
                __w.Write("QRCodes.aspx?single=1&type=' + dat[0] + '&color=' + dat[1] + '&size=' + dat[2] + '&showname=' + dat[3];\r\n                    }\r\n                }, \"Ok\", tmprow);\r\n            });\r\n            $(document).on('click', '#qrcodepdf', function (e) {\r\n                e.preventDefault();\r\n                var tmprow = new Array();\r\n                tmprow.push('");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
                __w.Write("');\r\n                StandardDialog(this.href, 'Generate QR code (PDF)', function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location.href = '");
                // The PDF variant maps eight array positions, type through titleposition, onto the
                // query string and sends no single=1 parameter, unlike the JPG request.
                __w.Write(LS.General.PathPrefix());
                __w.Write("QRCodes.aspx?type=' + dat[0] + '&orientation=' + dat[1] + '&document=' + dat[2] +\r\n                            '&color=' + dat[3] + '&papertype=' + dat[4] + '&url=' + dat[5] + '&textalign=' + dat[6] + '&titleposition=' + dat[7];\r\n                    }\r\n                }, \"Ok\", tmprow);\r\n            });\r\n\r\n            $(document).on('click', '#addtolocation', function(e) {\r\n                e.preventDefault();\r\n                ");
                // Decides at render time what a click on Add to location does by counting other
                // assets with Assettype 66, this one excluded. A count of zero sends the browser
                // straight to Map.aspx to create one for this asset; any other count opens the
                // AssetActions dialog to choose one. Example: three other such rows give 3, so the
                // dialog variant is written.
                var allAssetsCount = 0;
                try
                {
                    // The lowercase key still matches the AssetID parameter used elsewhere because
                    // the request collections compare keys case-insensitively; with no such
                    // parameter the count stays 0.
                    if (Request["assetid"] != null)
                    {
                        // The asset ID goes in as a parameter rather than being joined into the
                        // SQL text; the scalar result is turned into text and parsed back into an
                        // int on the next line.
                        var val = LS.DB.ExecuteScalar("SELECT count(AssetID) FROM tblAssets WHERE Assettype=66 AND AssetID <> @thisid", LS.DB.NewDBParameter("@thisid", Request["assetid"])).ToString();
                        if (val != null) allAssetsCount = int.Parse(val);
                    }
                }
                catch (System.Exception) { }
                // Zero also results from any exception in the query or parse above, because the
                // empty catch leaves the initial value untouched, so a failed lookup yields the
                // direct Map.aspx redirect.
                if (allAssetsCount == 0)
                {
                    __w.Write("                window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Map.aspx?new=1&aid=");
                    // DsAsset.Rows[0] is read here without a row-count check, so whenever 'new' is
                    // absent the base class must have loaded the asset row.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                    __w.Write("';\r\n                ");
                }
                else
                {
                    // The dialog variant: AssetActions shows the choice, and the callback gets the
                    // result as a JSON string.
                    __w.Write("\r\n                StandardDialog('");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                    // On success the browser moves to the location view of this asset; on error
                    // the message is shown and the page stays as it is.
                    __w.Write("', 'Add to location', function(data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("location.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                    __w.Write("';\r\n                    }\r\n                });\r\n                ");
                }
                // Removal asks for confirmation, posts to AssetActions with this asset's ID and on
                // success updates the page in place: the add entry is shown again, #assetlocation
                // is replaced with an 'Undefined' link plus a fresh add link, and the .haslocation
                // rows are hidden while the .hasnolocation rows are shown.
                __w.Write("\r\n            });\r\n\r\n            $(document).on('click', '#removelocation', function(e) {\r\n                e.preventDefault();\r\n                CustomConfirmdialog('Are you sure you want to remove this asset from its location?', function (data) {\r\n                    if (data) {\r\n                        $.post('");
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=removelocation&assetid=' + ");
                // The asset ID follows a JavaScript string concatenation with no quotes around it,
                // so it has to be numeric for the emitted script to stay valid.
                __w.Write(DsAsset.Rows[0]["Assetid"]);
                __w.Write(",'', function() {\r\n                            ");
                // On the location page the removed location no longer applies, so the success
                // callback first sends the browser to the asset page; on every other page only the
                // in-place DOM updates follow.
                if (Currentpage == "asp.location_aspx")
                {
                    __w.Write("\r\n                            window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
                    __w.Write("';\r\n                            ");
                }
                // The rebuilt markup mirrors what the tab popup writes server-side for an asset
                // without a location, so the page looks the same as after a reload.
                __w.Write("\r\n                            $('#addtolocation').parent().parent().show();\r\n                            $('#assetlocation').html('<a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\">Undefined</a>&nbsp;<a id=\"addtolocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                __w.Write("&icon=");
                // The icon value comes from the type's 16-pixel icon column, the same value the
                // server-side add-to-location links carry.
                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
                __w.Write("\"><img class=\"addlocation\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/gpin16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\"/></a>');\r\n                            $('.haslocation').hide();\r\n                            $('.hasnolocation').show();\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            });\r\n            ");
            }
            // Written for every request, including new assets; the resize handlers that follow are
            // added only outside edit mode.
            __w.Write("\r\n\r\n            $('html').css({'background-color':'white'});\r\n\r\n            ");
            // In edit mode no resize handler is written, so the left menu's inner div keeps its
            // natural height.
            if (!Editing)
            {
                // The window height minus a fixed offset becomes the left menu div's height, and
                // type 66 uses a 10-pixel smaller offset. Example: an 800-pixel window gives 729px
                // for other types and 739px for type 66. The document-ready code below triggers
                // one resize so the height is applied at load.
                if (DsAsset.Rows[0]["assettype"].ToString() != "66")
                {
                    __w.Write("\r\n            $(window).resize(function() {\r\n                $('#assetMenuLeft > div').css('height', $(window).height() - 71 + 'px');\r\n            });\r\n            ");
                }
                else
                {
                    __w.Write("\r\n\r\n            $(window).resize(function() {\r\n                $('#assetMenuLeft > div').css('height', $(window).height() - 61 + 'px');\r\n            });\r\n            ");
                }
            }
            // Written for every request: #goback uses browser history when its href is '#' and
            // otherwise follows it; the zoom slider spans 25 to 200 and is set to 100; each wheel
            // step over #mapparent moves it by 2 and calls doSliderSlide; #restslider resets it to
            // 100 and clears the map transform and zoom; #rescanwarranty posts its own href and
            // reports the outcome from the error field.
            __w.Write("\r\n\r\n            //$(window).resize(function() {\r\n            //    if(!(/msie/.test(navigator.userAgent.toLowerCase()) && $.browser.version <= 7)) {\r\n            //        $('#assetcontent').css('width', '100%');\r\n            //        $('#assetcontent').css('width', $(window).width() - $('#assetMenuLeft').width() - 1 - ($.browser.version == 8 ? 3 : 0) + 'px');\r\n            //        var maxwidth = '849';\r\n            //        $('td.compmenu').each(function() {\r\n            //            if($(this).width() > maxwidth) maxwidth = $(this).width();\r\n            //        });\r\n            //        if($('#assetcontent').width() > maxwidth) maxwidth = $('#assetcontent').width();\r\n            //        $('#assetcontent').css('width', maxwidth);\r\n            //    }\r\n            //});\r\n\r\n            $(document).on('click', '#goback', function(e) {\r\n                e.preventDefault();\r\n                if($(this).attr('href') == '#') parent.history.back();\r\n                else window.location = $(this).attr('href');\r\n            });\r\n\r\n            $(document).ready(function() {\r\n                $(\"#slider-range\").slider({\r\n                    range: \"min\",\r\n                    min: 25,\r\n                    max: 200,\r\n                    start: 100,\r\n                    values: 0,\r\n                    slide: function (event, ui) {\r\n                        doSliderSlide(ui.value);\r\n                    }\r\n                });\r\n                $(\"#slider-range\").slider('value', 100);\r\n                $(window).resize();\r\n            });\r\n\r\n            $(document).on('mousewheel DOMMouseScroll', '#mapparent', function(e) {\r\n                var o = e.originalEvent;\r\n                var delta = o && (o.wheelDelta || (o.detail && -o.detail));\r\n                if (delta > 0) $(\"#slider-range\").slider('value', $(\"#slider-range\").slider('value') + 2);\r\n                else $(\"#slider-range\").slider('value', $(\"#slider-range\").slider('value') - 2);\r\n                doSliderSlide($(\"#slider-range\").slider('value'));\r\n                e.stopPropagation();\r\n                e.preventDefault();\r\n            });\r\n\r\n            $(document).on('click', '#restslider', function(e) {\r\n                e.preventDefault();\r\n                $(\"#slider-range\").slider(\"value\", $(\"#slider-range\").slider(\"option\", \"start\") );\r\n                imgpercent = 100;\r\n                var scale = 'scale(1)';\r\n                $('#map').css({ 'zoom': 1, '-moz-transform': scale, '-webkit-transform': scale});\r\n                $('#map').attr('data-zoom', 1);\r\n                $('#sliderdata').html('100%');\r\n                $(window).resize();\r\n            });\r\n\r\n            $(document).on('click', '#rescanwarranty', function(e) {\r\n                e.preventDefault();\r\n                $.post(this.href, function(data) {\r\n                    if(JSON.parse(data).error) CustomAlert('An error occurred while trying to add this to the warranty scanning queue.', 'Error', 'error');\r\n                    else {\r\n                        CustomAlert('Asset has been added to the warranty scanning queue.', 'Info', 'info');\r\n                    }\r\n                });\r\n            });\r\n            ");
            // The deploy handler embeds the row's Assetid in the dialog URL, so it is written only
            // when an asset row exists.
            if (DsAsset.Rows.Count != 0)
            {
                __w.Write("\r\n\r\n            $(document).on('click', '.executeNow', function(event) {\r\n                event.preventDefault();\r\n                if(!$(this).is(\".disabledBtn\")) {\r\n                    if (\"");
                // The server-side value is written as text, e.g. a bool True becomes 'True', and
                // the script lowercases it before comparing with 'true'; only that case opens the
                // deploy dialog, anything else shows the warning that links to the package share
                // settings.
                __w.Write(LS.CF.DeploymentActions.IsShareFilledIn());
                __w.Write("\".toLowerCase() == \"true\") {\r\n                        StandardDialog(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=asset&AssetID=");
                __w.Write(DsAsset.Rows[0]["Assetid"]);
                // On an Error response the callback removes any earlier .verror block from the
                // button pane, prepends a new one with Emsg and returns false; a response without
                // Error returns true.
                __w.Write("\", \"Deploy\", function (data) {\r\n                            var r = $.parseJSON(data);\r\n                            if (r.Error) {\r\n                                $(\".ui-dialog-buttonpane .verror\").remove();\r\n                                $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n                                return false;\r\n                            } else {\r\n                                return true;\r\n                            }\r\n                        },undefined, undefined, \"Are you sure you want to deploy this package?\");\r\n                    } else {\r\n                        CustomAlert(\"Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/packageshares.aspx'>here</a> to enter the details.\", \"Warning\", \"warning\");\r\n                    }\r\n                }\r\n            });\r\n\r\n            ");
            }
            // The .rescan handler's body is chosen on the server, so the same selector behaves
            // differently depending on the license state at render time.
            __w.Write("\r\n\r\n\r\n\r\n            $(document).on('click', '.rescan', function (event) {\r\n                ");
            // The cached license is used only for the asset count printed in the limit message;
            // the limit decision below is made by the base-class license and licensedAssets.
            LS.License cachedLicense = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
            __w.Write("\r\n\r\n                event.preventDefault();\r\n                ");
            // The check runs once while the page is built, so every .rescan click on the page
            // either shows the limit message or calls askrescan depending on the state at that
            // moment; a later change needs a reload.
            if (license.AboveAssetLimit(licensedAssets))
            {
                __w.Write("\r\n                CustomAlert(\"<div style='display:block;float:right;'>This installation's licensed asset limit has been reached. Your Ralvorix license is limited to ");
                // The limit number is written into the script text, so the message shows the count
                // as it was when the page was rendered.
                __w.Write(cachedLicense.Assets);
                __w.Write(" assets.<br>To resume scanning assets, please upgrade your license.<br>You can request an upgrade via <a href=\\'http://www.vendor.example/purchase.aspx'>this page</a><br>or contact our sales team directly via <a href='mailto:sales@vendor.example?subject=Asset%20limit%20reached%20-%20upgrade%20quote%20request'>sales@vendor.example</a></div>\", 'Licensed asset limit reached', '');    \r\n                ");
            }
            else
            {
                __w.Write("\r\n                return askrescan($(this));\r\n                ");
            }
            // Each popup level uses one shared flag: mouseover hides the sibling popups, sets the
            // flag and shows this element's table; mouseout clears the flag and hides that table
            // after 500 ms unless another mouseover set the flag again in the meantime. Example:
            // moving from a tab onto its popup fires mouseout and then mouseover within
            // milliseconds, so the flag is true when the timer fires and the popup stays open.
            __w.Write("\r\n\r\n            });\r\n\r\n            var menuelementm = false;\r\n            $(document).on('mouseover', '.lef2', function(e) {\r\n                $('.lef2 > table').hide();\r\n                menuelementm = true;\r\n                $(this).find('> table').show();\r\n            });\r\n            $(document).on('mouseout', '.lef2', function(e) {\r\n                var currmenuelement = $(this).find('> table');\r\n                menuelementm = false;\r\n                setTimeout(function() { if(!menuelementm) currmenuelement.hide(); }, 500);\r\n            });\r\n\r\n            var menuelementm2 = false;\r\n            $(document).on('mouseover', '.menupopuptbl tr', function(e) {\r\n                $('.menupopuptbl2').hide();\r\n                menuelementm2 = true;\r\n                $(this).find('.menupopuptbl2').show();\r\n            });\r\n            $(document).on('mouseout', '.menupopuptbl tr', function(e) {\r\n                var currmenuelement2 = $(this).find('.menupopuptbl2');\r\n                menuelementm2 = false;\r\n                setTimeout(function() { if(!menuelementm2) {currmenuelement2.hide();} }, 500);\r\n            });\r\n\r\n            var menuelementm3 = false;\r\n            $(document).on('mouseover', '.menupopuptbl2 tr', function (e) {\r\n                $('.menupopuptbl3').hide();\r\n                menuelementm3 = true;\r\n                $(this).find('table').show();\r\n            });\r\n            $(document).on('mouseout', '.menupopuptbl2 tr', function (e) {\r\n                var currmenuelement3 = $(this).find('.menupopuptbl3');\r\n                menuelementm3 = false;\r\n                setTimeout(function () { if (!menuelementm3) { currmenuelement3.hide(); } }, 500);\r\n            });\r\n\r\n            $(document).on(\"click\", \"#removeDisconnected\", function(e) {\r\n                e.preventDefault();\r\n                CustomConfirmdialog('All assets which were disconnected during last scan will be removed from the switch. <br> Are you sure you want to proceed?', function (data) {\r\n                    if (data) {\r\n                        $.post(\"");
            // After confirmation the request's AssetID is posted to the removeDisconnected action,
            // and the page reloads on success so it shows the server's state again.
            __w.Write(LS.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=removeDisconnected&assetid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            __w.Write("\", function() {\r\n                            location.reload();\r\n                        });\r\n                    }\r\n                });\r\n            });\r\n\r\n            ");
            // The print handler opens the preview in a named 1024x768 window with toolbar, scroll
            // bars and resizing enabled.
            if (DsAsset.Rows.Count > 0)
            {
                __w.Write("\r\n            $(document).on('click', '.printlocation', function(e)\r\n            {\r\n                e.preventDefault();\r\n                    ");
                // For type 66 viewed outside the location page the window name comes from the
                // asset itself, otherwise from the location row; when neither branch applies the
                // handler only cancels the click.
                if (DsAsset.Rows[0]["assettype"].ToString() == "66" && Currentpage != "asp.location_aspx")
                {
                    __w.Write("\r\n                window.open($(this).attr('href'), 'Location&nbsp;-&nbsp;");
                    // Encoding order: the name is JavaScript-escaped first, spaces then become
                    // &nbsp;, and the whole result is HTML-encoded, so the ampersands inserted by
                    // the Replace are encoded as well.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(DsAsset.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                    __w.Write("', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\r\n                    ");
                }
                else if (location.Rows.Count > 0)
                {
                    // Used on the location page or for types other than 66 that have a location
                    // row, with the same three encoding steps applied to the location's name.
                    __w.Write("\r\n                window.open($(this).attr('href'), 'Location&nbsp;-&nbsp;");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(location.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                    __w.Write("', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\r\n                    ");
                }
                __w.Write("\r\n            });\r\n            ");
            }
            __w.Write("\r\n\r\n            $(document).on('click', '.bactionlink', function(e) {\r\n                e.preventDefault();\r\n                var element = $(this);\r\n                var confirmMessage = element.attr('data-confirm') === '1' ? ('Do you want to follow this link: \\' ' + element.attr('href') + '\\'?') : '';\r\n                CustomConfirmdialog(confirmMessage, function (data) {\r\n                    if (data) {\r\n                        var link = $.trim(element.attr('href'));\r\n                        if(link.substring(0, 3) === 'www') link = 'http://' + link;\r\n                        window.open(link, '_blank');\r\n                    }\r\n                });\r\n            });\r\n\r\n            $(document).on('click', '.toggleBtn', function () {\r\n                var collapseableRow = $(this).parents('tr').first().next();\r\n                if($(this).attr('data-expanded') === '0') {\r\n                    collapseableRow.show();\r\n                    $(this).attr('data-expanded', '1');\r\n                    $(this).attr('src', '");
            // A .toggleBtn click shows or hides the table row right after the button's own row and
            // swaps its image between collapse.gif and expand.gif, keeping the state in
            // data-expanded as '0' or '1'.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');  \r\n                } else {\r\n                    collapseableRow.hide();\r\n                    $(this).attr('data-expanded', '0');\r\n                    $(this).attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif');\r\n                }\r\n            });\r\n\r\n            $(document).on('click', '.toggleAllBtn', function(e) {\r\n                e.preventDefault();\r\n                var collapsableRows = $(this).parents(\"table\").first().find(\".collapsableRow\");\r\n                var toggleButtons = $(this).parents(\"table\").first().find(\".toggleAllBtn\");\r\n\r\n                if($(this).attr('data-expanded') === '0') {\r\n                    collapsableRows.next().show();\r\n                    $(this).attr('data-expanded', '1');\r\n                    $(this).find('img').attr('src', '");
            // A .toggleAllBtn applies one state to every .collapsableRow in its nearest table: the
            // rows after them are shown or hidden, and every .toggleBtn in those rows and every
            // .toggleAllBtn in that table get the same data-expanded, image and Hide all or Show
            // all label, so per-row and global buttons stay in step.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');\r\n                    $(this).find('span').html('Hide all');  \r\n\r\n                    $.each(collapsableRows, function() {\r\n                        collapsableRows.find('.toggleBtn').attr('data-expanded', '1');\r\n                        collapsableRows.find('.toggleBtn').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');                       \r\n                    });\r\n\r\n                    $.each(toggleButtons, function () {\r\n                        toggleButtons.attr('data-expanded', '1');\r\n                        toggleButtons.find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');\r\n                        toggleButtons.find('span').html('Hide all');                         \r\n                    });\r\n                } else {\r\n                    collapsableRows.next().hide();\r\n                    $(this).attr('data-expanded', '0');\r\n                    $(this).find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif');\r\n                    $(this).find('span').html('Show all');\r\n\r\n                    $.each(collapsableRows, function() {\r\n                        collapsableRows.find('.toggleBtn').attr('data-expanded', '0');\r\n                        collapsableRows.find('.toggleBtn').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif');\r\n                    });\r\n                    \r\n                    $.each(toggleButtons, function () {\r\n                        toggleButtons.attr('data-expanded', '0');\r\n                        toggleButtons.find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif');\r\n                        toggleButtons.find('span').html('Show all');                         \r\n                    });\r\n                }\r\n            });\r\n\r\n            $(document).on('click', '.exportlink', function (e) {\r\n               e.preventDefault();\r\n\r\n               $.post('");
            // Export clicks first ask Export.aspx whether exporting is allowed; only when
            // ReturnValues.IsAllowed is true does the browser go to the href of the clicked
            // element's parent, otherwise the returned message or error is shown.
            __w.Write(LS.General.PathPrefix());
            __w.Write("Export.aspx?action=checkIsAllowed', function (data) {\r\n                   data = JSON.parse(data);\r\n                   if (data.Error) {\r\n                       CustomAlert(data.Emsg, 'Error', 'error');\r\n                   }\r\n                   else {\r\n                       if (!data.ReturnValues.IsAllowed) {\r\n                           CustomAlert(data.ReturnValues.Message, 'Exporting not allowed', 'warning');\r\n                       }\r\n                       else {\r\n                           \r\n                           window.location = e.target.parentElement.href;\r\n                       }\r\n                   }\r\n               });\r\n           });\r\n        </script>\r\n        ");
            // Controls[0] is the assethead placeholder added in __BuildControlContent1; rendering
            // it after the closing script tag puts the content page's head markup after all of the
            // master's styles and scripts in the output.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    ");
        }

        /// <summary>
        /// Same steps as __BuildControlassethead for the assetdetail placeholder, which
        /// __RenderContent2 renders inside the #assetcontent cell.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassetdetail()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.assetdetail = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "assetdetail";
            if ((this.ContentTemplates != null))
            {
                // As with the head template, a null ContentTemplates leaves the field unchanged
                // and a template found here replaces it.
                this.__Template_assetdetail = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["assetdetail"]));
            }
            if ((this.__Template_assetdetail != null))
            {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_assetdetail);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Build callback for the parent's MainContent template; like __BuildControlContent1 it
        /// makes the assetdetail placeholder child 0 of the container and routes rendering to
        /// __RenderContent2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlassetdetail();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // The delegate replaces the container's own child rendering, so __RenderContent2 is
            // the only place where the detail placeholder is written.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Writes the two-column body: the left #assetMenuLeft cell with role-dependent action
        /// lists, and the #assetcontent cell with the asset header, the tab bar and the content
        /// page's assetdetail markup, followed by an optional scan footer row and a scan status
        /// polling script. What appears depends on Editing, the asset type value, Currentpage, the
        /// 'new' request value and the current user's roles.
        /// </summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n\r\n          <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n          <tr>\r\n            ");
            // Outside edit mode the cell gets a 175-pixel minimum width and vertical scrolling; in
            // edit mode it gets a 100-pixel minimum and no overflow rules.
            if (!Editing)
            {
                __w.Write("\r\n                <td id=\"assetMenuLeft\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; height: 100%; min-width: 175px; z-index: 55; overflow-y: auto; overflow-x: hidden;\"> \r\n            ");
            }
            else
            {
                __w.Write("\r\n                <td id=\"assetMenuLeft\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; height: 100%; z-index: 55;min-width: 100px;\">\r\n            ");
            }
            // Opens the inner div that the head script's resize handler sizes, followed by the
            // Asset options list.
            __w.Write("\r\n                <div>\r\n                <table  border=\"0\" cellspacing=\"0\" cellpadding=\"1\" style=\"width: 100%\">\r\n                  <tr>\r\n                    <td class=\"tabheader\">Asset options</td>\r\n                  </tr>\r\n         \r\n                  <tr>\r\n                    <td align=\"left\" bgcolor=\"#FFFFFF\" ><table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                      ");
            // Outside edit mode the options list holds create, edit, rescan, wake, warranty, QR,
            // ticket, deploy and cleanup entries as conditions allow; in edit mode it holds save
            // and, for existing assets, delete and go back.
            if (!Editing)
            {
                // AssetCreate users get New asset and New Location links; the edit entry
                // additionally needs a loaded row.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetCreate))
                {
                    __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/addtab.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("editasset.aspx?new=1\" class=\"clicklink\">New asset</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/addloc.png\" width=\"16\" height=\"16\" alt=\"\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Map.aspx?new=1\">New Location</a></td>\r\n                                </tr>\r\n                             ");
                    if (DsAsset.Rows.Count != 0)
                    {
                        // Type 66 is edited on Map.aspx with the map editor's query parameter,
                        // every other type on editasset.aspx.
                        if (DsAsset.Rows[0]["assettype"].ToString() == "66")
                        {
                            __w.Write("\r\n                                        <tr>\r\n                                            <td align=\"center\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/edit.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                            <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Map.aspx?assetid=");
                            __w.Write(DsAsset.Rows[0]["Assetid"]);
                            __w.Write("\">Edit location</a></td>\r\n                                        </tr>\r\n                                    ");
                        }
                        else
                        {
                            __w.Write("\r\n                                        <tr>\r\n                                            <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("actions/edit.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                            <td align=\"left\" class=\"stippel\"><a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("editasset.aspx?assetid=");
                            __w.Write(DsAsset.Rows[0]["Assetid"]);
                            __w.Write("\" class=\"clicklink\">Edit asset</a></td>\r\n                                        </tr>\r\n                                    ");
                        }
                    }
                }
                // A rescan link needs AssetScan rights, a loaded row and a non-empty scanserver.
                // Every variant URL-encodes the scan server into the link, opens it in the frm
                // frame and carries the .rescan class that ties it to the license-checking handler
                // in the head script.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetScan) && DsAsset.Rows.Count != 0 && DsAsset.Rows[0]["scanserver"].ToString() != "")
                {
                    // The cast unboxes the column value, so the column has to hold a boxed value
                    // of the enum's underlying type; any other type throws InvalidCastException
                    // here.
                    LS.Enums.AssetType assettype = (LS.Enums.AssetType)DsAsset.Rows[0]["assettype"];
                    var server = DsAsset.Rows[0]["scanserver"].ToString();
                    object assetid = DsAsset.Rows[0]["Assetid"];
                    // Branch choice: a type that is neither -1 nor Location takes the type=1 path;
                    // reaching the else-if means the type is -1 or Location, and the else-if then
                    // drops Location, so -1 gets a type=2 link and Location gets none.
                    if ((int)assettype != -1 && assettype != LS.Enums.AssetType.Location)
                    {
                        // With an IP address every type in this branch gets a type=1 rescan of its
                        // own ID; without one, only the cases tested below get a link.
                        if (DsAsset.Rows[0]["ipaddress"].ToString() != "")
                        {
                            __w.Write("\r\n                                        <tr>\r\n                                        <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("rescan.aspx?type=1&amp;scantarget=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(assetid));
                            __w.Write("&amp;scanserver=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(server));
                            __w.Write("\" target=\"frm\">Rescan Asset</a></td>\r\n                                        </tr>\r\n                                    ");
                        }
                        else
                        {
                            // For the enum type tested first, without an IP address, the scan
                            // target is the first host in DsHost marked IsMaster rather than this
                            // asset; the Count and Any tests guarantee the [0] index exists.
                            // Example: hosts A (not master) and B (master) make B's AssetId the
                            // target.
                            if (assettype == LS.Enums.AssetType.CitrixServer && DsHost.Count != 0 && DsHost.Any(x => x.IsMaster))
                            {
                                __w.Write("\r\n                                        <tr>\r\n                                            <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                            <td width=\"100%\" align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("rescan.aspx?type=1&amp;scantarget=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsHost.Where(x => x.IsMaster).ToList()[0].AssetId));
                                __w.Write("&amp;scanserver=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(server));
                                __w.Write("\" target=\"frm\">Rescan Asset</a></td>\r\n                                        </tr>\r\n                                    ");
                            }
                            else if (assettype == LS.Enums.AssetType.CiscoSwitch || assettype == LS.Enums.AssetType.VMwareVCenter || (int)assettype == 200 || (int)assettype == 206 || (int)assettype == 204 || assettype == LS.Enums.AssetType.Printer || (int)assettype == 205 || assettype == LS.Enums.AssetType.VoIPGateway || assettype == LS.Enums.AssetType.PhoneSystem)
                            {
                                // The listed types, named enum members plus the raw values 200,
                                // 204, 205 and 206, are rescanned by their own ID even without an
                                // IP address; any other type without an IP address gets no rescan
                                // entry.
                                __w.Write("\r\n                                        <tr>\r\n                                            <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                            <td width=\"100%\" align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("rescan.aspx?type=1&amp;scantarget=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(assetid));
                                __w.Write("&amp;scanserver=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(server));
                                __w.Write("\" target=\"frm\">Rescan Asset</a></td>\r\n                                        </tr>\r\n                                    ");
                            }
                        }
                    }
                    else if (assettype != LS.Enums.AssetType.Location)
                    {
                        // For type -1 the link sends type=2 and this asset's own ID whether or not
                        // an IP address is present.
                        __w.Write("\r\n                                        <tr>\r\n                                        <td align=\"center\" valign=\"middle\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("rescan.aspx?type=2&amp;scantarget=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(assetid));
                        __w.Write("&amp;scanserver=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(server));
                        __w.Write("\" target=\"frm\">Rescan Asset</a></td>\r\n                                        </tr>\r\n                                ");
                    }
                }
                // Wake on Lan is offered for every type except 66 to users with AssetWakeonlan and
                // reuses rescan.aspx with type=5; the onclick returns askwol's result, and a false
                // result cancels the navigation. Rows[0] is read before any row check, so a row
                // must exist here.
                if (DsAsset.Rows[0]["assettype"].ToString() != "66" && LS.User.Current().IsInRole(LS.Enums.Permission.AssetWakeonlan))
                {
                    __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/action.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"wolcode\" class=\"clicklink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("rescan.aspx?type=5&amp;scantarget=");
                    __w.Write(DsAsset.Rows[0]["Assetid"]);
                    __w.Write("&amp;scanserver=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()));
                    __w.Write("\" onclick=\"return askwol(this);\">Wake on Lan</a></td>\r\n                                </tr>\r\n                            ");
                }
                // Refresh Warranty needs a serial number, AssetScan rights and a manufacturer
                // accepted by ValidManufacturer; the head script intercepts the #rescanwarranty
                // click and posts the href instead of navigating.
                if (DsAsset.Rows[0]["Serialnumber"].ToString() != "" && LS.User.Current().IsInRole(LS.Enums.Permission.AssetScan) && LS.General.ValidManufacturer(DsAsset.Rows[0]["Manufacturer"].ToString()))
                {
                    __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/warranty.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"rescanwarranty\" class=\"clicklink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=rescanwarranty&id=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["AssetID"].ToString()));
                    __w.Write("\">Refresh Warranty</a></td>\r\n                                </tr>\r\n                            ");
                }
                // QR code and ticket entries exist only for types other than 66; both QR links
                // carry ids that the head-script handlers turn into generator dialogs.
                if (DsAsset.Rows[0]["assettype"].ToString() != "66")
                {
                    __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcode\" class=\"clicklink qrprevent\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=qrcodesingle\">QR Code (JPG)</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcodepdf\" class=\"clicklink qrprevent\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=qrcodes\">QR Code (PDF)</a></td>\r\n                                </tr>\r\n                            ");
                    // createticket comes from the base class; the new ticket page receives this
                    // asset's ID as aid together with the fixed tid value written here.
                    if (createticket)
                    {
                        __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/startnew16.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("helpdesk/NewTicket.aspx?tid=-10&aid=");
                        __w.Write(DsAsset.Rows[0]["AssetID"]);
                        __w.Write("\">Create new ticket</a></td>\r\n                                </tr>\r\n                            ");
                    }
                }
                // Deploy Package needs type -1, an OSCode outside the five listed values and
                // PackageDeploy rights; the Deployments tab further down repeats this test and
                // also needs a non-zero DeploymentCount. The (int) cast unboxes, so the column
                // must hold an int.
                if ((int)DsAsset.Rows[0]["assettype"] == -1
                        && DsAsset.Rows[0]["OSCode"].ToString() != "0" && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381"
                        && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S" && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195"
                        && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S" && LS.User.Current().IsInRole(LS.Enums.Permission.PackageDeploy))
                {
                    __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    // The .executeNow class binds this entry to the deploy handler in the head
                    // script; the href of '#' is never followed because that handler prevents the
                    // default action.
                    __w.Write("images/package.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"A1\" class=\"clicklink executeNow\" href=\"#\">Deploy Package</a></td>\r\n                                </tr>\r\n                            ");
                }
                // Type 6 gets the Remove Disconnected Devices entry, bound through its id to the
                // confirm-and-post handler in the head script that reloads the page afterwards.
                if ((int)DsAsset.Rows[0]["assettype"] == 6)
                {
                    __w.Write("\r\n                                  \r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/clean.png\" width=\"14\" height=\"14\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"removeDisconnected\" class=\"clicklink\" href=\"#\" style=\"white-space: normal\">Remove Disconnected Devices</a></td>\r\n                                </tr>\r\n                              ");
                }
            }
            else
            {
                // In edit mode Save asset is always listed; #asaveasset and #deleteasset have href
                // '#', so they do nothing unless page script binds them.
                __w.Write("\r\n                            <tr>\r\n                                <td width=\"16\" align=\"center\" valign=\"middle\">\r\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/save.png\" width=\"16\" height=\"16\" hspace=\"1\" /></td>\r\n                                <td align=\"left\" class=\"stippel\"><a href=\"#\" id=\"asaveasset\">Save asset</a></td>\r\n                            </tr>\r\n                            ");
                // Delete and Go back need an existing asset ('new' not equal to '1') and
                // AssetCreate rights; the Go back href is the asset page, so the #goback handler
                // navigates there instead of using history.
                if (Request["new"] != "1" && LS.User.Current().IsInRole(LS.Enums.Permission.AssetCreate))
                {
                    __w.Write("  \r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a href=\"#\" id=\"deleteasset\">Delete asset</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/return.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a id=\"goback\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(DsAsset.Rows[0]["Assetid"]);
                    __w.Write("\">Go back</a></td>\r\n                                </tr>  \r\n                            ");
                }
            }
            __w.Write("\r\n                </table></td>\r\n                  </tr>\r\n                ");
            // On the location page a Location actions section follows: print links for the
            // location row, editing entries for AssetCreate users, the names toggle and the zoom
            // slider that the head script initialises. location.Rows[0] is read unguarded, so the
            // location page must have loaded a location row.
            if (Currentpage == "asp.location_aspx")
            {
                __w.Write("\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Location actions</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td align=\"left\">\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                __w.Write(location.Rows[0]["AssetID"]);
                __w.Write("&type=location\">Print location</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                __w.Write(location.Rows[0]["AssetID"]);
                __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                </tr>\r\n                                ");
                // Remove, change image, add assets and reset are offered only to AssetCreate
                // users; #removelocation is the same id the head script binds to its removal
                // handler.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetCreate))
                {
                    __w.Write("\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /></td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" id=\"removelocation\" title=\"remove from location\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["AssetID"]));
                    __w.Write("&rid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["RelationID"]));
                    __w.Write("\">Remove from location</a></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                            <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/image.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" id=\"imgUpload\" href=\"#\">Change image</a></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                            <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/plusbl.png\" width=\"12\" height=\"12\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"addassets\">Add assets to location</a></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                            <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    // The saved notice and Save location rows start with display: none, so they
                    // only appear once client script changes their display.
                    __w.Write("images/reset.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"resetassets\">Set to default position</a></td>\r\n                                    </tr>\r\n                                    <tr style=\"height: 18px; display: none;\" id=\"locationsaveinfo\">\r\n                                        <td width=\"16\" align=\"center\" valign=\"middle\" style=\"padding: 1px;\">\r\n                                            <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tick.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\">Location saved!</td>\r\n                                    </tr>\r\n                                    <tr style=\"height: 18px; display: none;\">\r\n                                        <td width=\"16\" align=\"center\" valign=\"middle\" style=\"padding: 1px;\">\r\n                                            <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/save.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a href=\"#\" class=\"clicklink\" id=\"savemap\" style=\"font-weight: bold;\">Save location</a></td>\r\n                                    </tr>\r\n                                ");
                }
                // The names toggle and zoom slider are written for every user on the location
                // page, regardless of the role test above.
                __w.Write("\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                        <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/eye-red.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                    </td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"showallnames\">Toggle asset names</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Image zoom&nbsp; <a style=\"font-size: 10px;\" href=\"#\" id=\"restslider\">reset</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"90%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\"><div id=\"slider-range\"></div></td>\r\n                                </tr>\r\n                                <tr><td><center><div style=\"margin-top: 5px;\" id=\"sliderdata\">100%</div></center></td></tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // For type 66 on the asset page itself, AssetBasic users get print links for this
            // asset, the names toggle and a slider with the same ids as the location-page block;
            // the two blocks need different Currentpage values, so at most one of them renders.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetBasic) && !Editing && DsAsset.Rows[0]["assettype"].ToString() == "66" && Currentpage == "asp.asset_aspx")
            {
                __w.Write("\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Basic actions</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                __w.Write(DsAsset.Rows[0]["Assetid"]);
                __w.Write("&type=location\">Print location</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                __w.Write(DsAsset.Rows[0]["Assetid"]);
                __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/eye-red.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                    </td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"showallnames\">Toggle asset names</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Image zoom&nbsp; <a style=\"font-size: 10px;\" href=\"#\" id=\"restslider\">reset</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"left\" class=\"stippel\"><div id=\"slider-range\"></div></td>\r\n                                </tr>\r\n                                <tr><td><center><div style=\"margin-top: 5px;\" id=\"sliderdata\">100%</div></center></td></tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // The basic and advanced action lists appear only outside edit mode, each for types
            // other than 66 and behind its own role.
            if (!Editing)
            {
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetBasic) && DsAsset.Rows[0]["assettype"].ToString() != "66" && DsAsset.Rows.Count != 0)
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Basic actions</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td bgcolor=\"#FFFFFF\" >\r\n                                <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                    ");
                    // Each DsBasic row becomes one menu line: an icon from the actions folder,
                    // then a link whose form depends on the row's ishyperlink value.
                    foreach (System.Data.DataRow row in DsBasic.Rows)
                    {
                        __w.Write("\r\n                                        <tr>\r\n                                        <td align=\"center\" valign=\"top\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("actions/");
                        __w.Write(Server.HtmlEncode(row["icon"].ToString()));
                        __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\"/></td>\r\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                        // Hyperlink rows also get the bactionlink class, which is what the head
                        // script's confirm-and-open handler selects on.
                        if (LS.Utils.FixDbNull<bool>(row["ishyperlink"]))
                        {
                            __w.Write(" bactionlink");
                        }
                        __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\r\n                                            ");
                        // Rows that are not hyperlinks call runApp with 1, the action ID, the
                        // asset ID, two empty strings and the lowercased confirmation text.
                        if (!LS.Utils.FixDbNull<bool>(row["ishyperlink"]))
                        {
                            __w.Write("\r\n                                                javascript:runApp(1, ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["ActionID"]));
                            __w.Write(", ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["assetid"]));
                            __w.Write(", '', '', ");
                            // The quotes are added before HTML encoding, so the attribute holds
                            // &#39;true&#39; and the browser decodes it back to 'true' before the
                            // javascript: URL runs. Example: a confirmation value of True ends up
                            // as the argument 'true'.
                            __w.Write(System.Web.HttpUtility.HtmlEncode("'" + LS.Strings.LCase(row["confirmation"].ToString()) + "'"));
                            __w.Write(");\"\r\n                                            ");
                        }
                        else
                        {
                            // Getaction builds the final link from the row's action text, this
                            // asset's fields (names, domains, user, serial, addresses, scan
                            // server, MAC, DNS name, type, ID) and Actionpath; the result is
                            // trimmed so leading spaces cannot hide a protocol prefix from the
                            // test below.
                            string aca = LS.General.Getaction(row["action"].ToString(), DsAsset.Rows[0]["assetname"].ToString(), 
                                DsAsset.Rows[0]["domain"].ToString(), DsAsset.Rows[0]["username"].ToString(), 
                                DsAsset.Rows[0]["userdomain"].ToString(), DsAsset.Rows[0]["serialnumber"].ToString(),
                                DsAsset.Rows[0]["ip address"].ToString(), DsAsset.Rows[0]["fqdn"].ToString(), 
                                DsAsset.Rows[0]["scanserver"].ToString() ,DsAsset.Rows[0]["mac"].ToString(), 
                                DsAsset.Rows[0]["dnsname"].ToString(), DsAsset.Rows[0]["assettype"].ToString(), 
                                Actionpath, DsAsset.Rows[0]["assetid"].ToString(), true).Trim();

                            // The lowercase copy is used only for the protocol test; the original
                            // text is what gets written into the href.
                            string acaHrefLower = aca.ToLower();

                            if (acaHrefLower.Contains("://") || LS.Utility.Constants.UrlProtocols.Any(s => acaHrefLower.StartsWith(s)))
                            {
                                __w.Write(System.Web.HttpUtility.HtmlEncode(aca));
                                __w.Write("\" \r\n                                                ");
                            }
                            else
                            {
                                __w.Write(System.Web.HttpUtility.HtmlEncode("http://" + aca));
                                __w.Write("\" \r\n                                                ");
                            }
                            // data-confirm="1" is what the head script's .bactionlink handler
                            // reads to ask before opening; the handler opens a new tab itself,
                            // matching target=_blank.
                            if (LS.Utils.FixDbNull<bool>(row["confirmation"]))
                            {
                                __w.Write(" data-confirm=\"1\"");
                            }
                            __w.Write(" target=\"_blank\"\r\n                                            ");
                        }
                        __w.Write("\r\n                                            > ");
                        // The description is HTML-encoded as the link text for both kinds of rows.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        __w.Write("</a>&nbsp; </td>\r\n                                        </tr>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
                }
                // The advanced list repeats the basic list's scheme with DsAdvanced rows for
                // AssetAdvanced users; Tel is reset to 0 before its loop.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetAdvanced) && DsAsset.Rows[0]["assettype"].ToString() != "66" && DsAsset.Rows.Count != 0)
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Advanced actions</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td valign=\"top\" bgcolor=\"#FFFFFF\">\r\n                                <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                    ");
                    Tel = 0;
                    foreach (System.Data.DataRow row in DsAdvanced.Rows)
                    {
                        __w.Write("\r\n                                        <tr>\r\n                                        <td align=\"center\" valign=\"top\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("actions/");
                        // Here the icon name is URL-path-encoded and then attribute-encoded, so
                        // 'my icon.png' is written as 'my%20icon.png', whereas the basic list only
                        // HTML-encodes it.
                        __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.UrlPathEncode(row["icon"].ToString())));
                        __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                        if (LS.Utils.FixDbNull<bool>(row["ishyperlink"]))
                        {
                            __w.Write(" bactionlink");
                        }
                        __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\r\n                                        ");
                        // Same runApp call as in the basic list, built from this row's action ID
                        // and confirmation text.
                        if (!LS.Utils.FixDbNull<bool>(row["ishyperlink"]))
                        {
                            __w.Write("\r\n                                                javascript:runApp(1, ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["ActionID"]));
                            __w.Write(", ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["assetid"]));
                            __w.Write(", '', '',");
                            __w.Write(System.Web.HttpUtility.HtmlEncode("'" + LS.Strings.LCase(row["confirmation"].ToString()) + "'"));
                            __w.Write(");\"\r\n                                            ");
                        }
                        else
                        {
                            // Same link building, trimming and protocol test as in the basic list,
                            // applied to the advanced row's action text.
                            string aca = LS.General.Getaction(row["action"].ToString(), DsAsset.Rows[0]["assetname"].ToString(), 
                                DsAsset.Rows[0]["domain"].ToString(), DsAsset.Rows[0]["username"].ToString(), 
                                DsAsset.Rows[0]["userdomain"].ToString(), DsAsset.Rows[0]["serialnumber"].ToString(),
                                DsAsset.Rows[0]["ip address"].ToString(), DsAsset.Rows[0]["fqdn"].ToString(), 
                                DsAsset.Rows[0]["scanserver"].ToString() ,DsAsset.Rows[0]["mac"].ToString(), 
                                DsAsset.Rows[0]["dnsname"].ToString(), DsAsset.Rows[0]["assettype"].ToString(), 
                                Actionpath, DsAsset.Rows[0]["assetid"].ToString(), true).Trim();

                            string acaHrefLower = aca.ToLower();

                            if (acaHrefLower.Contains("://") || LS.Utility.Constants.UrlProtocols.Any(s => acaHrefLower.StartsWith(s)))
                            {
                                __w.Write(System.Web.HttpUtility.HtmlEncode(aca));
                                __w.Write("\" \r\n                                                ");
                            }
                            else
                            {
                                __w.Write(System.Web.HttpUtility.HtmlEncode("http://" + aca));
                                __w.Write("\" \r\n                                                ");
                            }
                            // As in the basic list, data-confirm makes the head script ask before
                            // the link opens.
                            if (LS.Utils.FixDbNull<bool>(row["confirmation"]))
                            {
                                __w.Write(" data-confirm=\"1\"");
                            }
                            __w.Write(" target=\"_blank\"\r\n                                            ");
                        }
                        __w.Write("\r\n                                            > ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        __w.Write("</a>&nbsp; </td>\r\n                                        </tr>\r\n                                        </tr>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </table>\r\n                            </div>\r\n                            </td>\r\n                        </tr>\r\n                    ");
                }
            }
            __w.Write("\r\n                </table>\r\n                ");
            // When the browser type name contains the tested string, a hidden zero-size plugin
            // element is added to the left cell.
            if (Request.Browser.Type.Contains("Firefox"))
            {
                __w.Write("\r\n                    <embed type=\"application/ralvorix-shellexec-plugin\" pluginspage=\"http://www.vendor.example/firefox/npralvorixshellexec.xpi\" width=\"0\" height=\"0\" style=\"visibility: hidden;\" />\r\n                ");
            }
            __w.Write("\r\n                \r\n            </td>\r\n            <td id=\"assetcontent\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"width: 100%;\">\r\n                 ");
            // The header needs a loaded row and is skipped for 'new'; the tab bar after it needs a
            // loaded row and no edit mode.
            if (DsAsset.Rows.Count != 0)
            {
                if (Request["new"] != "1")
                {
                    __w.Write("\r\n                <div class=\"compback\" style=\"border-bottom: 1px solid #B6B6B6; width: 100%;\">\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n                        <tr>\r\n                          <td width=\"52\" >\r\n                              <img width=\"48\" height=\"48\" style=\"margin-top: 5px; margin-bottom: 5px;\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    // For type -1 the 48-pixel image reflects state and OS: a state other than '1'
                    // picks computerbiggr.png, state '1' with an OS computerbig.png, and state '1'
                    // without an OS computerbignok.png. Other types use their type's 48-pixel
                    // icon. Example: state '1' and an empty OS give computerbignok.png.
                    if ((int)DsAsset.Rows[0]["assettype"] == -1)
                    {
                        if (DsAsset.Rows[0]["state"].ToString() != "1")
                        {
                            __w.Write("computerbiggr.png");
                        }
                        else if (DsAsset.Rows[0]["OS"].ToString() != "")
                        {
                            __w.Write("computerbig.png");
                        }
                        else
                        {
                            __w.Write("computerbignok.png");
                        }
                    }
                    else
                    {
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssettypeIcon48"].ToString()));
                    }
                    __w.Write("\"\r\n                                   alt=\"\" hspace=\"14\" ");
                    // Convert.ToInt32 accepts any numeric column type, unlike the unboxing casts
                    // elsewhere; the result only picks vspace 3 for other types and 2 for type -1.
                    if (System.Convert.ToInt32(DsAsset.Rows[0]["assettype"]) != -1)
                    {
                        __w.Write("vspace=\"3\"");
                    }
                    else
                    {
                        __w.Write("vspace=\"2\"\r\n                                                                                                                    ");
                    }
                    __w.Write("/>\r\n                          </td>\r\n                          <td>\r\n                              <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                            <tr>\r\n                              <td class=\"lijntje\"><span class=\"bigt\" >\r\n                                ");
                    // The title prefers the FQDN over the asset name: with a dot, the part before
                    // the position InStr returns is written in the title style and the rest from
                    // that position in a small grey font; without a dot the whole FQDN is written.
                    if (DsAsset.Rows[0]["fqdn"].ToString() != "")
                    {
                        int pos = LS.Strings.InStr(DsAsset.Rows[0]["fqdn"].ToString(), ".");

                        if (pos != -1)
                        {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Left(DsAsset.Rows[0]["fqdn"].ToString(), pos)));
                            __w.Write("<font color=\"#999999\" size=\"1\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Mid(DsAsset.Rows[0]["fqdn"].ToString(), pos)));
                            __w.Write("</font>\r\n                                   ");
                        }
                        else
                        {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fqdn"].ToString()));
                            __w.Write("\r\n                                   ");
                        }
                    }
                    else
                    {
                        // Without an FQDN the asset name is the whole title.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetname"].ToString()));
                        __w.Write("\r\n                                   ");
                    }
                    __w.Write("</span>");
                    // The OS line is added only for type -1 with a non-empty OS.
                    if (DsAsset.Rows[0]["Assettype"].ToString() == "-1" && DsAsset.Rows[0]["OS"].ToString() != "")
                    {
                        __w.Write("\r\n                                    - ");
                        // The OS name is shown after the listed marker substrings and both casings
                        // of one word are stripped by chained Replace calls, each feeding the
                        // next, and the result is trimmed.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Trim(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(DsAsset.Rows[0]["OS"].ToString(), "(R)", ""), "(TM)", ""), "Â®", ""), "â„¢", ""), "microsoft", ""), "Microsoft", ""))));
                        __w.Write("\r\n                                ");
                        // The first three characters of systemtype, lowercased, decide the 64-bit
                        // label: 'X64-based PC' gives 'x64', so (64 bit) is added.
                        if (LS.Strings.LCase(LS.Strings.Left(DsAsset.Rows[0]["systemtype"].ToString(), 3)) == "x64")
                        {
                            __w.Write("\r\n                                (64 bit)\r\n                                ");
                        }
                        // The service pack text appears unless SP is '0' or empty; a value of 2 is
                        // written as SP2.
                        if (DsAsset.Rows[0]["SP"].ToString() != "0" && DsAsset.Rows[0]["SP"].ToString() != "")
                        {
                            __w.Write("SP");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["SP"].ToString()));
                            __w.Write("\r\n                                ");
                        }
                    }
                    // Any state other than '1' adds the state's name in red, for every asset type.
                    if (DsAsset.Rows[0]["state"].ToString() != "1")
                    {
                        __w.Write(" - <span style=\"color: red\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Statename"].ToString()));
                        __w.Write("</span>\r\n                                ");
                    }
                    // DBNull.ToString() returns an empty string, so the cast to bool runs only
                    // when IsEnabled holds a value; false then adds the red Disabled in AD note.
                    // Example: DBNull skips it, true skips it, false shows it.
                    if (!string.IsNullOrEmpty(DsAsset.Rows[0]["IsEnabled"].ToString()) && !(bool)DsAsset.Rows[0]["IsEnabled"])
                    {
                        __w.Write("\r\n                                        - <span style=\"color: red\">Disabled in AD</span>\r\n                                  ");
                    }
                    __w.Write("\r\n                                </td>\r\n                              </tr>\r\n                            ");
                    // The second header line (addresses or domain and description, plus scan
                    // exclusion warnings) is written only for types other than 66.
                    if (DsAsset.Rows[0]["Assettype"].ToString() != "66")
                    {
                        __w.Write(" \r\n                            <tr>\r\n                              <td valign=\"middle\" >\r\n                              ");
                        // The ping image starts neutral; the ping request in the script at the end
                        // of this method swaps it and is written under the same non-empty IP
                        // address test.
                        if ((LS.Enums.AssetType)DsAsset.Rows[0]["Assettype"] != LS.Enums.AssetType.ExchangeMailbox && !string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString()))
                        {
                            __w.Write("\r\n                                    <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" id=\"pingimg\" title=\"Ping status\"/> \r\n                                ");
                        }
                        // Types other than -1 show IP and MAC with ' - ' between them only when
                        // both exist; type -1 shows IP, domain and description instead. Example:
                        // an empty IP with a MAC present writes just the MAC.
                        if (DsAsset.Rows[0]["Assettype"].ToString() != "-1")
                        {
                            __w.Write(DsAsset.Rows[0]["IP Address"]);
                            if (DsAsset.Rows[0]["mac"].ToString() != "")
                            {
                                if (DsAsset.Rows[0]["IP Address"].ToString() != "")
                                {
                                    __w.Write(" - ");
                                }
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["mac"]));
                            }
                        }
                        else
                        {
                            // For type -1 the separator follows the IP only when an IP exists, and
                            // the domain is always written after it, even when empty.
                            __w.Write(DsAsset.Rows[0]["IP Address"]);
                            if (DsAsset.Rows[0]["IP Address"].ToString() != "")
                            {
                                __w.Write(" - ");
                            }
                            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Domain"].ToString()));
                            __w.Write("\r\n                                    ");
                            // The description is appended with its own separator only when it is
                            // not empty.
                            if (DsAsset.Rows[0]["Description"].ToString() != "")
                            {
                                __w.Write(" - ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Description"].ToString()));
                            }
                        }
                        // Only the first matching exclusion warning is shown, checked in the order
                        // asset, domain, type, IP range; none is shown when ScannedBy equals 2.
                        int notScannedCount = 0;
                        if (DsDoNotScan.Rows.Count > 0 && (int)DsAsset.Rows[0]["ScannedBy"] != 2)
                        {
                            __w.Write("\r\n                                    &nbsp;<span class=\"rred\">This computer is excluded from scanning!</span>\r\n                                ");
                        }
                        else if (DsDomainExclude.Rows.Count > 0 && (int)DsAsset.Rows[0]["ScannedBy"] != 2)
                        {
                            __w.Write("\r\n                                    &nbsp;<span class=\"rred\">This asset's domain is excluded from scanning!</span>\r\n                                ");
                        }
                        else if (DsTypeExclude.Rows.Count > 0 && (int)DsAsset.Rows[0]["ScannedBy"] != 2)
                        {
                            __w.Write("\r\n                                    &nbsp;<span class=\"rred\">This asset's type is excluded from scanning!</span>\r\n                                ");
                        }
                        else if (dsIPExclude.Rows.Count > 0 && (int)DsAsset.Rows[0]["ScannedBy"] != 2)
                        {
                            // Each excluded range row is tested against the asset's address; a
                            // range or address that Parse returns as null is skipped. Example: two
                            // range rows of which only one contains the address give a count of 1,
                            // so the warning appears.
                            foreach (System.Data.DataRow row in dsIPExclude.Rows)
                            {
                                // The asset's address is parsed again on every pass of the loop,
                                // giving the same interval each time.
                                LS.IPInterval assetAddress = LS.IPInterval.Parse(DsAsset.Rows[0]["IP Address"].ToString());
                                LS.IPInterval excludedRange = LS.IPInterval.Parse(row["IPAddress"].ToString());
                                // Only the asset interval's EndIP is tested against the excluded
                                // range.
                                if (excludedRange != null && assetAddress != null && excludedRange.In(assetAddress.EndIP)) notScannedCount++;
                            }
                            if (notScannedCount > 0)
                            {
                                __w.Write("&nbsp;<span class=\"rred\">This IP address is excluded from scanning!</span> ");
                            }
                        }
                        __w.Write("\r\n                                </td>\r\n                              </tr>\r\n                            ");
                    }
                    __w.Write("\r\n                        </table>\r\n                        </td>\r\n                        <td align=\"right\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("vendors/");
                    // The vendor logo file name is HTML-encoded and loaded from the vendors folder
                    // on the right of the header.
                    __w.Write(Server.HtmlEncode(DsAsset.Rows[0]["vendorlogo"].ToString()));
                    __w.Write("\" alt=\"\"  hspace=\"4\" border=\"0\" align=\"middle\" /></td>\r\n                    </tr>\r\n              </table>\r\n            </div>\r\n            ");
                }
                // The tab bar is written only outside edit mode; its cells use the .lef2 class
                // that the head script's hover handlers open and close.
                if (!Editing)
                {
                    __w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;padding-left: 0\">\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"4\" cellspacing=\"0\" style=\"white-space: nowrap;\">\r\n                                <tr>\r\n                                    ");
                    // MenuItems supplies the first tabs; each item is a .lef2 cell whose children
                    // form a hover popup nested up to three levels (menupopuptbl, menupopuptbl2,
                    // menupopuptbl3), and items below the third level are not rendered.
                    foreach (LS.Models.AssetMenuItem item in MenuItems)
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">\r\n\t\t\t\t\t                        <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(item.Image);
                        __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/> \r\n\t\t\t\t\t                        <a href=\"");
                        __w.Write(item.Link);
                        __w.Write("\" class=\"");
                        __w.Write(item.Classname);
                        __w.Write("\">");
                        // Titles are HTML-encoded at every level; images, links and class names
                        // are written as stored.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(item.Title));
                        __w.Write("</a>&nbsp;\r\n                                            ");
                        // A popup table is written only for items with children, so childless tabs
                        // have nothing for the hover handler to show.
                        if (item.Items.Count > 0)
                        {
                            __w.Write("\r\n                                                <table border=\"0\" cellpadding=\"3\" cellspacing=\"0\" class=\"menupopuptbl\" style=\"display: none;\">\r\n                                                ");
                            foreach (LS.Models.AssetMenuItem subitem in item.Items)
                            {
                                __w.Write("\r\n\t\t\t\t\t\t\t                        <tr>\r\n\t\t\t\t\t\t\t\t                        <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/");
                                __w.Write(subitem.Image);
                                __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n\t\t\t\t\t\t\t\t                        <td><a href=\"");
                                __w.Write(subitem.Link);
                                __w.Write("\" class=\"");
                                __w.Write(subitem.Classname);
                                __w.Write("\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(subitem.Title));
                                __w.Write("</a></td>\r\n                                                        ");
                                // A subitem with children gets an arrow image and a hidden
                                // second-level table in an extra cell, positioned relative to that
                                // cell.
                                if (subitem.Items.Count > 0)
                                {
                                    __w.Write("\r\n                                                            <td style=\"position: relative;\">\r\n\t\t\t\t\t\t\t\t\t                            <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/arrow_right.png\" alt=\"\">\r\n\t\t\t\t\t\t\t\t\t                            <table class=\"menupopuptbl2\" style=\"display: none;\">\r\n                                                                    ");
                                    foreach (LS.Models.AssetMenuItem subitem2 in subitem.Items)
                                    {
                                        __w.Write("\r\n                                                                        <tr> \r\n\t\t\t\t\t\t\t\t\t                                       <td><img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/");
                                        __w.Write(subitem2.Image);
                                        __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n\t\t\t\t\t\t\t\t\t\t\t                                <td><a href=\"");
                                        __w.Write(subitem2.Link);
                                        __w.Write("\" class=\"");
                                        __w.Write(subitem2.Classname);
                                        __w.Write("\">");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(subitem2.Title));
                                        __w.Write("</a></td>\r\n                                                                            \r\n                                                                            ");
                                        // The third level repeats the pattern; its entries' own
                                        // Items are never looked at.
                                        if (subitem2.Items.Count > 0)
                                        {
                                            __w.Write("\r\n                                                                                <td style=\"position: relative;\">\r\n                                                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/arrow_right.png\" alt=\"\">\r\n                                                                                    <table class=\"menupopuptbl3\" style=\"display: none;\">\r\n                                                                                        ");
                                            foreach (LS.Models.AssetMenuItem subitem3 in subitem2.Items)
                                            {
                                                __w.Write("\r\n                                                                                            <tr>      \r\n                                                                                                <td><img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/");
                                                __w.Write(subitem3.Image);
                                                __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                                                                <td><a href=\"");
                                                __w.Write(subitem3.Link);
                                                __w.Write("\" class=\"");
                                                __w.Write(subitem3.Classname);
                                                __w.Write("\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(subitem3.Title));
                                                __w.Write("</a></td>\r\n                                                                                            </tr>\r\n                                                                                        ");
                                            }
                                            __w.Write("\r\n                                                                                    </table>\r\n                                                                                </td>\r\n                                                                            ");
                                        }
                                        __w.Write("\r\n\r\n\t\t\t\t\t\t\t\t\t\t                                </tr>\r\n                                                                    ");
                                    }
                                    __w.Write("\r\n                                                                </table>\r\n                                                            </td>\r\n                                                        ");
                                }
                                __w.Write("\r\n\t\t\t\t\t\t\t                        </tr>\r\n                                                ");
                            }
                            __w.Write("\r\n                                                </table>\r\n                                            ");
                        }
                        __w.Write("\r\n\t\t\t\t                        </td>\r\n                                    ");
                    }
                    // The Location tab has three forms: with a location row it links to
                    // location.aspx; otherwise AssetCreate users get #addtolocation, whose click
                    // the head script turns into the map or dialog flow; everyone else gets the
                    // report of assets without a location. Each form is marked seltext on the
                    // location page.
                    __w.Write("\r\n\r\n                                    <td class=\"lef2\">&nbsp;\r\n                                        <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/map16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        ");
                    if (location.Rows.Count > 0)
                    {
                        __w.Write("\r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("location.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.location_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a>\r\n                                        ");
                    }
                    else if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetCreate))
                    {
                        __w.Write("\r\n                                            <a title=\"Add to location\" id=\"addtolocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                        __w.Write("&icon=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.location_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a>\r\n                                        ");
                    }
                    else
                    {
                        __w.Write("\r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\" ");
                        if (Currentpage == "asp.location_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a>\r\n                                        ");
                    }
                    __w.Write("\r\n                                        &nbsp;\r\n                                        <table border=\"0\" cellpadding=\"3\" cellspacing=\"0\" class=\"menupopuptbl\" style=\"display: none;\">\r\n                                            ");
                    // The popup's .haslocation rows are written only when a location exists; the
                    // .hasnolocation row is written for AssetCreate users in both cases but hidden
                    // when a location exists, so the head script's removal handler can reveal it
                    // without a reload.
                    if (location.Rows.Count > 0)
                    {
                        __w.Write("\r\n                                                <tr class=\"haslocation\" ");
                        if (location.Rows.Count == 0)
                        {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/map16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("location.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.location_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a></td>\r\n                                                </tr>\r\n                                                <tr class=\"haslocation\" ");
                        if (location.Rows.Count == 0)
                        {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                                    <td><a class=\"printlocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("PrintPreview.aspx?assetid=");
                        __w.Write(location.Rows[0]["AssetID"]);
                        __w.Write("&type=location\">Print location</a></td>\r\n                                                </tr>\r\n                                                <tr class=\"haslocation\" ");
                        if (location.Rows.Count == 0)
                        {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                                    <td><a class=\"printlocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("PrintPreview.aspx?assetid=");
                        __w.Write(location.Rows[0]["AssetID"]);
                        __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                                </tr>\r\n                                                ");
                        // The remove entry needs AssetCreate and passes the location row's AssetID
                        // and RelationID; its id matches the removal handler in the head script.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetCreate))
                        {
                            __w.Write("\r\n                                                    <tr class=\"haslocation\" ");
                            if (location.Rows.Count == 0)
                            {
                                __w.Write("style=\"display: none;\"");
                            }
                            __w.Write(">\r\n                                                        <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                        <td><a id=\"removelocation\" title=\"remove from location\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("asset.aspx?AssetID=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["AssetID"]));
                            __w.Write("&rid=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["RelationID"]));
                            __w.Write("\">Remove from location</a></td>\r\n                                                    </tr>\r\n                                                ");
                        }
                    }
                    // This add row carries the same #addtolocation id and URL as the tab link
                    // written for assets without a location.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetCreate))
                    {
                        __w.Write("\r\n                                                <tr class=\"hasnolocation\" ");
                        if (location.Rows.Count > 0)
                        {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/gpin16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a title=\"Add to location\" id=\"addtolocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                        __w.Write("&icon=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
                        __w.Write("\">Add to location</a> </td>\r\n                                                </tr> \r\n                                            ");
                    }
                    __w.Write("   \r\n                                        </table>\r\n                                    </td>\r\n                                    \r\n                                    ");
                    // The Powershell tab appears only when definitions exist, so categories[0] and
                    // PowershellDefinitions[0] below always have an element.
                    if (PowershellDefinitions.Count > 0)
                    {
                        // Projects each definition to its category and keeps the first entry per
                        // CategoryId; GroupBy yields groups in the order their keys first appear.
                        // Example: definitions A (category 2), B (category 1), C (category 2) give
                        // categories [2, 1].
                        List<LS.Models.Powershell.PowershellCategory> categories = PowershellDefinitions
                            .Select(x => new LS.Models.Powershell.PowershellCategory { CategoryId = x.CategoryId, Icon = x.CategoryIcon, Name = x.CategoryName })
                            .GroupBy(x => x.CategoryId, (key, grp) => grp.FirstOrDefault())
                            .ToList();
                        __w.Write("\r\n                                        <td class=\"lef2\">\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/powershell.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Extradata.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("&amp;maindet=");
                        // The tab itself opens the first category with the very first definition:
                        // in the example, maindet=2 and subdet=A. cfgname here carries the
                        // category name, while the popup links below pass the fixed value
                        // ExtraData.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(categories[0].CategoryId));
                        __w.Write("&amp;cfgname=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(categories[0].Name));
                        __w.Write("&amp;subdet=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions[0].Name));
                        __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                        __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions[0].Name));
                        __w.Write("\" ");
                        if (Currentpage == "asp.extradata_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Powershell data</a>&nbsp;\r\n                                            <table class=\"menupopuptbl\" style=\"display: none;\" cellspacing=\"0\" cellpadding=\"3\" border=\"0\">\r\n                                                <tbody>\r\n                                                    ");
                        // One popup row per category, each with a second-level table listing that
                        // category's definitions.
                        foreach (LS.Models.Powershell.PowershellCategory category in categories)
                        {
                            __w.Write("\r\n                                                        <tr>\r\n\t\t\t\t\t\t\t\t                            <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(category.Icon);
                            __w.Write("\" width=\"16\" hspace=\"2\" height=\"16\" align=\"absbottom\"></td>\r\n\t\t\t\t\t\t\t\t                            <td>\r\n\t\t\t\t\t\t\t\t                                <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Extradata.aspx?AssetID=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                            __w.Write("&amp;maindet=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(category.CategoryId));
                            __w.Write("&amp;cfgname=ExtraData&amp;subdet=");
                            // Each category link opens that category's first definition: category
                            // 1 in the example opens B.
                            __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name));
                            __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                            __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name));
                            __w.Write("\" ");
                            // A category is marked seltext when the request's maindet equals its
                            // ID as text; a child is marked when subdet equals its name exactly,
                            // so a difference in case does not match.
                            if (Request["maindet"] == category.CategoryId.ToString())
                            {
                                __w.Write("class=\"seltext\"");
                            }
                            __w.Write(">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(category.Name));
                            __w.Write("</a>\r\n\t\t\t\t\t\t\t\t                            </td>\r\n                                                            <td style=\"position: relative;\">\r\n\t\t\t\t\t\t\t\t\t                            <img style=\"float: right; font-size: 16px; opacity: 0.7;\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/arrow_right.png\" alt=\"\" width=\"16\" height=\"16\">\r\n\t\t\t\t\t\t\t\t\t                            <table class=\"menupopuptbl2\" style=\"display: none;\">\r\n                                                                    <tbody>\r\n                                                                        ");
                            // Filters the full definition list again for each category, keeping
                            // the original order within the category.
                            var thisChildren = PowershellDefinitions.Where(x => x.CategoryId == category.CategoryId).ToList();
                            foreach (var child in thisChildren)
                            {
                                __w.Write("\r\n                                                                            <tr> \r\n\t\t\t\t\t\t\t\t\t                                            <td>\r\n\t\t\t\t\t\t\t\t\t                                                <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/");
                                __w.Write(child.GetIcon);
                                __w.Write("\" width=\"16\" hspace=\"2\" height=\"16\" align=\"absbottom\">\r\n\t\t\t\t\t\t\t\t\t                                            </td>\r\n\t\t\t\t\t\t\t\t\t\t\t                                    <td>\r\n\t\t\t\t\t\t\t\t\t\t\t                                        <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Extradata.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                                __w.Write("&amp;maindet=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(child.CategoryId));
                                __w.Write("&amp;cfgname=ExtraData&amp;subdet=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(child.Name));
                                __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                                __w.Write(System.Web.HttpUtility.UrlEncode(child.Name));
                                __w.Write("\" ");
                                if (Request["subdet"] == child.Name)
                                {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(child.Name));
                                __w.Write("</a>\r\n\t\t\t\t\t\t\t\t\t\t\t                                    </td>\r\n                                                                            </tr>\r\n                                                                        ");
                            }
                            __w.Write("\r\n                                                                    </tbody>\r\n                                                                </table>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    ");
                        }
                        __w.Write("\r\n                                                </tbody>\r\n                                            </table>\r\n                                        </td>\r\n                                    ");
                    }
                    // Event log, Report and History tabs need type -1 and a non-empty OS.
                    if (DsAsset.Rows[0]["assettype"].ToString() == "-1"
                                   && DsAsset.Rows[0]["OS"].ToString() != "")
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("events.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.events_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                                Event log\r\n                                            </a>&nbsp; </td>\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/report.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("comprep.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.comprep_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                                Report\r\n                                            </a>&nbsp; \r\n                                        </td>\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/history.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("hist.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.hist_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                                History\r\n                                            </a>&nbsp; \r\n                                        </td>\r\n                                    ");
                    }
                    // The Deployments tab uses the same type, OSCode and PackageDeploy test as the
                    // Deploy Package entry and also needs at least one deployment; the count is
                    // shown in the label.
                    if (DsAsset.Rows[0]["assettype"].ToString() == "-1" && DsAsset.Rows[0]["OSCode"].ToString() != "0" && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381" && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S" && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195" && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S" && LS.User.Current().IsInRole(LS.Enums.Permission.PackageDeploy) && DeploymentCount != 0)
                    {
                        __w.Write("\r\n                                    <td class=\"lef2\">&nbsp;\r\n                                        <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/package.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("assetDeployments.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.assetdeployments_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                        Deployments(");
                        __w.Write(DeploymentCount);
                        __w.Write(")\r\n                                        </a>&nbsp;\r\n                                    </td>\r\n                                    ");
                    }
                    // Scanned OIDs appears when OID keys exist or the asset has an SnmpOID; the
                    // number shown is OIDKeys.Count, so an asset with only an SnmpOID shows (0).
                    if (OIDKeys.Count > 0 || !string.IsNullOrEmpty(DsAsset.Rows[0]["SnmpOID"].ToString()))
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/node-design.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("assetOIDs.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.assetoids_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                                Scanned OIDs&nbsp;(");
                        __w.Write(OIDKeys.Count);
                        __w.Write(")\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                    }
                    // Docs appears for users with AssetDocuments or when documents already exist;
                    // the count suffix is added only when DocCount is not zero.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetDocuments) || DocCount > 0)
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/page_attach.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetDocs.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.assetdocs_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                            <span id=\"docsTitle\">\r\n                                                Docs");
                        if (DocCount != 0) { Response.Write("(" + DocCount + ")"); }
                        __w.Write("\r\n                                            </span>\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                    }
                    // Comments follows the same rule with AssetComment rights and CommentCount.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetComment) || CommentCount > 0)
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/comments.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetComments.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.assetcomments_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                                <span id=\"commentsTitle\">\r\n                                                    Comments");
                        if (CommentCount != 0) { Response.Write("(" + CommentCount + ")"); }
                        __w.Write("\r\n                                                </span>\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                    }
                    // The Tickets tab needs at least one ticket; the suffix counts only unclosed
                    // ones, so 4 tickets with 1 open show Tickets (1) and all closed show no
                    // number.
                    if (tickets > 0)
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetTickets.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.assettickets_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Tickets");
                        if (unclosedtickets > 0)
                        {
                            __w.Write("&nbsp;(");
                            __w.Write(unclosedtickets);
                            __w.Write(")");
                        }
                        __w.Write("</a>&nbsp;</td>\r\n                                    ");
                    }
                    // Scan time is offered only for type -1.
                    if (DsAsset.Rows[0]["assettype"].ToString() == "-1")
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/scantime.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetScanTime.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.assetscantime_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                                Scan time\r\n                                            </a> &nbsp;\r\n                                        </td>\r\n                                    ");
                    }
                    // HasErrors adds an Errors tab styled with the error class instead of .lef2,
                    // so it has no hover popup.
                    if (HasErrors)
                    {
                        __w.Write("\r\n                                    <td class=\"error\">&nbsp;\r\n                                        <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/everror.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("errors.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.errors_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                            Errors\r\n                                        </a>&nbsp;\r\n                                    </td>\r\n                                    ");
                    }
                    // A custom page adds one more tab whose icon and title are HTML-encoded from
                    // CustomAssetPage.
                    if (CustomAssetPage != null)
                    {
                        __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(CustomAssetPage.Icon));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("CustomAssetPage.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
                        __w.Write("\" ");
                        if (Currentpage == "asp.customassetpage_aspx")
                        {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\r\n                                                ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(CustomAssetPage.Title));
                        __w.Write("\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            ");
                }
            }
            // Renders the content page's assetdetail markup inside #assetcontent after the header
            // and tabs; child 0 was added by __BuildControlContent2.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write(" \r\n    </td>\r\n        </tr>\r\n        ");
            // The footer row and the polling script both need a loaded row.
            if (DsAsset.Rows.Count != 0)
            {
                // The footer needs an existing asset of a type other than 66 and a request path
                // containing asset.aspx, so other pages using this master get no scan line.
                if (Request["new"] != "1" && DsAsset.Rows[0]["assettype"].ToString() != "66"
                    && System.Web.HttpContext.Current.Request.Url.AbsolutePath.Contains("asset.aspx"))
                {
                    __w.Write("\r\n              <tr class=\"compmenu sml\" style=\"width: 100%;\">\r\n                <td colspan=\"2\" align=\"right\" style=\"width: 100%; border-top:1px solid #CCCCCC;color:#727272;\">\r\n                    <div style=\"float: right; margin-right: 5px;\">\r\n                        ");
                    // Any exception while writing the scan line, such as casting a null date
                    // column, is swallowed; text already written before the failure stays in the
                    // output.
                    try
                    {
                        __w.Write("\r\n                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/dashboardsm.gif\" width=\"10\" height=\"10\" /> Scanned by ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["scanserver"]));
                        __w.Write(" at \r\n                            ");
                        // Date choice: an empty lasttried or one equal to lastseen writes
                        // lastseen, otherwise lasttried is written. The format joins the user's
                        // DateFormat with ' HH:mm:ss', so 'dd-MM-yyyy' becomes 'dd-MM-yyyy
                        // HH:mm:ss'.
                        if (DsAsset.Rows[0]["lasttried"].ToString() == "")
                        {
                            __w.Write(((System.DateTime)DsAsset.Rows[0]["lastseen"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                            __w.Write("\r\n                            ");
                        }
                        else if (DsAsset.Rows[0]["lastseen"].ToString() == DsAsset.Rows[0]["lasttried"].ToString())
                        {
                            __w.Write(((System.DateTime)DsAsset.Rows[0]["lastseen"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                            __w.Write("\r\n                                ");
                        }
                        else
                        {
                            __w.Write(((System.DateTime)DsAsset.Rows[0]["lasttried"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                            __w.Write("\r\n                                ");
                        }
                    }
                    catch { }
                    __w.Write("\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            ");
                }
                __w.Write("\r\n      </table>\r\n      ");
                // Builds the URL the status poller loads, for existing assets of types other than
                // 66; unlike the footer, this script is written on every page that uses this
                // master.
                if (Request["new"] != "1" && DsAsset.Rows[0]["assettype"].ToString() != "66")
                {
                    string url;
                    // Type 71 is sent as assettype=11; every other type passes its own value.
                    if (DsAsset.Rows[0]["assettype"].ToString() == "71")
                    {
                        url = LS.General.PathPrefix() + "scanstatus.aspx?assettype=11&scanserver=" + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()) + "&assetunique=";
                    }
                    else
                    {
                        url = LS.General.PathPrefix() + "scanstatus.aspx?assettype=" + DsAsset.Rows[0]["assettype"]
                            + "&scanserver=" + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()) + "&assetunique=";
                    }
                    // The assetunique parameter holds the assetunique column for type -1, the
                    // first master host's Address for type 71 when one exists, and the IP address
                    // otherwise.
                    if (DsAsset.Rows[0]["assettype"].ToString() == "-1")
                    {
                        url += System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["assetunique"].ToString());
                    }
                    else if (DsAsset.Rows[0]["assettype"].ToString() == "71" && DsHost.Count != 0 && DsHost.Where(x => x.IsMaster).Any())
                    {
                        // Any and the Count test guarantee the [0] index exists; for type 71
                        // without a master host the IP address is used instead.
                        url += System.Web.HttpUtility.UrlEncode(DsHost.Where(x => x.IsMaster).ToList()[0].Address);
                    }
                    else
                    {
                        url += System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["ip address"].ToString());
                    }
                    // The script turns off jQuery's ajax caching so each poll and ping reaches the
                    // server; the ping request is written only when an IP address exists, matching
                    // the #pingimg test in the header.
                    __w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n                $.ajaxSetup(({ cache: false }));\r\n                ");
                    if (!string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString()))
                    {
                        __w.Write("\r\n                $.getJSON(window.pathPrefix + 'ping.aspx', { assetid: ");
                        __w.Write(DsAsset.Rows[0]["assetid"].ToString());
                        __w.Write(" }, function(data) {\r\n                    switch (data.Status) {\r\n                        case 1: //online\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/ok.png\");\r\n                            break;\r\n                        case 2: //offline\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/nok.png\");\r\n                            break;\r\n                        case 3: //vproAMT\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/orange.png\");\r\n                            break;\r\n                        default: //neutral response\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/neutral.png\");\r\n                    }\r\n\r\n                });\r\n                ");
                    }
                    // #scanstatus is loaded at once and again every 10000 ms; the #scanimage rel
                    // value is compared between polls, and a change from 1 to 0 reloads the page.
                    // JavaScript's == treats the attribute text '0' as equal to 0, so string
                    // values compare correctly.
                    __w.Write("\r\n\r\n                var oldstatus;\r\n\r\n                $(\"#scanstatus\").load('");
                    __w.Write(url);
                    __w.Write("', function() {\r\n                    oldstatus = $(\"#scanimage\").attr(\"rel\");\r\n                });\r\n\r\n                oldstatus = $(\"#scanimage\").attr(\"rel\");\r\n                var newstatus = 1;\r\n\r\n                setInterval(function() {\r\n                    $(\"#scanstatus\").load('");
                    __w.Write(url);
                    __w.Write("', function() {\r\n                        //$(\"#frm\").attr(\"src\",\"rescan.aspx\");\t\r\n                        newstatus = $(\"#scanimage\").attr(\"rel\");\r\n                        if (newstatus == 0 && oldstatus == 1)\r\n                        {\r\n                            location.reload();\r\n                        }\r\n                        oldstatus = newstatus;\r\n                    });\r\n                }, 10000);\r\n\r\n            });\r\n        </script>\r\n        ");
                }
            }
        }

        /// <summary>
        /// Sets up the control tree: nests this master under ~/main.master, disables view state for
        /// it and its children, and registers the two templates that fill the parent's HeadContent
        /// and MainContent placeholders by calling the build callbacks above. These names must
        /// match placeholder IDs declared by the parent master.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.asset_master __ctrl)
        {
            __ctrl.MasterPageFile = "~/main.master";
            // With view state off, nothing rendered by this master survives a postback through
            // view state, so every value has to be produced again on each request.
            __ctrl.EnableViewState = false;
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The literal only adds whitespace; with a parent master set, the parent's templates
            // produce the actual page markup.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n      "));
        }

        /// <summary>
        /// The framework calls this while initialising the master; base initialisation runs first
        /// and the tree is built after it, so the master page file and content templates are in
        /// place before the parent master is applied.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
