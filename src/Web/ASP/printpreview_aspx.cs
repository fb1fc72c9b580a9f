namespace ASP {
    #line 7 "/var/www/html/PrintPreview.aspx"
    using System;
    
    #line default
    #line hidden
    #line 2 "/var/www/html/PrintPreview.aspx"
    using System.Web;
    
    #line default
    #line hidden
    #line 4 "/var/www/html/PrintPreview.aspx"
    using LS;
    
    #line default
    #line hidden
    #line 5 "/var/www/html/PrintPreview.aspx"
    
    #line default
    #line hidden
    #line 3 "/var/www/html/PrintPreview.aspx"
    using System.IO;
    
    #line default
    #line hidden
    #line 8 "/var/www/html/PrintPreview.aspx"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    #line 6 "/var/www/html/PrintPreview.aspx"
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/PrintPreview.aspx"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.HttpResponse", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class printpreview_aspx : global::PrintPreview, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public printpreview_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/PrintPreview.aspx";
            if ((ASP.printpreview_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/PrintPreview.aspx";
                dependencies[1] = "~/PrintPreview.aspx.cs";
                ASP.printpreview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.printpreview_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.printpreview_aspx @__ctrl) {
            #line 1 "/var/www/html/PrintPreview.aspx"
            @__ctrl.ResponseEncoding = "utf-8";
            
            #line default
            #line hidden
            
            #line 1 "/var/www/html/PrintPreview.aspx"
            @__ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 1 "/var/www/html/PrintPreview.aspx"
            @__ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            
            #line 1 "/var/www/html/PrintPreview.aspx"
            this.InitializeCulture();
            
            #line default
            #line hidden
            System.Web.UI.RenderMethod @__tmp = new System.Web.UI.RenderMethod(this.@__Render__control1);
            @__ctrl.SetRenderMethodDelegate(@__tmp);
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www." +
                    "w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org" +
                    "/1999/xhtml\">\r\n\r\n    ");
            
            #line 25 "/var/www/html/PrintPreview.aspx"
 if (Request["type"].ToString() == "location") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <head>\r\n            <title>Location - ");
            
            #line 27 "/var/www/html/PrintPreview.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(assetdata.Rows[0]["AssetName"]));
            
            #line default
            #line hidden
            @__w.Write("</title>\r\n            <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line 28 "/var/www/html/PrintPreview.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/style.aspx?");
            
            #line 28 "/var/www/html/PrintPreview.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" />\r\n            <script src=\"");
            
            #line 29 "/var/www/html/PrintPreview.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/jquery-1.9.1.min.js?");
            
            #line 29 "/var/www/html/PrintPreview.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n            <style type=\"text/css\">\r\n                #map \r\n                {\r\n                    float: left;\r\n                    position: relative;\r\n                    width: 100%;\r\n                }\r\n                #map > div\r\n                { \r\n                    height: auto;\r\n                    margin: 2px;\r\n                    padding: 3px;\r\n                    z-index: 10;\r\n                    background:#121212;\r\n                    background:-webkit-gradient(linear, 0 0, 0 100%, from(#666666), to(#121212));\r\n\t                background:-moz-linear-gradient(#666666, #121212);\r\n\t                background:-o-linear-gradient(#666666, #121212);\r\n\t                background:linear-gradient(#666666, #121212);\r\n\t                border: 1px solid #555555;\r\n                }\r\n                #map div span, #map div img \r\n                {\r\n                    float: left;\r\n                    margin-right: 2px;   \r\n                }\r\n                #map a\r\n                {\r\n                    color: #ffffff;\r\n                }\r\n                .draggable \r\n                {\r\n                    box-shadow: 7px 6px 8px #777777;\r\n                    border-radius: 5px;\r\n                }\r\n                .draggable img \r\n                {\r\n                    cursor: pointer;\r\n                }\r\n                div.assetpin:after {\r\n\t                content:\"\";\r\n\t                position:absolute;\r\n\t                bottom:-15px; /* value = - border-top-width - border-bottom-width */\r\n\t                left:2px; /* controls horizontal position */\r\n\t                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n\t                border-style:solid;\r\n\t                border-color: #121212 transparent;\r\n                    display:block; \r\n                    width:0;\r\n                }\r\n                #userRelationsTable thead td \r\n                {\r\n                    color: #333333;   \r\n                }\r\n                div.positionedasset:after\r\n                {\r\n                    content:\"\";\r\n\t                position:absolute;\r\n\t                bottom:-14px; /* value = - border-top-width - border-bottom-width */\r\n\t                left:2px; /* controls horizontal position */\r\n\t                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n\t                border-style:solid;\r\n\t                border-color: #00333E transparent;\r\n                    display:block; \r\n                    width:0;\r\n                }\r\n                #map div.positionedasset\r\n                { \r\n                    height: auto;\r\n                    margin: 2px;\r\n                    padding: 3px;\r\n                    z-index: 10;\r\n                    background:#00333E;\r\n                    background:-webkit-gradient(linear, 0 0, 0 100%, from(#0077ff), to(#00333E));\r\n\t                background:-moz-linear-gradient(#0077ff, #00333E);\r\n\t                background:-o-linear-gradient(#0077ff, #00333E);\r\n\t                background:linear-gradient(#0077ff, #00333E);\r\n\t                border: none;\r\n                }\r\n            </style>\r\n            <script type=\"text/javascript\">\r\n                var mapscrolling = false;\r\n                var keypressed = false;\r\n                var locationfill = false;\r\n     \r\n                 $(document).ready(function () {\r\n             \r\n                    ");
            
            #line 151 "/var/www/html/PrintPreview.aspx"
 if ((Request["print"] != null) && (Request["print"] == "1")) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        var temp = $('#map').clone();\r\n                        $('body').html(temp);\r\n                    ");
            
            #line 154 "/var/www/html/PrintPreview.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    for(var i = 1; i < 6; i++) {\r\n                        $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n                    }\r\n         \r\n                    $(window).resize(function() {\r\n                        for(var i = 1; i < 6; i++) {\r\n                            $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n                        }\r\n                    });\r\n         \r\n                    ");
            
            #line 167 "/var/www/html/PrintPreview.aspx"
 if (relationoffset != "0;0") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        $('#map div').each(function() {\r\n                            $(this).css({ 'left': $(this).data('left') + 'px', 'top': $(this).data('top') + 'px' });\r\n                            $(this).css('width', $(this).find('span').css('display') == 'none' ? '18px' : $(this).find('span').width() + 40 + 'px');\r\n                        });\r\n                    ");
            
            #line 170 "/var/www/html/PrintPreview.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                     \r\n                 $(window).trigger('resize');\r\n                });\r\n            </script>\r\n        </head>\r\n        <body> \r\n            <div id=\"map\" style=\"width: 100%; height: 100%; position: relative; transform-origin: 0 0 0; -webkit-transform-origin: 0 0;\" data-zoom=\"1\">\r\n                <img style=\"background-color: rgba(255,255,255,0);\" id=\"headimg\" src=\"\r\n                    ");
            
            #line 182 "/var/www/html/PrintPreview.aspx"
 string tempid = ""; try { tempid = Request["AssetID"]; } catch (Exception) { } 
            
            #line default
            #line hidden
            
            #line 183 "/var/www/html/PrintPreview.aspx"
 if (tempid != null && tempid.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(Server.MapPath("~/") + "assetpictures/" + tempid + ".jpg")) { 
            
            #line default
            #line hidden
            
            #line 185 "/var/www/html/PrintPreview.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("assetpictures/");
            
            #line 185 "/var/www/html/PrintPreview.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(tempid));
            
            #line default
            #line hidden
            @__w.Write(".jpg?ddd=");
            
            #line 185 "/var/www/html/PrintPreview.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(new System.Random().Next(0, 10000)));
            
            #line default
            #line hidden
            
            #line 186 "/var/www/html/PrintPreview.aspx"
 } else { 
            
            #line default
            #line hidden
            
            #line 188 "/var/www/html/PrintPreview.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/floormap.png");
            
            #line 189 "/var/www/html/PrintPreview.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                \"/>\r\n                    \r\n            </div>\r\n            ");
            
            #line 195 "/var/www/html/PrintPreview.aspx"
Server.Execute(LS.General.PathPrefix() + "Asset/Location/LocationPins.aspx?basic=" + System.Web.HttpUtility.UrlEncode(Request["basic"]) + "&AssetID=" + System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n        </body>\r\n    ");
            
            #line 197 "/var/www/html/PrintPreview.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n</html>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.printpreview_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -950543551;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
