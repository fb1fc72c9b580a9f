/*
 * Renders the Asset Radar settings page for a single scanning server: the server-side checks, and
 * the client script that keeps them up to date. The constructor records the page's two file
 * dependencies once in static fields. FrameworkInitialize builds the control tree, which hands all
 * output to one render method, and then registers those dependencies. The render method writes
 * markup whose buttons, status messages and mode menu are first set from the SingleServer values,
 * then kept current by a script that polls AssetRadarActions.aspx every five seconds. The script
 * also posts the user's clicks on mode, interface, compatibility-check and driver-install controls
 * to that same handler. Two other pages, InfoBlock.aspx and Interfaces.aspx, are run inline with
 * Server.Execute and their output is placed into the page.
 */
namespace ASP {
    
    
    /// <summary>
    /// Inherits the page logic from Scanning_AssetRadar_SingleServer, which is where the
    /// SingleServer values read during rendering come from. Because it implements IHttpHandler,
    /// ASP.NET can dispatch requests for SingleServer.aspx straight to this class.
    /// </summary>
    public class scanning_assetradar_singleserver_aspx : global::Scanning_AssetRadar_SingleServer, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances. It is set to true after the first constructor has computed the
        /// dependency list, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency object that GetWrappedFileDependencies built.
        /// FrameworkInitialize hands it to AddWrappedFileDependencies on every request.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///scanning_assetradar_singleserver_aspx コンストラクタ
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_assetradar_singleserver_aspx() {
            string[] dependencies;
            // Sets the app-relative path on every instance, before the one-time static setup
            // below.
            this.AppRelativeVirtualPath = "~/Scanning/AssetRadar/SingleServer.aspx";
            // Only the first instance reaches the block below. Every later instance reuses the
            // stored __fileDependencies.
            if ((global::ASP.scanning_assetradar_singleserver_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/AssetRadar/SingleServer.aspx";
                dependencies[1] = "~/Scanning/AssetRadar/SingleServer.aspx.cs";
                // The two paths, the markup file and its code file, are wrapped into one
                // dependency object. Changes to either file are then tied to this page.
                global::ASP.scanning_assetradar_singleserver_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_assetradar_singleserver_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///scanning_assetradar_singleserver_aspx.__BuildControlTree のコントロール ツリーの構築
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.scanning_assetradar_singleserver_aspx @__ctrl) {
            // Runs the page's culture setup before the render delegate is attached.
            this.InitializeCulture();
            // Replaces normal child-control rendering with __Render__control1. The page's whole
            // output therefore comes from that method. __ctrl is the page itself, passed from
            // FrameworkInitialize.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        ///scanning_assetradar_singleserver_aspx.__Render__control1 のレンダリング メソッド
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Starts an inline script block. Its document-ready handler may start the first status
            // poll.
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        ");

            // The polling timer is written into the script only when the licence grants feature
            // access. Without it, the page shows only the state that was rendered on the server.
            if (Licence.HasAccessToFeatures()) {

            @__w.Write("\r\n            radarRefreshTimeout = setTimeout(function () {\r\n                refreshAssetRadarState();\r\n            }, 5000);\r\n        ");

            }

            // refreshAssetRadarState clears any pending timer first, so only one poll is scheduled
            // at a time. It then posts the action getdataforservers for this server to
            // AssetRadarActions.aspx.
            @__w.Write("\r\n    });\r\n\r\n    function refreshAssetRadarState() {\r\n        clearTimeout(radarRefreshTimeout);\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'getdataforservers\',\r\n                servername: \'");
            // The server name is HTML-encoded and placed inside a single-quoted JavaScript string
            // literal in the posted data.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            // For each name in data.Columns, the callback reads the matching entry from
            // data.ReturnValues. It compares service and compatibility flags as the strings '0'
            // and '1'. The mode button is disabled when the service is not running or the server
            // is not compatible. After that, the button's image and label are set from the current
            // mode.
            @__w.Write("\'\r\n            },\r\n            function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            else {\r\n                for (var i = 0; i < data.Columns.length; i++) {\r\n                    var enableDisableAssetRadar = $(\'#enableDisableAssetRadar\');\r\n                    var btncheckcompatibility = $(\'.btncheckcompatibility\');\r\n                    var btncheckingcompatibility = $(\'.btncheckingcompatibility\');\r\n                    var btninstalldriver = $(\'.btninstalldriver\');\r\n                    var compatibilityLastScanned = $(\'.compatibilityLastScanned\');\r\n                    var serverDownError = $(\'.serverDownError\');\r\n                    var notCompatibleError = $(\'.notCompatibleError\');\r\n                    var serverIsCompatible = $(\'.serverIsCompatible\');\r\n                    var btninstallingdriver = $(\'.btninstallingdriver\');\r\n                    var radarNotCompatible = $(\'#radarNotCompatible\');\r\n                    var radarNotChecked = $(\'#radarNotChecked\');\r\n\r\n                    var dataRow = data.ReturnValues[data.Columns[i]];\r\n\r\n                    if (dataRow.IsServiceRunning === \'0\' || dataRow.IsAssetRadarCompatible === \'0\') {\r\n                        if (!enableDisableAssetRadar.hasClass(\'disabled\')) {\r\n                            enableDisableAssetRadar.addClass(\'disabled\');\r\n                        }\r\n                        enableDisableAssetRadar.attr(\'disabled\', \'disabled\');\r\n                    }\r\n                    else {\r\n                        enableDisableAssetRadar.removeClass(\'disabled\');\r\n                        enableDisableAssetRadar.removeAttr(\'disabled\');\r\n                    }\r\n                    $(\'#enableDisableAssetRadar > img\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            // The mode is compared with ===, and the value written here has no quotes, so this
            // test matches only when the posted field is a number. Mapping: 0 gives red_cross, 1
            // gives report, and any other value gives block. For example, 2 gives block.png.
            @__w.Write("images/\' + (dataRow.IsAssetRadarEnabled === ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(0));
            @__w.Write(" ? \'red_cross\' : (dataRow.IsAssetRadarEnabled === ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(1));
            // The label follows the same three-way mapping as the image: 0 gives Disabled, 1 gives
            // Logging Only, and anything else gives Enabled. A dropdown arrow is appended to the
            // label.
            @__w.Write(" ? \'report\' : \'block\')) + \'.png\');\r\n                    $(\'#enableDisableAssetRadar > span\').html((dataRow.IsAssetRadarEnabled === ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(0));
            @__w.Write(" ? \'Disabled\' : (dataRow.IsAssetRadarEnabled === ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(1));
            // The info block is shown only while the mode is 0. This matches the display parameter
            // that is sent to InfoBlock.aspx further down.
            @__w.Write(" ? \'Logging Only\' : \'Enabled\')) + \'&nbsp;▾\');\r\n                    if (dataRow.IsAssetRadarEnabled !== ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(0));
            // .next() relies on the markup order: the busy button comes directly after its action
            // button. When a check is pending and the service is running, the check button is
            // swapped for its busy sibling. When the server is compatible and running, the install
            // button is swapped in the same way. A later pair of blocks sets these show and hide
            // states again, so those later blocks decide the final visibility. The last-check
            // colour is red when the service is down or the server is incompatible, and green when
            // it is running and compatible. The next poll is scheduled only inside the success
            // callback, so the five-second cycle continues only while posts succeed.
            @__w.Write(") {\r\n                        $(\'#assetRadarInfoBlock\').hide();\r\n                    }\r\n                    else {\r\n                        $(\'#assetRadarInfoBlock\').show();\r\n                    }\r\n\r\n                    if (dataRow.CheckAssetRadarCompatibilityNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btncheckcompatibility.hide();\r\n                        btncheckcompatibility.next().show();\r\n                    }\r\n                    else {\r\n                        btncheckcompatibility.show();\r\n                        btncheckcompatibility.next().hide();\r\n                        if (dataRow.IsServiceRunning === \'0\' || dataRow.InstallAssetRadarDriverNow === \'1\') {\r\n                            if (!btncheckcompatibility.hasClass(\'disabled\')) {\r\n                                btncheckcompatibility.addClass(\'disabled\');\r\n                            }\r\n                        }\r\n                        else {\r\n                            btncheckcompatibility.removeClass(\'disabled\');\r\n                            if (dataRow.AssetRadarCompatibleLastScanned === \'\') {\r\n                                radarNotCompatible.hide();\r\n                                radarNotChecked.show();\r\n                            } else {\r\n                                radarNotCompatible.show();\r\n                                radarNotChecked.hide();\r\n                            }\r\n                        }\r\n                    }\r\n\r\n                    if (dataRow.IsAssetRadarCompatible === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btninstalldriver.hide();\r\n                        btninstalldriver.next().show();\r\n                    }\r\n                    else {\r\n                        btninstalldriver.show();\r\n                        btninstalldriver.next().hide();\r\n                        if (dataRow.IsServiceRunning === \'0\' || dataRow.AssetRadarCompatibleLastScanned === \'\' || dataRow.CheckAssetRadarCompatibilityNow === \'1\') {\r\n                            if (!btninstalldriver.hasClass(\'disabled\')) {\r\n                                btninstalldriver.addClass(\'disabled\');\r\n                            }\r\n                        }\r\n                        else {\r\n                            btninstalldriver.removeClass(\'disabled\');\r\n                        }\r\n                    }\r\n\r\n                    compatibilityLastScanned.text(dataRow.AssetRadarCompatibleLastScanned === \'\' ? \'\' :\r\n                        \'Last compatibility check: \' + dataRow.AssetRadarCompatibleLastScanned);\r\n\r\n                    if (dataRow.IsServiceRunning === \'0\') {\r\n                        serverDownError.show();\r\n                        compatibilityLastScanned.css(\'color\', \'#ff0000\');\r\n                    }\r\n                    else {\r\n                        serverDownError.hide();\r\n                    }\r\n\r\n                    if (dataRow.IsServiceRunning === \'1\' && dataRow.IsAssetRadarCompatible === \'0\') {\r\n                        notCompatibleError.show();\r\n                        compatibilityLastScanned.css(\'color\', \'#ff0000\');\r\n                    }\r\n                    else {\r\n                        notCompatibleError.hide();\r\n                    }\r\n\r\n                    if (dataRow.IsServiceRunning === \'1\' && dataRow.IsAssetRadarCompatible === \'1\') {\r\n                        serverIsCompatible.show();\r\n                        compatibilityLastScanned.css(\'color\', \'#11aa11\');\r\n                    }\r\n                    else {\r\n                        serverIsCompatible.hide();\r\n                    }\r\n\r\n                    if (dataRow.CheckAssetRadarCompatibilityNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btncheckingcompatibility.show();\r\n                        btncheckcompatibility.hide();\r\n                    }\r\n                    else {\r\n                        btncheckingcompatibility.hide();\r\n                        btncheckcompatibility.show();\r\n                    }\r\n\r\n                    if (dataRow.InstallAssetRadarDriverNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btninstallingdriver.show();\r\n                        btninstalldriver.hide();\r\n                    }\r\n                    else {\r\n                        btninstallingdriver.hide();\r\n                        if (dataRow.IsAssetRadarCompatible === \'0\') {\r\n                            btninstalldriver.show();\r\n                        }\r\n                    }\r\n                }\r\n            }\r\n\r\n            radarRefreshTimeout = setTimeout(function () {\r\n                refreshAssetRadarState();\r\n            }, 5000);\r\n        });\r\n    }\r\n\r\n    $(document).on(\'click\',\r\n        \'.enableForAllInterfaces\',\r\n        function() {\r\n            var enabled = $(this).attr(\'rel\');\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // The enable-all and disable-all menu items post enableassetradarinterfaces with their
            // rel value, '1' or '0'. The checkboxes change only after the server reports no error.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n                {\r\n                    action: \'enableassetradarinterfaces\',\r\n                    servername: \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            // With '1', every row is checked except those whose description contains "loopback" in
            // any letter case. With '0', every row's checkbox is cleared. Clicking a single
            // checkbox shows a confirmation text only when it enables a loopback adapter;
            // otherwise the message is empty. If the user declines, the checkbox in that row is
            // reset and no call is made.
            @__w.Write("\',\r\n                    enabled: enabled\r\n                },\r\n                function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    } else {\r\n                        if (enabled === \'1\') {\r\n                            $.each($(\'.scanServerInterfacesTable tbody tr .interfaceDescription\'),\r\n                                function(i, val) {\r\n                                    if (val.innerText.toLowerCase().indexOf(\"loopback\") < 0) {\r\n                                        $(val).siblings().find(\".enableInterface\").prop(\'checked\', true);\r\n                                    }\r\n                                });\r\n                        } else {\r\n                            $(\'.scanServerInterfacesTable tbody tr .enableInterface\').prop(\'checked\', false);\r\n                        }\r\n                    }\r\n                });\r\n        });\r\n\r\n    $(document).on(\'click\', \'.enableInterface\', function () {\r\n        var checkbox = $(this);\r\n        var enabled = $(this).prop(\'checked\') ? \'1\' : \'0\';\r\n        var interfaceid = $(this).closest(\'tr\').attr(\'data-interfaceid\');\r\n        var description = $(this).closest(\'tr\').find(\'td.interfaceDescription\').text();\r\n\r\n        CustomConfirmdialog(enabled == 1 && description.toLowerCase().includes(\"loopback\") ? \'Are you sure you want to enable this loopback adapter for Asset Radar?\' : \'\', function (data) {\r\n            if (!data) { // if the user did not click the confirm/ok button in the popup --> escape the function and don\'t make the call\r\n                $(\'.scanServerInterfacesTable tr[data-interfaceid=\"\' + interfaceid + \'\"] .enableInterface\').prop(\'checked\', enabled === 1);\r\n                return false;\r\n            } else {\r\n                enableInterface(interfaceid, enabled);\r\n            }\r\n        });\r\n    });\r\n\r\n    function enableInterface(interfaceid, enabled) {\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // enableInterface sends only the interface id and the flag, with no server name. Both
            // the check-compatibility and install-driver handlers stop the link from navigating
            // and post to the link's href. They disable the other button while the request runs,
            // re-enable it on error, and show their own busy button on success. Choosing mode '0'
            // in the mode menu first asks for confirmation, using the #disableconfirmation markup
            // as the message. Any other mode is applied at once.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'enableassetradarinterface\',\r\n                interfaceid: interfaceid,\r\n                enabled: enabled\r\n            },\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            });\r\n    }\r\n\r\n    $(document).on(\'click\', \'.btncheckcompatibility\', function (e) {\r\n        e.preventDefault();\r\n        if (!$(\'.btninstalldriver\').hasClass(\'disabled\')) {\r\n            $(\'.btninstalldriver\').addClass(\'disabled\');\r\n        }\r\n        $.post($(this).attr(\'href\'),\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    $(\'.btninstalldriver\').removeClass(\'disabled\');\r\n                }\r\n                else {\r\n                    $(\'.btncheckingcompatibility\').show();\r\n                    $(\'.btncheckcompatibility\').hide();\r\n                }\r\n            });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.btninstalldriver\', function (e) {\r\n        e.preventDefault();\r\n        if (!$(\'.btncheckcompatibility\').hasClass(\'disabled\')) {\r\n            $(\'.btncheckcompatibility\').addClass(\'disabled\');\r\n        }\r\n        $.post($(this).attr(\'href\'),\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    $(\'.btncheckcompatibility\').removeClass(\'disabled\');\r\n                }\r\n                else {\r\n                    $(\'.btninstallingdriver\').show();\r\n                    $(\'.btninstalldriver\').hide();\r\n                }\r\n            });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.enableDisableAssetRadarItem\', function () {\r\n        var radarMode = $(this).attr(\'rel\');\r\n        if (radarMode !== \'0\') changeMode(radarMode);\r\n        else {\r\n            CustomConfirmdialog($(\'#disableconfirmation\').html(), function (data) {\r\n                if (data) {\r\n                    changeMode(radarMode);\r\n                }\r\n            }, \'Confirm|Cancel\');\r\n        }\r\n    });\r\n\r\n    function changeMode(radarMode) {\r\n        var message = radarMode !== \'0\' && $(\'.scanServerInterfacesTable .enableInterface:checked\').length === 0 ? \'No network interfaces enabled. Do you want to enable all non-loopback interfaces now?\' : \'\';\r\n        $(\'#enableDisableAssetRadar\').addClass(\'disabled\');\r\n        CustomConfirmdialog(message, function (data) {\r\n            if (data && radarMode !== \'0\') {\r\n                $(\'.scanServerInterfacesTable tbody tr .interfaceDescription\').filter(function () {\r\n                    return $(this).text().toLowerCase().indexOf(\"loopback\") < 0;\r\n                }).each(function () {\r\n                    $(this).siblings().find(\'.enableInterface\').prop(\'checked\', true);\r\n                });\r\n            }\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n                {\r\n                    action: \'enableassetradar\',\r\n                    servername: \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            // When a non-zero mode is chosen and no interface is checked, changeMode offers to
            // enable all non-loopback interfaces. It ticks them locally and sends enableinterfaces
            // '1' only if the user confirms. Inside the success callback, data is the parsed
            // response, which hides the dialog result of the same name.
            @__w.Write("\',\r\n                    mode: radarMode,\r\n                    enableinterfaces: data && radarMode !== \'0\' ? \'1\' : \'0\'\r\n                },\r\n                function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    } else {\r\n                        $(\'#enableDisableAssetRadar > img\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            // After an enableassetradar post succeeds, the image and label are set from radarMode,
            // using the same mapping as the poll but with string values. The mode button is
            // re-enabled whether or not the server reported an error.
            @__w.Write("images/\' + (radarMode === \'0\' ? \'red_cross\' : (radarMode === \'1\' ? \'report\' : \'block\')) + \'.png\');\r\n                        $(\'#enableDisableAssetRadar > span\').html((radarMode === \'0\' ? \'Disabled\' : (radarMode === \'1\' ? \'Logging Only\' : \'Enabled\')) + \'&nbsp;▾\');\r\n                    }\r\n                    $(\'#enableDisableAssetRadar\').removeClass(\'disabled\');\r\n                });\r\n        });\r\n    }\r\n</script>\r\n\r\n");
            // Builds and executes the InfoBlock.aspx URL. For example, mode 2 gives
            // "...InfoBlock.aspx?type=1&id=assetRadarInfoBlock&display=0", and mode 0 gives
            // display=1.
            global::System.Web.HttpServerUtility server = Server; 
            object[] infoBlockUrlParts = new object[5];
            infoBlockUrlParts[0] = LS.General.PathPrefix();
            infoBlockUrlParts[1] = "InfoBlock.aspx?type=";
            infoBlockUrlParts[2] = 1;
            infoBlockUrlParts[3] = "&id=assetRadarInfoBlock&display=";
            infoBlockUrlParts[4] = @SingleServer.IsAssetRadarEnabled == 0 ? "1" : "0";
            server.Execute(string.Concat(infoBlockUrlParts));
            @__w.Write("\r\n\r\n<div style=\"overflow: hidden; width: 800px;\">\r\n    <a class=\"btn btncheckcompatibility");
            // The check button is disabled when there is no licence, when the service is down, or
            // while a driver install is pending. The poll script tests the same service and
            // install conditions.
            if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || SingleServer.InstallAssetRadarDriverNow) {
                @__w.Write(" disabled");
            }
            @__w.Write("\" style=\"margin-right: 155px;");
            // The check button is hidden exactly when the busy button below is shown, which is
            // while a check is pending and the service is running. The two are rendered as a
            // complementary pair.
            if (SingleServer.CheckAssetRadarCompatibilityNow && SingleServer.IsServiceRunning) {
                @__w.Write("display: none;");
            }
            @__w.Write("\"\r\n\t\thref=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=checkcompatibility&servername=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            @__w.Write("\">\r\n        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Perform Compatibility Check\r\n\t</a>\r\n    <a class=\"btn btncheckingcompatibility disabled\" ");
            // The busy button always carries the disabled class and is visible only while a check
            // is pending on a running service.
            if (!SingleServer.IsServiceRunning || !SingleServer.CheckAssetRadarCompatibilityNow) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write("\r\n\t\thref=\"#\">\r\n\t\t<img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Checking compatibility. This might take a few moments.\r\n\t</a>\r\n    <a class=\"btn btninstalldriver");
            // The install button is also disabled when the server has never been checked, meaning
            // it has no last-scan date. In the script, the same case shows up as an empty
            // last-scan string.
            if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || !SingleServer.AssetRadarCompatibleLastScanned.HasValue || SingleServer.CheckAssetRadarCompatibilityNow) {
                @__w.Write(" disabled");
            }
            @__w.Write("\" id=\"btninstalldriver\" ");
            // The install button is hidden only when the service is running and the server is
            // either already compatible or has an install pending.
            if (SingleServer.IsAssetRadarCompatible || SingleServer.InstallAssetRadarDriverNow) {
                if (SingleServer.IsServiceRunning) {
                    @__w.Write("style=\"display: none;\"");
                }
            }
            @__w.Write("\r\n\t\thref=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=installdriver&servername=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            @__w.Write("\">\r\n        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Install Driver Automatically\r\n\t</a>\r\n    <a class=\"btn btninstallingdriver disabled\" ");
            // The busy install button is shown only while an install is pending and the service is
            // running.
            if (!SingleServer.InstallAssetRadarDriverNow || !SingleServer.IsServiceRunning) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write("\r\n\t\thref=\"#\">\r\n\t\t<img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Installing driver. This might take a few moments.\r\n\t</a>\r\n</div>\r\n\r\n<div id=\"pnlEnableAssetRadar\" style=\"margin: 9px -3px;\">\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <div id=\"enableDisableAssetRadar\" class=\"btn unicodefont enableDisableAssetRadar\" style=\"z-index: 9; width:105px; height:14px; color: #0084B4; *position:absolute;\" ");
            // The mode dropdown gets a disabled attribute when there is no licence, when the
            // service is down, or when the server is not compatible.
            if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || !SingleServer.IsAssetRadarCompatible) {
                @__w.Write(" disabled=\"disabled\"");
            }
            @__w.Write(">\r\n                    <img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");
            // Mode 2 gives block, mode 1 gives report, and any other value gives red_cross. The
            // label on the next line uses the same order, so the first render agrees with what the
            // script shows after it polls or changes mode.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.IsAssetRadarEnabled == 2 ? "block" : SingleServer.IsAssetRadarEnabled == 1 ? "report" : "red_cross"));
            @__w.Write(".png\" width=\"\" height=\"14\" align=\"absbottom\">\r\n                    <span style=\"margin-left: 2px;\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.IsAssetRadarEnabled == 2 ? "Enabled" : SingleServer.IsAssetRadarEnabled == 1 ? "Logging Only" : "Disabled"));
            // Each list item's rel value, 2, 1 or 0, is the mode that the
            // .enableDisableAssetRadarItem click handler passes to changeMode.
            @__w.Write("&nbsp;▾</span>\r\n                    <ul id=\"enableDisableAssetRadarList\" class=\"enableDisableAssetRadarList\" style=\"width: 220px; display: none;\">\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"2\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/block.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Enabled (with asset creation)</span></li>\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"1\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Logging Only (no asset creation)</span></li>\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"0\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/red_cross.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Disabled</span></li>\r\n                    </ul>\r\n                </div>\r\n            </td>\r\n            <td>\r\n                <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1The Asset Radar captures network traffic on all of your scanning server\'s network interfaces. Assets found within this traffic are added to Ralvorix, unless \'logging only\' is selected.\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<br class=\"clear\" />\r\n<div class=\"serverIsCompatible\" ");
            // The three status blocks split the first render into three cases. When the service is
            // down, only serverDownError shows. When the service is running and the server is
            // compatible, only serverIsCompatible shows. When the service is running and the
            // server is not compatible, only notCompatibleError shows.
            if (!SingleServer.IsServiceRunning || !SingleServer.IsAssetRadarCompatible) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n\t<span style=\"color: #11aa11;\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/check-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> Scanning server is compatible for Asset Radar.</span>\r\n</div>\r\n<div class=\"serverDownError\" ");
            // The service-down message is visible only while the service is not running.
            if (SingleServer.IsServiceRunning) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n\t<span style=\"color: #ff0000;\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> Scanserver down. Review <a href=\"https://support.example/knowledgebase/asset-radar\" target=\"_blank\">this</a> knowledge base article for troubleshooting tips.</span>\r\n</div>\r\n<div class=\"notCompatibleError\" ");
            // The not-compatible message is visible only when the service is running and the
            // server is not compatible.
            if (!SingleServer.IsServiceRunning || SingleServer.IsAssetRadarCompatible) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n\t<div style=\"color: #ff0000;\" ><img alt=\"\" class=\"compatibilityIcon\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> <span id=\"radarNotCompatible\" ");
            // Inside the not-compatible block, one of the two texts shows. radarNotCompatible
            // shows when a compatibility scan has a date. radarNotChecked, on the next span, shows
            // when there is none.
            System.Nullable<System.DateTime> notCompatibleLastScanned = SingleServer.AssetRadarCompatibleLastScanned;
            if (!notCompatibleLastScanned.HasValue) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">Scanning server not compatible with Asset Radar.</span><span id=\"radarNotChecked\" ");
            System.Nullable<System.DateTime> notCheckedLastScanned = SingleServer.AssetRadarCompatibleLastScanned;
            if (notCheckedLastScanned.HasValue) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">Please verify existing drivers by performing the compatibility check.</span> <br/><span style=\"margin-left: 19px;\">Review <a href=\"https://support.example/knowledgebase/asset-radar\" target=\"_blank\">this</a> knowledge base article for troubleshooting tips.</span></div>\r\n</div>\r\n<div class=\"compatibilityLastScanned\" style=\"margin-left: 20px; color: ");
            // The last-check line is green only when the service is running and the server is
            // compatible. In every other case it is red.
            if (SingleServer.IsServiceRunning && SingleServer.IsAssetRadarCompatible) {
                @__w.Write("#11aa11");
            }
            else {
                @__w.Write("#ff0000");
            }
            @__w.Write(";\">\r\n    ");
            System.Nullable<System.DateTime> lastScanned = SingleServer.AssetRadarCompatibleLastScanned;
            if (lastScanned.HasValue) {
                @__w.Write("\r\n        Last compatibility check: ");
                // The date is formatted with the current user's DateTimeFormat and then
                // HTML-encoded. Later polls replace this text with the date string returned by the
                // server.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.AssetRadarCompatibleLastScanned.Value.ToString(LS.User.Current().DateTimeFormat)));
                @__w.Write("\r\n    ");
            }
            @__w.Write("\r\n</div>\r\n<br class=\"clear\"/>\r\n\r\n<div class=\"configblock\" ");
            // Without feature access, the whole interface section is drawn in grey, and the bulk
            // enable/disable button below gets a disabled attribute.
            if (!Licence.HasAccessToFeatures()) {
                @__w.Write("style=\"color: #777777;\"");
            }
            @__w.Write(">\r\n    <div class=\"configbar\">Network Interfaces</div>\r\n    <div class=\"infoBlock\" style=\"margin-bottom: 0px;\">\r\n        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/>\r\n        <span>Select the network interface(s) you want to use for Asset Radar on this scanserver.</span>\r\n    </div>\r\n    <br/>\r\n    <div id=\"enableDisableInterfacesBtn\" class=\"btn unicodefont\" style=\"z-index: 9; width:200px; height:14px; color: #0084B4; *position:absolute;\" ");
            if (!Licence.HasAccessToFeatures()) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write(">\r\n        <img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The rel values, 1 to enable and 0 to disable, are what the .enableForAllInterfaces
            // handler posts as enabled.
            @__w.Write("images/tick.png\" width=\"\" height=\"14\" align=\"absbottom\"> Enable/Disable All Interfaces&nbsp;▾\r\n        <ul id=\"enableDisableInterfacesList\" style=\"width: 205px; display: none;\">\r\n            <li class=\"enableForAllInterfaces\" rel=\"1\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tick.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Enable All Interfaces</span></li>\r\n            <li class=\"enableForAllInterfaces\" rel=\"0\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/red_cross.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Disable All Interfaces</span></li>\r\n        </ul>\r\n    </div>&nbsp;\r\n    <br class=\"clear\"/>\r\n    <br />\r\n    ");
            // Inserts the interface list for this server by executing Interfaces.aspx. The
            // script's checkbox, loopback and bulk handlers act on .scanServerInterfacesTable
            // rows, which this render method does not write itself.
            Server.Execute(LS.General.PathPrefix() + "Scanning/AssetRadar/Interfaces.aspx?singleserver=1&servername=" + SingleServer.ServerName);
            @__w.Write("\r\n</div>");
        }
        
        /// <summary>
        ///scanning_assetradar_singleserver_aspx の FrameworkInitialize メソッド
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first. The control tree is then built, which attaches the render
            // delegate, and the stored dependencies are added afterwards.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the dependency object that the first constructor stored statically. The
            // same object is reused on every request.
            this.AddWrappedFileDependencies(global::ASP.scanning_assetradar_singleserver_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation for this page. Suspicious values in the query
            // string, form or cookies then raise an exception when they are read.
            this.Request.ValidateInput();
        }

        /// <summary>
        ///scanning_assetradar_singleserver_aspx の GetTypeHashCode メソッド
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, so every instance reports the same type hash.
            return -1270605433;
        }
        #line hidden

        /// <summary>
        ///scanning_assetradar_singleserver_aspx の ProcessRequest メソッド
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Leaves request handling entirely to the base page's pipeline.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
