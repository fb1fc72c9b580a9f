namespace ASP {
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.IO;
    using LS;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class map_aspx : global::Maps, System.Web.IHttpHandler {
        private static bool __initialized;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public map_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Map.aspx";
            if ((map_aspx.__initialized == false)) {
                dependencies = new string[4];
                dependencies[0] = "~/Map.aspx";
                dependencies[1] = "~/Map.aspx.cs";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                map_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                map_aspx.__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }

        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<title>");
            
            if ((((this.Request["AssetID"] != null) 
                        && !(this.Request["AssetID"].ToString().Equals(""))) 
                        && (this.Request["new"] != "1")
                        && (this.assetdata.Rows.Count > 0))) {
                
                    __w.Write(this.Server.HtmlEncode(assetdata.Rows[0]["Assetname"].ToString()));
                
            }
            else {
                
                __w.Write("Ralvorix | New location");
                
            }
            
            __w.Write("</title>\r\n<style type=\"text/css\">\r\n    #items \r\n    {\r\n        width: 140px;\r\n   " +
                    "     height: 330px;   \r\n        float: left;\r\n        overflow-y: auto;\r\n    }" +
                    "\r\n    #items div \r\n    {\r\n        float: left;   \r\n        height: auto;\r\n    " +
                    "    margin: 2px;\r\n        padding: 3px;\r\n        border: dashed 1px #09f;\r\n   " +
                    " }\r\n    #items div span, #items div img \r\n    {\r\n        float: left; \r\n        " +
                    "margin-right: 2px;  \r\n    }\r\n    .draggable \r\n    {\r\n        box-shadow: 7px 6px 8" +
                    "px #777777;\r\n        border-radius: 5px;\r\n    }\r\n    .draggable:hover, .draggab" +
                    "le a:hover, .draggable img:hover\r\n    {\r\n        cursor: move;   \r\n    }\r\n    .delm" +
                    "apasset {\r\n        float: right;\r\n        margin-left: 3px;\r\n        cursor: poin" +
                    "ter;\r\n    }\r\n    .delmapasset img:hover {\r\n        cursor: pointer !important;\r\n    " +
                    "}\r\n    #map \r\n    {\r\n        float: left;\r\n        position: relative;\r\n        w" +
                    "idth: 100%;\r\n    }\r\n    .assetpin\r\n    { \r\n        height: auto;\r\n        margin" +
                    ": 2px;\r\n        padding: 3px;\r\n        z-index: 10;\r\n        background:#121212;" +
                    "\r\n\t    background:-webkit-gradient(linear, 0 0, 0 100%, from(#666666), to(#121212))" +
                    ";\r\n\t    background:-moz-linear-gradient(#666666, #121212);\r\n\t    background:-o-lin" +
                    "ear-gradient(#666666, #121212);\r\n\t    background:linear-gradient(#666666, #121212);" +
                    "\r\n\t    border: 1px solid #555555;\r\n    }\r\n    .assetpin span, .assetpin img \r\n   " +
                    " {\r\n        margin-right: 2px;   \r\n    }\r\n    #map a\r\n    {\r\n        color: #ffff" +
                    "ff;\r\n    }\r\n    #navigationLeft \r\n    {\r\n        border-right: 1px solid #B6B6B6" +
                    ";\r\n        height: 100%;\r\n        left: 0;\r\n        position: fixed;\r\n        top:" +
                    " 71px;\r\n        width: 150px;\r\n        z-index: 5;\r\n    }\r\n        \r\n    #userco" +
                    "ntent {\r\n        border-top: medium none;\r\n        float: none;\r\n        left: aut" +
                    "o;\r\n        margin: 0 0 10px 110px;\r\n        min-height: 575px;\r\n        padding: 0" +
                    " 0 10px 152px;\r\n        *padding-left: 0px;\r\n        position: static;\r\n        top" +
                    ": auto;\r\n        width: auto;\r\n    }\r\n    \r\n    #frfileupload iframe {\r\n        bor" +
                    "der: none;\r\n        width: 100%;\r\n        height: 130px;\r\n        overflow: hidden" +
                    ";  \r\n        border:0;\r\n        width: 100%;\r\n        height: 100%; \r\n    }\r\n    " +
                    ".hidden {\r\n        display: none;\r\n    }\r\n    #doarrow \r\n    {\r\n        position: a" +
                    "bsolute; \r\n        behavior:url(-ms-transform.htc); \r\n        -moz-transform:rota" +
                    "te(-42deg); \r\n        -webkit-transform:rotate(-42deg); \r\n        -ms-transform:rot" +
                    "ate(-42deg); \r\n        top: 170px; \r\n        *top: 206px;\r\n        left: 152px;\r\n " +
                    "       z-index: 5;\r\n        display: none;\r\n    }\r\n    \r\n    div.assetpin:after " +
                    "{\r\n\t    content:\"\";\r\n\t    position:absolute;\r\n\t    bottom:-15px; /* value = - b" +
                    "order-top-width - border-bottom-width */\r\n\t    left:2px; /* controls horizontal posi" +
                    "tion */\r\n\t    border-width:15px 10px 0; /* vary these values to change the angle of th" +
                    "e vertex */\r\n\t    border-style:solid;\r\n\t    border-color: #121212 transparent;\r\n    " +
                    "    display:block; \r\n        width:0;\r\n    }\r\n    \r\n    div.positionedasset:after\r\n" +
                    "    {\r\n        content:\"\";\r\n\t    position:absolute;\r\n\t    bottom:-14px; /* value" +
                    " = - border-top-width - border-bottom-width */\r\n\t    left:2px; /* controls horizonta" +
                    "l position */\r\n\t    border-width:15px 10px 0; /* vary these values to change the angle o" +
                    "f the vertex */\r\n\t    border-style:solid;\r\n\t    border-color: #00333E transparent;" +
                    "\r\n        display:block; \r\n        width:0;\r\n    }\r\n    #map div.positionedasset" +
                    "\r\n    { \r\n        height: auto;\r\n        margin: 2px;\r\n        padding: 3px;\r\n  " +
                    "      z-index: 10;\r\n        background:#00333E;\r\n        background:-webkit-gradie" +
                    "nt(linear, 0 0, 0 100%, from(#0077ff), to(#00333E));\r\n\t    background:-moz-linear-gr" +
                    "adient(#0077ff, #00333E);\r\n\t    background:-o-linear-gradient(#0077ff, #00333E);\r\n\t " +
                    "   background:linear-gradient(#0077ff, #00333E);\r\n\t    border: none;\r\n    }\r\n    .hid" +
                    "denpin {\r\n        font-size:0px;\r\n        line-height:0;\r\n        margin:0;\r\n     " +
                    "   padding:0;\r\n    }\r\n\r\n    .dragimg {\r\n        vertical-align: middle;\r\n    }\r\n</sty" +
                    "le>\r\n<script src=\"");
            
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/JSON2.js\" type=\"text/javascript\"></script>\r\n");
            
            if (((this.assetdata.Rows.Count > 0) 
                        || (this.Request["new"] == "1"))) {
                
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n\r\n        // will hold assets added this t" +
                        "urn\r\n        var addedassets = new Array();\r\n        var addednr = 0;\r\n        " +
                        "var assetid = Math.round(Math.random()*(-10000) - 1);\r\n        var imgpercent =" +
                        " 100;\r\n        ");
                
                if (this.Request["new"] != "1") {
                    
                    __w.Write("assetid = \'");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["assetid"]));
                    
                    __w.Write("\';");
                    
                }
                
                __w.Write("\r\n        var keypressed = true;\r\n        var mapscrolling = true;\r\n        var " +
                        "locationfill = false;\r\n        var zoom = 1;\r\n        var scale = 1;\r\n        $" +
                        "(document).ready(function () {\r\n        \r\n            var currentMousePos = { " +
                        "x: -1, y: -1 };\r\n            $(document).mousemove(function(event) {\r\n           " +
                        "     currentMousePos.x = event.pageX;\r\n                currentMousePos.y = event" +
                        ".pageY;\r\n            });\r\n        \r\n            if ($.browser.msie && $.browse" +
                        "r.version <= 7) {\r\n                $(\"#Maincontent\").css(\'width\', $(\'#headimg\').widt" +
                        "h() + 150 + \'px\');\r\n            }\r\n\r\n            // drop on the map\r\n            $" +
                        "(\'#usercontent\').droppable({\r\n                drop: function (event, ui) {\r\n      " +
                        "              ui.draggable.css(\'top\', ui.position.top + \'px\');\r\n                " +
                        "    ui.draggable.css(\'left\', ui.position.left + \'px\');\r\n                    ui.dr" +
                        "aggable.attr(\'data-left\', ui.position.left);\r\n                    ui.draggable.a" +
                        "ttr(\'data-top\', ui.position.top);\r\n                    $(\'#map\').append(ui.draggab" +
                        "le);\r\n                    setDraggable();\r\n                }, tolerance: \'touch\'\r\n" +
                        "            });\r\n\r\n            $(document).on(\'click\', \'.delmapasset\', function(e" +
                        ") {\r\n                e.preventDefault();\r\n                $(\'#relationstodelete\')." +
                        "val($(\'#relationstodelete\').val() + ($(\'#relationstodelete\').val() == \'\' ? \'\' : " +
                        "\';\') + $(this).parent().parent().data(\'relation\'));\r\n                $(this).p" +
                        "arent().parent().remove();\r\n\r\n                //Code below: remove asset from asse" +
                        "tlist\r\n                var assetName = $(this).parent().text();\r\n                v" +
                        "ar oneRow = addedassets.filter(function(k) {\r\n                    return (k[1] ==" +
                        " assetName);\r\n                });\r\n\r\n                var newAssetList = addedasset" +
                        "s;\r\n                addedassets.filter(function (v, i) {\r\n                    if (" +
                        "v == oneRow[0]) {\r\n                        newAssetList.splice(i, 1);\r\n              " +
                        "      }\r\n                });\r\n\r\n                addedassets = newAssetList;\r\n     " +
                        "       });\r\n\r\n            $(\"#slider-range\").slider({\r\n                range: " +
                        "\"min\",\r\n                min: 50,\r\n                max: 200,\r\n                s" +
                        "tart: 100,\r\n                values: 0,\r\n                slide: function (event, ui" +
                        ") {\r\n                    doSliderSlide(ui.value);\r\n                }\r\n            })" +
                        ";\r\n            $(\"#slider-range\").slider(\'value\', 100);\r\n\r\n            $(document)" +
                        ".on(\'click\', \'#restslider\', function(e) {\r\n                e.preventDefault();" +
                        "\r\n                $(\"#slider-range\").slider(\"value\", $(\"#slider-range\").slider(\"op" +
                        "tion\", \"start\") );\r\n                imgpercent = 100;\r\n                $(\'#map\').c" +
                        "ss({ \'zoom\': \'100%\', \'-moz-transform\': \'scale(1)\' });\r\n                $(\'#map\').a" +
                        "ttr(\'data-zoom\', 1);\r\n                $(\'#sliderdata\').html(\'100%\');\r\n        " +
                        "        $(window).resize();\r\n            });\r\n\r\n            var shownames = true" +
                        ";\r\n            $(document).on(\'click\', \'#showallnames\', function (e) {\r\n        " +
                        "        e.preventDefault();\r\n                if (shownames) {\r\n                  " +
                        "  $(\'#map .draggable span, #map .draggable div\').addClass(\'hiddenpin\');\r\n        " +
                        "            $(\'#map .draggable\').css(\'width\', \'18px\');\r\n\r\n                    $(\'" +
                        "#map .draggable .delmapasset\').hide();\r\n                    $(this).parent().pre" +
                        "v().find(\'img\').attr(\'src\', \'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/eye.png\');\r\n                    shownames = false;\r\n                }\r\n      " +
                        "          else {\r\n                    $(\'#map .draggable span, #map .draggable " +
                        "div\').removeClass(\'hiddenpin\');\r\n                    $(\'#map .draggable\').css(" +
                        "\'width\', \'\');\r\n                    $(\'#map .draggable .delmapasset\').show();\r\n  " +
                        "                  $(this).parent().prev().find(\'img\').attr(\'src\', \'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/eye-red.png\');\r\n                    shownames = true;\r\n                }" +
                        "\r\n            });\r\n\r\n            $(document).on(\'click\', \'#map .draggable " +
                        ".dragimg\', function () {\r\n                if (!$(this).parent().find(\'span\')." +
                        "hasClass(\'hiddenpin\')) {\r\n                    $(this).parent().find(\'span, div\').ad" +
                        "dClass(\'hiddenpin\');\r\n                    $(this).parent().css(\'width\', \'18px\');\r" +
                        "\n                    $(this).parent().find(\'.delmapasset\').hide();\r\n             " +
                        "   }\r\n                else {\r\n                    $(this).parent().find(\'span, " +
                        "div\').removeClass(\'hiddenpin\');\r\n                    $(this).parent().find(\'." +
                        "delmapasset\').show();\r\n                    setSinglePin($(this).parent());\r\n     " +
                        "           }\r\n            });\r\n\r\n            $(document).on(\'click\', \'#resetassets" +
                        "\', function(e) {\r\n                e.preventDefault();\r\n                $(\"#slider" +
                        "-range\").slider(\"value\", $(\"#slider-range\").slider(\"option\", \"start\") );\r\n    " +
                        "            imgpercent = 100;\r\n                $(\'#map\').css({ \'zoom\': \'100%\', \'-mo" +
                        "z-transform\': \'scale(1)\' });\r\n                $(\'#sliderdata\').html(\'100%\');\r\n          " +
                        "  \r\n                if($.browser.firefox == true) $(\'#map\').css({\'margin-top\': " +
                        "\'0px\', \'margin-left\': \'0px\'});\r\n            \r\n                $(\'#map .draggable " +
                        "span\').css(\'display\', null);\r\n                $(\'.delmapasset\').css(\'display\', null)" +
                        ";\r\n            \r\n                var currentheight = $(window).scrollTop() + 5;\r\n    " +
                        "            var currentwidth = $(window).scrollLeft() + 5;\r\n                var wid" +
                        "ests = 0;\r\n            \r\n                $(\'.assetpin\').each(function() { \r\n       " +
                        "             $(this).css({ \'left\': currentwidth + \'px\', \'top\': currentheight + \'px" +
                        "\', \'border\': \'dashed 1px #f11\'});\r\n                    $(this).attr(\'data-left\'," +
                        " currentwidth);\r\n                    $(this).attr(\'data-top\', currentheight);\r\n\r" +
                        "\n                    currentheight += 30 + parseInt($(this).find(\'div\').length) * 1" +
                        "6;\r\n                    \r\n                    if(widests < $(this).width() + current" +
                        "width) widests = $(this).width() + currentwidth;\r\n                    if(currentheig" +
                        "ht > $(\'#headimg\').height() - 25) {\r\n                        currentheight = 5;\r\n " +
                        "                       currentwidth += widests + 5;\r\n                    }\r\n      " +
                        "          });\r\n                setAllPins();\r\n                setDraggable();\r\n " +
                        "           });\r\n\r\n            $(document).on(\'click\', \'#savemap\', function(e) {\r\n   " +
                        "             e.preventDefault();\r\n                if($(\'#location\').val() == \"\") {" +
                        "\r\n                    CustomAlert(\'No location name entered.\', \'Error\', \'error\');\r\n" +
                        "                }\r\n                else {\r\n                    var assets = new Ob" +
                        "ject();\r\n                    var todelete = $(\'#relationstodelete\').val().split(\'" +
                        ";\');\r\n                    $(\'.assetpin\').each(function() {\r\n                       " +
                        " var top = parseInt($(this).attr(\'data-top\'));\r\n                        top += par" +
                        "seInt($(this).find(\'div\').length * 16);\r\n                        assets[parseInt" +
                        "($(this).data(\'relation\'))] = parseInt($(this).attr(\'data-left\')) + \';\' + top;\r\n " +
                        "                   });\r\n                    $(\'#items div\').each(function() {\r\n   " +
                        "                     assets[parseInt($(this).data(\'relation\'))] = \'-1;-1\';\r\n     " +
                        "               });\r\n                    $.post(\'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("AssetActions.aspx?action=savemap&assetid=\' + assetid, { \"Relations\": JSON.string" +
                        "ify(assets), \"delete\": JSON.stringify(todelete), \"description\": $(\'#descriptio" +
                        "n\').val(), \"location\": $(\'#location\').val(), \"relationsadd\": $(\'#relationstoadd" +
                        "\').val() }, function(data) {\r\n                        var dat = JSON.parse(data)" +
                        ";\r\n                        if(dat.Error) {\r\n                            CustomAler" +
                        "t(dat.Emsg, \"Error\", \"error\");\r\n                        }\r\n                        e" +
                        "lse {\r\n                            window.onbeforeunload = null;\r\n                 " +
                        "           window.location = \"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("asset.aspx?assetid=\" + dat.AddedRows[0][0];\r\n                        }\r\n         " +
                        "           });\r\n                }\r\n            });\r\n\r\n            $(document)." +
                        "on(\'click\', \'#deletemap\', function(e) {\r\n                e.preventDefault();\r\n" +
                        "                CustomConfirmdialog(\'Are you sure you want to delete this location" +
                        "?\', function (data) {\r\n                    if (data) {\r\n                       " +
                        " $.post(\'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("AssetActions.aspx?action=deletemap&assetid=\' + assetid,\'\', function(data) {\r\n     " +
                        "                       window.onbeforeunload = null;\r\n                            w" +
                        "indow.location = \"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("Default.aspx\";\r\n                        });\r\n                    }\r\n        " +
                        "            else return false;\r\n                });\r\n            });\r\n        \r" +
                        "\n            $(document).on(\'click\', \'#addassets\', function(e) {\r\n               " +
                        " e.preventDefault();\r\n                StandardAppendDialog(\'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("AssetActions.aspx?action=selectasset&multiple=1&type=location\', \'Add assets\', fun" +
                        "ction (data) {\r\n                    var obj = jQuery.parseJSON(data);\r\n          " +
                        "          var assets = new Array();\r\n                    var allok = true;\r\n    " +
                        "                var err = \'Some of these assets have already been added.\';\r\n       " +
                        "             for(var i = 0; i < obj.AddedRows.length; i++) {\r\n                     " +
                        "   for(var j = 0; j < addedassets.length; j++) {\r\n                            if(a" +
                        "ddedassets[j][0] == obj.AddedRows[i][0]) {\r\n                                allo" +
                        "k = false;\r\n                                break;\r\n                            }\r" +
                        "\n                        }\r\n                        ");
                
                if (this.Request["new"] != "1") {
                    
                    __w.Write(" \r\n                            if(obj.AddedRows[i][0] == \'");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["assetid"]));
                    
                    __w.Write("\') {err = \'Assets cannot be placed on itself.\'; allok = false; break;} \r\n      " +
                            "                  ");
                    
                }
                
                __w.Write("\r\n                        if(!allok) break;\r\n                        assets.push(" +
                        "obj.AddedRows[i][0]);\r\n                    }   \r\n                    if(allok) {\r" +
                        "\n                        var currentheight = $(window).scrollTop() + 55;\r\n    " +
                        "                    var currentwidth = $(window).scrollLeft() + 5;\r\n             " +
                        "           var widests = 50;\r\n                        for(var i = 0; i < obj.Added" +
                        "Rows.length; i++) {\r\n                            if($(\'.assetpin\').length < 30) {\r" +
                        "\n                                while(collisionDetection(currentwidth, currenthe" +
                        "ight)) {\r\n                                    currentheight += 5;\r\n              " +
                        "                      if(currentheight > 450 || currentheight > $(\'#headimg\').hei" +
                        "ght() - 25) {\r\n                                        currentheight = 5; \r\n        " +
                        "                                currentwidth += widests + 20;\r\n                  " +
                        "                  }\r\n                                }\r\n                           " +
                        " }\r\n                            addednr--;\r\n                        \r\n            " +
                        "                var childhtml = \'<div data-left=\"\' + (currentwidth - parseInt($(\'#headi" +
                        "mg\').css(\'left\') == \'auto\' ? \'0\' : $(\'#headimg\').css(\'left\'))) + \'\" data-top=\"\' + (cu" +
                        "rrentheight - parseInt($(\'#headimg\').css(\'top\') == \'auto\' ? \'0\' : $(\'#headimg\')." +
                        "css(\'top\'))) + \'\" style=\"position: absolute; left: \' + currentwidth + \'px; top: \' + cu" +
                        "rrentheight + \'px; border: dashed 1px #f11;white-space: nowrap\" class=\"ui-widget-con" +
                        "tent draggable stippel ui-draggable assetpin\" data-relation=\"\' + addednr + \'\" title=\"\'" +
                        " + obj.AddedRows[i][1] + \'\"><img class=\"dragimg\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/\' + obj.AddedRows[i][2] + \'\" width=\"16\" height=\"16\"/><span><a class=\"pop" +
                        "up\" style=\"display:inline-block\" href=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("asset.aspx?AssetID=\' + obj.AddedRows[i][0] + \'\" rel=\"\' + obj.AddedRows[i][0] + \'\">" +
                        "\' + obj.AddedRows[i][1] + \'</a><a href=\"#\" title=\"delete\" class=\"delmapasset\" sty" +
                        "le=\"display:inline-block\"><img alt=\"del\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/delete.png\" width=\"10\" height=\"10\" /></a></span>\';\r\n               " +
                        "             if(obj.AddedRows[i][3] != \"\" && obj.AddedRows[i][4] != \"\")\r\n          " +
                        "                  {\r\n                                childhtml += \'<div class=\"la" +
                        "stlogon\" style=\"margin-top: 2px;\"><img src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("thumbnail.aspx?user=\' + obj.AddedRows[i][3] + \'&domain=\' + obj.AddedRows[i][4] + \'" +
                        "&size=16\' + obj.AddedRows[i][7] + \'\" alt=\"\" width=\"16\" height=\"16\" style=\"border-" +
                        "radius: 2px;\"/>\';\r\n                                if(!(obj.AddedRows[i][4] == \"" +
                        "..\" && obj.AddedRows[i][3] == \"Unauthenticated\")){\r\n                            " +
                        "        childhtml += \'<a href=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("user.aspx?username=\' + obj.AddedRows[i][3] + \'&userdomain=\' + obj.AddedRows[i][4] " +
                        "+ \'\" class=\"popup\" rel=\"u||\' + obj.AddedRows[i][4] + \'||\' + obj.AddedRows[i][3] + \'" +
                        "\">\' + obj.AddedRows[i][5] + \'</a>\';\r\n                                }else{\r\n   " +
                        "                                 childhtml += \'<span>Built-in Admin</span>\';\r\n     " +
                        "                           }\r\n                                childhtml += \'</" +
                        "div>\';\r\n                            }\r\n                            if(obj.AddedRo" +
                        "ws[i][6] != \"\") {\r\n                                var rows = obj.AddedRows[i][6].sp" +
                        "lit(\'|||||\');\r\n                                for(var j = 0; j < rows.length; j+" +
                        "+) {\r\n                                    childhtml += \'<div class=\"locrelation\" st" +
                        "yle=\"margin-top: 2px;\"><img src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("thumbnail.aspx?user=\' + rows[j].split(\'|||\')[0] + \'&domain=\' + rows[j].split(\'|||\')" +
                        "[1] + \'&size=16\' + rows[j].split(\'|||\')[3] + \'\" alt=\"\" width=\"16\" height=\"16\" st" +
                        "yle=\" border-radius: 2px;\"/>\';\r\n                                    if(!(rows[j]" +
                        ".split(\'|||\')[1] && rows[j].split(\'|||\')[0] == \"Unauthenticated\")){\r\n            " +
                        "                            childhtml += \'<a href=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("user.aspx?username=\' + rows[j].split(\'|||\')[0] + \'&userdomain=\' + rows[j].split(" +
                        "\'|||\')[1] + \'\" class=\"popup\" rel=\"u||\' + rows[j].split(\'|||\')[1] + \'||\' + rows" +
                        "[j].split(\'|||\')[0] + \'\">\' + rows[j].split(\'|||\')[2] + \'</a>\';  \r\n              " +
                        "                      }else{\r\n                                        childhtml += " +
                        "\'<span>Built-in Admin</span>\';\r\n                                    }\r\n        " +
                        "                            childhtml += \'</div>\';\r\n                                }" +
                        "\r\n                            }\r\n\r\n                            childhtml += \'</div>" +
                        "\';\r\n                            $(\'#map\').append(childhtml);\r\n\r\n                  " +
                        "          addedassets.push(obj.AddedRows[i]);\r\n                            $(\'#r" +
                        "elationstoadd\').val($(\'#relationstoadd\').val() + ($(\'#relationstoadd\').val() == \'\' ?" +
                        " \'\' : \';\') + addednr + \'|\' + obj.AddedRows[i][0]);\r\n                            cu" +
                        "rrentheight += 30;\r\n                            if(widests < $(\"#map\").find(\"[data-" +
                        "relation=\'\" + addednr + \"\']\").width()) widests = $(\"#map\").find(\"[data-relation=\'" +
                        "\" + addednr + \"\']\").width();\r\n                            if(currentheight > $(\'#hea" +
                        "dimg\').height() - 25) {\r\n                                currentheight = 5;\r\n    " +
                        "                            currentwidth += widests + 20;\r\n                       " +
                        "     }\r\n                        }\r\n                    \r\n                        se" +
                        "tDraggable();\r\n                    }\r\n                    else CustomAlert(err, \'E" +
                        "rror\', \'error\');\r\n                }, \'900px\');\r\n            });\r\n        \r\n     " +
                        "       $(\"#frfileupload iframe\").attr(\"src\", \'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("AssetActions.aspx?action=imgupload&assetid=\' + assetid); //reload iframe FIX\r\n\r\n  " +
                        "          $(\"#frfileupload\").dialog({\r\n                autoOpen: false,\r\n       " +
                        "         title: \"Upload image\",\r\n                width: \"440px\",\r\n               " +
                        " close: function (event, ui) { UploadImg(event, ui); },\r\n                modal: tr" +
                        "ue,\r\n                draggable: false,\r\n                buttons: {\r\n               " +
                        "     \"Ok\": function () {\r\n                        //access iframe trick\r\n        " +
                        "                $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').click();\r\n  " +
                        "                      $(\'#frfileupload iframe\').contents().find(\'#loading\').css(\"v" +
                        "isibility\", \"visible\");\r\n\r\n                    },\r\n                    \"Cancel" +
                        "\": function () {\r\n                        $(this).dialog(\"close\");\r\n              " +
                        "      }\r\n                }\r\n            });\r\n            \r\n            $(docume" +
                        "nt).off(\'click\', \'#imgUpload\');\r\n            $(document).on(\'click\', \'#imgUploa" +
                        "d\', function (event) {\r\n                event.preventDefault();\r\n                $" +
                        "(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').css(\"display\", \"none\");\r\n       " +
                        "         $(\"#frfileupload\").dialog(\'open\');\r\n            });\r\n        \r\n        " +
                        "    ");
                
                if ((!(this.Request["aid"] == null) 
                            && (this.Request["aid"] != ""))) {
                    
                    DataTable fetchAsset = DB.ExecuteDataset("SELECT tsysAssetTypes.AssetTypeIcon16, tblAssets.AssetID, tblAssets.AssetName\r\n            " +
                            "                FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Asse" +
                            "ttype = tsysAssetTypes.AssetType\r\n                            WHERE tblAsse" +
                            "ts.AssetID=@p1", true, new IDbDataParameter[] { DB.NewDBParameter("@p1", this.Request["aid"]) });
                    
                    __w.Write("\r\n                    var currentheight = 55;\r\n                    var cur" +
                            "rentwidth = 5;\r\n                    var widests = 50;\r\n                    whil" +
                            "e(collisionDetection(currentwidth, currentheight)) {\r\n                       " +
                            " currentheight += 5;\r\n                        if(currentheight > $(\'#headimg\')" +
                            ".height() - 25) {\r\n                            currentheight = 5;\r\n             " +
                            "               currentwidth += widests + 5;\r\n                        }\r\n      " +
                            "              }\r\n                    $(\'#map\').append(\'<div style=\"position:" +
                            " absolute; left: \' + currentwidth + \'px; top: \' + currentheight + \'px; border: das" +
                            "hed 1px #f11;\" class=\"ui-widget-content draggable stippel ui-draggable assetpi" +
                            "n positionedasset\" data-relation=\"\' + (--addednr) + \'\" data-left=\"\' + currentwidth " +
                            "+ \'\" data-top=\"\' + currentheight + \'\" title=\"");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetName"].ToString()));
                    
                    __w.Write("\"><img src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetTypeIcon16"].ToString()));
                    
                    __w.Write("\"/><span><a class=\"popup\" href=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("asset.aspx?AssetID=");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetID"].ToString()));
                    
                    __w.Write("\" rel=\"");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetID"].ToString()));
                    
                    __w.Write("\">");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetName"].ToString()));
                    
                    __w.Write("</a></span><a href=\"#\" title=\"delete\" class=\"delmapasset\"><img alt=\"del\" src=" +
                            "\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/delete.png\" width=\"10\" height=\"10\"/></a></div>\');\r\n                " +
                            "    if(widests < $(\"#map\").find(\"[data-relation=\'\" + addednr + \"\']\").width() " +
                            "+ currentwidth) widests = $(\"#map\").find(\"[data-relation=\'\" + addednr + \"\']\").w" +
                            "idth() + currentwidth;\r\n\r\n                    var daasset = new Array();\r\n  " +
                            "                  daasset[0] = \'");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetID"].ToString()));
                    
                    __w.Write("\';\r\n                    daasset[1] = \'");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetName"].ToString()));
                    
                    __w.Write("\';\r\n                    daasset[2] = \'");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetTypeIcon16"].ToString()));
                    
                    __w.Write("\';\r\n                    addedassets.push(daasset);\r\n                    $(\'" +
                            "#relationstoadd\').val($(\'#relationstoadd\').val() + ($(\'#relationstoadd\').val() " +
                            "== \'\' ? \'\' : \';\') + addednr + \'|\' + \'");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(fetchAsset.Rows[0]["AssetID"].ToString()));
                    
                    __w.Write("\');\r\n            ");
                    
                }
                
                __w.Write("\r\n            $(window).resize();\r\n        });\r\n    \r\n        function setDraggab" +
                        "le() {\r\n            $(document).on(\'mouseover\', \'.draggable\', function() {\r\n       " +
                        "         $(this).draggable({\r\n                    //helper: \'clone\',\r\n           " +
                        "         //handle: \'img\',\r\n                    zIndex:10000,\r\n                    st" +
                        "art: function (event, ui) {\r\n                        $(\'#map a\').removeClass(\'popu" +
                        "p\');\r\n                        $(this).css(\'border\', \'\');\r\n                    \r\n         " +
                        "               // remove existing hover \r\n                        $(\'#load\').hide();" +
                        "\r\n                        $(this).addClass(\'draggedAsset\');\r\n                    }" +
                        ",\r\n                    drag: function(evt,ui) {\r\n                        // zoom fix" +
                        "\r\n                        if($.browser.chrome) {\r\n                            var cha" +
                        "ngeLeft = ui.position.left - ui.originalPosition.left; // find change in left\r\n     " +
                        "                       ui.position.left = ui.originalPosition.left + changeLeft /" +
                        " (( scale)); // adjust new left by our zoomScale\r\n                            var cha" +
                        "ngeTop = ui.position.top - ui.originalPosition.top; // find change in top\r\n        " +
                        "                    ui.position.top = ui.originalPosition.top + changeTop / scale;" +
                        " // adjust new top by our zoomScale\r\n                        }\r\n                   " +
                        "     else {\r\n                            var zoom = $(\"#map\").attr(\'data-zoom\');\r\n" +
                        "                            ui.position.left = ui.position.left / (( zoom)); \r\n    " +
                        "                        ui.position.top = ui.position.top / zoom; \r\n              " +
                        "          }\r\n\r\n                        // don\'t let draggable to get outside of " +
                        "the canvas\r\n                        if (ui.position.left < 0) \r\n                  " +
                        "          ui.position.left = 0;\r\n                        if (ui.position.left + 16" +
                        " > $(\'#headimg\').width()) {\r\n                            ui.position.left = $(\'#hea" +
                        "dimg\').width() - 16;\r\n                        }   \r\n                        if (ui." +
                        "position.top < 0)\r\n                            ui.position.top = 0;\r\n              " +
                        "          if (ui.position.top + $(this).height() > $(\'#headimg\').height())\r\n        " +
                        "                    ui.position.top = $(\'#headimg\').height() - $(this).height();" +
                        "\r\n                    \r\n                    },\r\n                    stop: functio" +
                        "n (event, ui) {\r\n                        $(this).attr(\'data-left\', ui.position.left" +
                        ");\r\n                        $(this).attr(\'data-top\', ui.position.top);\r\n                 " +
                        "       $(\'#map a\').not(\'.delmapasset\').addClass(\'popup\');\r\n                       " +
                        " $(this).removeClass(\'draggedAsset\');\r\n                    }\r\n                });" +
                        "\r\n            });\r\n        }\r\n    \r\n        function UploadImg(event, ui) {\r\n     " +
                        "       //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frf" +
                        "ileupload iframe\").attr(\"src\"));\r\n            //var json = $.parseJSON(data);\r\n     " +
                        "       // alert(data);\r\n        }\r\n\r\n\r\n        function closeIframe(data) {\r\n\r\n  " +
                        "          if (data == \"error: no file selected\") {\r\n                CustomAlert(" +
                        "\"please select file\", \"Error\", \"error\");\r\n                //reload iframe\r\n   " +
                        "             $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr" +
                        "(\"src\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\')." +
                        "css(\"display\", \"none\");\r\n            } else if (data == \"Error: during uploading s" +
                        "cript\") {\r\n                CustomAlert(\"error during uploading file\", \"Error\", " +
                        "\"error\");\r\n                //reload iframe\r\n                $(\"#frfileupload ifra" +
                        "me\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#fr" +
                        "fileupload iframe\').contents().find(\'#btnOKimg\').css(\"display\", \"none\");\r\n       " +
                        "     } else if (data == \"Error: filesize exeeded\") {\r\n                CustomAlert(" +
                        "\"Max size exceeded(standard 4MB)\", \"Error\", \"error\");\r\n                $(\"#frf" +
                        "ileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n         " +
                        "       $(\'#frfileupload iframe\').contents().find(\'#btnOKimg\').css(\"display\", \"none" +
                        "\");\r\n            }\r\n            else {\r\n                $(\'#headimg\').css({ \'width" +
                        "\': \'auto\', \'height\': \'auto\' });\r\n                $(\'#headimg\').attr(\'src\', \'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("img/spinnerLarge.gif\');\r\n                $(\'#frfileupload\').dialog(\'close\');\r\n" +
                        "                setTimeout(function() {\r\n                    $(\'#headimg\').attr(\'" +
                        "src\', \'");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("assetpictures/\' + assetid + \'(temp).jpg?ddd=\' + Math.round(Math.random()*10000));\r" +
                        "\n                    $(\'#headimg\').load(function() {\r\n                        $(w" +
                        "indow).resize();\r\n                    });\r\n                }, 500);\r\n            " +
                        "\r\n            }\r\n        }\r\n\r\n        $(document).on(\'click\', \'#goback\', functio" +
                        "n(e) {\r\n            e.preventDefault();\r\n            if($(this).attr(\'href\') == " +
                        "\'#\') parent.history.back();\r\n            else window.location = $(this).attr(\'hre" +
                        "f\');\r\n        });\r\n    \r\n        window.onbeforeunload = function() {\r\n         " +
                        "   return \"Continue without saving?\";\r\n        };\r\n\r\n        $(window).resize(" +
                        "function() {\r\n            for(var i = 1; i < 6; i++) {\r\n                $(\'#relati" +
                        "onsNewHeader td:nth-child(\' + i + \')\').css(\'width\', $(\'#userRelationsTable tr:nt" +
                        "h-child(2) td:nth-child(\' + i + \')\').width() + \'px\');\r\n            }\r\n         " +
                        "   $(\'#mapparent\').css({ \'width\': $(\'#headimg\').width() + \'px\', \'height\': $(\'#he" +
                        "adimg\').height() + \'px\' });\r\n        });\r\n        \r\n        function setSinglePin" +
                        "(thiselement)\r\n        {\r\n            var width = thiselement.find(\'span\').css(\'d" +
                        "isplay\') == \'none\' ? 18 : thiselement.find(\'span\').width() + 20;\r\n            var" +
                        " width2 = thiselement.find(\'span\').css(\'display\') == \'none\' ? 18 : thiselement.fin" +
                        "d(\'div.lastlogon a\').width() + 20;\r\n            if(thiselement.find(\'span\').css(\'d" +
                        "isplay\') != \'none\') {\r\n                thiselement.find(\'div.locrelation a\').each" +
                        "(function () {\r\n                    if(thiselement.width() + 20 > width2) width2 =" +
                        " thiselement.width() + 20;\r\n                });\r\n            }\r\n            thiselement" +
                        ".css(\'width\', width2 > width ? width2 : width + \'px\');\r\n            thiselement.cs" +
                        "s(\'height\', thiselement.height() + \'px\');\r\n        }\r\n    </script>\r\n");
                
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            
            if (((this.assetdata.Rows.Count > 0) 
                        || (this.Request["new"] == "1"))) {
                
                __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      <" +
                        "tr>\r\n        ");
                
                if (LS.User.Current().IsInRole(LS.Enums.Permission.LocationEdit)) {
                    
                    __w.Write("\r\n        <td id=\"navigationLeft\" width=\"150\" valign=\"top\" bgcolor=\"#FFFFF" +
                            "F\">\r\n            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=" +
                            "\"0\">\r\n                <tr><td class=\"tabheader\">Location options</td></tr>" +
                            "\r\n                <tr>\r\n                    <td>\r\n                        <tab" +
                            "le width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n             " +
                            "               <tr style=\"height: 18px;\">\r\n                                <" +
                            "td width=\"16\" align=\"center\" valign=\"middle\" style=\"padding: 1px;\">\r\n         " +
                            "                           <img src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/save.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                   " +
                            "             </td>\r\n                                <td align=\"left\" cl" +
                            "ass=\"stippel\"><a href=\"#\" id=\"savemap\">Save location</a></td>\r\n               " +
                            "             </tr>\r\n                            ");
                    
                    if (this.Request["new"] != "1") {
                        
                        __w.Write("\r\n                                <tr style=\"height: 18px;\">\r\n      " +
                                "                              <td width=\"16\" align=\"center\" valign=\"m" +
                                "iddle\" style=\"padding: 1px;\">\r\n                                        " +
                                "<img src=\"");
                        
                        __w.Write(LS.General.PathPrefix());
                        
                        __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n            " +
                                "                        </td>\r\n                                    <td al" +
                                "ign=\"left\" class=\"stippel\"><a href=\"#\" id=\"deletemap\">Delete location</" +
                                "a></td>\r\n                                </tr>\r\n                          " +
                                "  ");
                        
                    }
                    
                    __w.Write("\r\n                            <tr style=\"height: 18px;\">\r\n               " +
                            "                 <td width=\"16\" align=\"center\" valign=\"middle\" style=\"pa" +
                            "dding: 1px;\">\r\n                                    <img src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/return.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/>\r\n              " +
                            "                  </td>\r\n                                ");
                    
                    if (this.Request["new"] == "1") {
                        
                        __w.Write("<td align=\"left\" class=\"stippel\"><a id=\"goback\" href=\"#\">Go back</a></" +
                                "td>");
                        
                    }
                    else {
                        
                        __w.Write("<td align=\"left\" class=\"stippel\"><a id=\"goback\" href=\"");
                        
                        __w.Write(LS.General.PathPrefix());
                        
                        __w.Write("asset.aspx?AssetID=");
                        
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["Assetid"]));
                        
                        __w.Write("\">Go back</a></td>");
                        
                    }
                    
                    __w.Write("\r\n                            </tr>\r\n                        </table>\r" +
                            "\n                    </td>\r\n                </tr>\r\n                <tr><td " +
                            "class=\"tabheader\">Location actions</td></tr>\r\n                <tr>\r\n              " +
                            "      <td>\r\n                        <table width=\"100%\" border=\"0\" cellsp" +
                            "acing=\"0\" cellpadding=\"0\">\r\n                            <tr style=\"height" +
                            ": 18px;\">\r\n                                <td width=\"16\" align=\"center\" val" +
                            "ign=\"middle\" style=\"padding: 1px;\">\r\n                                    <im" +
                            "g src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/image.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                 " +
                            "               </td>\r\n                                <td align=\"left\" cla" +
                            "ss=\"stippel\"><a id=\"imgUpload\" href=\"#\">Change image</a></td>\r\n               " +
                            "             </tr>\r\n                            <tr style=\"height: 18px;\">" +
                            "\r\n                                <td width=\"16\" align=\"center\" valign=\"mi" +
                            "ddle\" style=\"padding: 1px;\">\r\n                                    <img src=" +
                            "\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/plusbl.png\" width=\"12\" height=\"12\" hspace=\"1\" />\r\n                " +
                            "                </td>\r\n                                <td align=\"left\" cl" +
                            "ass=\"stippel\"><a href=\"#\" id=\"addassets\">Add assets to location</a></td>\r\n    " +
                            "                        </tr>\r\n                            <tr style=\"height" +
                            ": 18px;\">\r\n                                <td width=\"16\" align=\"center\" val" +
                            "ign=\"middle\" style=\"padding: 1px;\">\r\n                                    <im" +
                            "g src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/reset.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                 " +
                            "               </td>\r\n                                <td align=\"left\" cl" +
                            "ass=\"stippel\"><a href=\"#\" id=\"resetassets\">Set to default position</a></td>" +
                            "\r\n                            </tr>\r\n                            <tr style=" +
                            "\"height: 18px;\">\r\n                                <td width=\"16\" align=\"cent" +
                            "er\" valign=\"middle\" style=\"padding: 1px;\">\r\n                               " +
                            "     <img src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/eye-red.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                " +
                            "                </td>\r\n                                <td align=\"left\" cl" +
                            "ass=\"stippel\"><a href=\"#\" id=\"showallnames\">Toggle asset names</a></td>\r\n       " +
                            "                     </tr>\r\n                        </table>\r\n              " +
                            "      </td>\r\n                </tr>\r\n            </table>\r\n            <tab" +
                            "le width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n             " +
                            "   <tr><td class=\"tabheader\">Image zoom &nbsp; <a style=\"font-size: 10px;\" h" +
                            "ref=\"#\" id=\"restslider\">reset</a></td></tr>\r\n                <tr><td><div id" +
                            "=\"slider-range\"></div></td></tr>\r\n                <tr><td><center><div style=\"m" +
                            "argin-top: 5px;\" id=\"sliderdata\">100%</div></center></td></tr>\r\n            <" +
                            "/table>\r\n            <p style=\"margin-top: 15px; margin-left: 10px; float: le" +
                            "ft; width: 135px;\">Add assets and drag them to the appropriate location.</p>\r\n" +
                            "        </td>\r\n        ");
                    
                }
                
                __w.Write("\r\n\r\n            <td id=\"usercontent\" valign=\"top\" bgcolor=\"#FFFFFF\">\r\n            " +
                        "    ");
                
                if (this.Request["new"] != "1") {
                    
                    __w.Write("\r\n                    <div class=\"compback\" style=\"border-bottom: 1px solid" +
                            " #B6B6B6; width: 100%;\">\r\n                    <table width=\"100%\" border=\"" +
                            "0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n                        <tr>\r\n     " +
                            "                       <td width=\"52\" ><img src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/");
                    
                    __w.Write(this.Server.HtmlEncode(assetdata.Rows[0]["AssetTypeIcon48"].ToString()));
                    
                    __w.Write("\" alt=\"\" hspace=\"14\" vspace=\"3\"/></td>\r\n                            <td>\r" +
                            "\n                                <table border=\"0\" cellspacing=\"2\" cellpad" +
                            "ding=\"0\">\r\n                                    <tr>\r\n                        " +
                            "              <td class=\"lijntje\">\r\n                                        " +
                            "<span class=\"bigt\" >");
                    
                    __w.Write(this.Server.HtmlEncode(assetdata.Rows[0]["Assetname"].ToString()));
                    
                    __w.Write("</span>\r\n                                      </td>\r\n                      " +
                            "              </tr>\r\n                                </table>\r\n            " +
                            "                </td>\r\n                        </tr>\r\n                    " +
                            "</table>\r\n                </div>\r\n                ");
                    
                }
                
                __w.Write("\r\n                <div width=\"100%\" id=\"assetdata\" style=\"margin-left: 5px; " +
                        "margin-top: 5px;\">\r\n                    <table border=\"0\" cellpadding=\"0\" cel" +
                        "lspacing=\"0\" >\r\n                        <tr>\r\n                            <td a" +
                        "lign=\"left\" valign=\"top\"><strong>Location name:</strong>&nbsp;</td>\r\n            " +
                        "                <td align=\"left\" class=\"stippel\">\r\n                             " +
                        "   <input style=\"width: 220px;\" typ=\"text\" name=\"location\" type=\"text\" id=\"loca" +
                        "tion\" class=\"required stylish\" value=\"");
                
                try {
                    
                    __w.Write(this.Server.HtmlEncode(assetdata.Rows[0]["AssetName"].ToString()));
                    
                }
                catch {
                }
                
                __w.Write("\"/>\r\n                            </td>\r\n                        </tr>\r\n       " +
                        "                 <tr>\r\n                            <td align=\"left\" valign=\"t" +
                        "op\"><strong>Description:</strong>&nbsp;</td>\r\n                            <td alig" +
                        "n=\"left\" class=\"stippel\">\r\n                                <textarea cols=\"40\"" +
                        " rows=\"5\" name=\"description\" type=\"text\" id=\"description\" class=\"required stylis" +
                        "h\">");
                
                try {
                    
                    __w.Write(this.Server.HtmlEncode(assetdata.Rows[0]["Description"].ToString()));
                    
                }
                catch {
                }
                
                __w.Write("</textarea>\r\n                            </td>\r\n                        </tr>" +
                        "\r\n                    </table>\r\n                    <img id=\"doarrow\" alt=\"\" s" +
                        "rc=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/dragdrop.png\"/>\r\n                    <div align=\"left\" style=\"margin-top" +
                        ": 10px; margin-bottom: 10px; position: relative\">\r\n                        <div " +
                        "id=\"frfileupload\">\r\n                            <iframe marginheight=\"0\" margi" +
                        "nwidth=\"0\" frameborder=\"0\"></iframe>\r\n                        </div>\r\n         " +
                        "               <input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n       " +
                        "             </div>\r\n                </div>\r\n                <div id=\"mapparent" +
                        "\" style=\"margin-left: 5px; position: relative; background-color: white;\">\r\n       " +
                        "             <div id=\"map\" style=\"width: 100%; height: 100%; transform-origin: 0 " +
                        "0 0; -webkit-transform-origin: 0 0;position: relative;\" data-zoom=\"1\">\r\n           " +
                        "             <img id=\"headimg\" style=\"position: absolute; left: 0px; top: 0px;\" src" +
                        "=\"\r\n                            ");
                
                string floorMap = "";
                try{floorMap=Request["assetid"];} catch {}
                if ((floorMap == null || floorMap.IndexOfAny(new char[] { '/', '\\', ':' }) < 0)
                    && File.Exists(Server.MapPath("~/")+ "assetpictures/" + floorMap + ".jpg"))
                {
                
                    
                     __w.Write(LS.General.PathPrefix());__w.Write( "assetpictures/");
                     __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Uri.EscapeDataString(floorMap ?? "")));__w.Write( ".jpg?ddd=");__w.Write(System.Web.HttpUtility.HtmlEncode( new Random().Next(0, 10000)));
                }
                else
                {
                
                    
                    __w.Write(LS.General.PathPrefix());__w.Write( "images/floormap.png");
                }
                
                __w.Write("\r\n                        \"/>\r\n                    </div>\r\n               " +
                        " </div>\r\n            </td>\r\n\r\n            <input type=\"hidden\" id=\"relationst" +
                        "odelete\" name=\"relationstodelete\"/>\r\n            <input type=\"hidden\" id=\"relati" +
                        "onstoadd\" name=\"relationstoadd\"/>\r\n    </table>\r\n    ");
                
                this.Server.Execute(LS.General.PathPrefix() + "Asset/Location/LocationPins.aspx?deletable=1&AssetID=" + this.Request["AssetID"]);
                
            }
            else {
                
                __w.Write("\r\n    <span style=\"color: #ff0000; margin-left: 30px; margin-top: 30px; float:" +
                        " left;\">Missing asset ID.</span>\r\n");
                
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(map_aspx __ctrl) {
            
            __ctrl.MasterPageFile = "~/main.master";
            
            __ctrl.ResponseEncoding = "utf-8";
            
            __ctrl.EnableViewState = false;
            
            __ctrl.EnableEventValidation = false;
            
            this.InitializeCulture();
            
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(map_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1966690180;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
