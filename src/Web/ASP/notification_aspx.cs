#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.UI.FileLevelControlBuilderAttribute(typeof(global::System.Web.UI.PageParserFilter))]
    public class notification_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public notification_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Notification.aspx";
            if ((global::ASP.notification_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/Notification.aspx";
                global::ASP.notification_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.notification_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.notification_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<script>\r\n    $(document).ready(function() {\r\n        toggleNextNotification();\r\n    });\r\n\r" +
                    "\n\r\n    $(document).on(\'click\', \'#dismissNotification\', function () {\r\n        var userId" +
                    " = ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserId));
            @__w.Write(";\r\n        var notificationId = $(this).find(\'input\').attr(\'value\');\r\n        var c" +
                    "urrentNotificationIndex = $(this).parent().find(\'.notificationIndex\').first().text();\r\n  " +
                    "      var currentNotificationTotal = parseInt($(\'.totalCount\').first().text().trim());\r\n\r" +
                    "\n        $(\'.NotificationBar\').show();\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("GlobalActions.aspx?action=deletenotification&id=\' + notificationId + \'&userid=\' + use" +
                    "rId, function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Erro" +
                    "r) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            } else\r\n " +
                    "               showNextNotification(notificationId);\r\n                $(\'#notification\'" +
                    " + notificationId).remove();\r\n            updateNextCounter(currentNotificationIndex, cu" +
                    "rrentNotificationTotal);\r\n            toggleNextNotification();\r\n        });\r\n    });\r\n" +
                    "\r\n    $(document).on(\'click\', \'#nextNotification\', function () {\r\n        var notific" +
                    "ationId = $(this).find(\'input\').attr(\'value\');\r\n        showNextNotification(notificat" +
                    "ionId);\r\n    });\r\n\r\n    function updateNextCounter(notificationIndex, notifcationTotal) {" +
                    "\r\n        $(\'.totalCount\').text(notifcationTotal - 1);\r\n        $.each($(\'.notificatio" +
                    "nIndex\'),\r\n            function() {\r\n                var index = parseInt($(this).text(" +
                    "));\r\n                if (index >= notificationIndex) {\r\n                    $(this).text(i" +
                    "ndex - 1);\r\n                }\r\n            }); \r\n    }\r\n\r\n    function showNextNotifica" +
                    "tion(notificationId) {\r\n        var amountOfNotifications = document.getElementById(\'noti" +
                    "ficationGroup\').querySelectorAll(\'.NotificationBar\');\r\n        var dicIds = [];\r\n        f" +
                    "or (i = 0; i < amountOfNotifications.length; i++) {\r\n            dicIds.unshift({ key: a" +
                    "mountOfNotifications[i].id, value: (amountOfNotifications.length-1) - i });\r\n        }\r\n " +
                    "       $(\'.NotificationBar\').hide();\r\n\r\n        var result = dicIds.filter(function(elem" +
                    "ent) {\r\n            return element.key == \'notification\'+ notificationId;\r\n        });" +
                    "\r\n\r\n        var index = result[0].value;\r\n        if (index != amountOfNotifications.le" +
                    "ngth - 1) {\r\n            $(\'#\' + dicIds[index+1].key).show();\r\n        } else {\r\n       " +
                    "     $(\'#\' + dicIds[0].key).show();\r\n        }\r\n    }\r\n\r\n    function toggleNextNotifi" +
                    "cation() {\r\n        var amountOfNotifications = document.getElementById(\'notificationGro" +
                    "up\').querySelectorAll(\'.NotificationBar\');\r\n        if (amountOfNotifications.length <= " +
                    "1) {\r\n            $(\"#nextNotification\").hide();\r\n        } else $(\"#nextNotification\"" +
                    ").show();\r\n    }\r\n</script>\r\n\r\n\r\n\r\n");
            System.Data.DataTable notifications = LS.Controllers.NotificationController.GetNotificationsByUser(LS.User.Current().UserId);
            @__w.Write("\r\n<div id=\"notificationGroup\">\r\n   ");
            
            #line 105 "e:\publish\Notification.aspx"
 for(Int32 i = 0; i < notifications.Rows.Count; i++)
{
    var content = notifications.Rows[i]["Content"].ToString();
    if (content.Contains("<script") || content.Contains("</script>"))
    {
        var htmlDoc = new HtmlAgilityPack.HtmlDocument();
        htmlDoc.LoadHtml(content);
        foreach (var script in htmlDoc.DocumentNode.Descendants("script").ToList())
        {
            script.Remove();
        }
        content = htmlDoc.DocumentNode.OuterHtml;
    }
    if (content.Contains("<style") || content.Contains("</style>"))
    {
        var htmlDoc = new HtmlAgilityPack.HtmlDocument();
        htmlDoc.LoadHtml(content);
        foreach (var style in htmlDoc.DocumentNode.Descendants("style").ToList())
        {
            style.Remove();
        }
        content = htmlDoc.DocumentNode.OuterHtml;
    }
    {
        var htmlDoc = new HtmlAgilityPack.HtmlDocument();
        htmlDoc.LoadHtml(content);
        foreach (var node in htmlDoc.DocumentNode.Descendants().ToList())
        {
            if (node.Name == "script")
            {
                node.Remove();
                continue;
            }
            foreach (var attr in node.Attributes.ToList())
            {
                var value = new string(HtmlAgilityPack.HtmlEntity.DeEntitize(attr.Value ?? "").Where(c => c > ' ').ToArray()).ToLowerInvariant();
                if (attr.Name.StartsWith("on", StringComparison.OrdinalIgnoreCase) || value.StartsWith("javascript:") || value.StartsWith("vbscript:"))
                {
                    attr.Remove();
                }
            }
        }
        content = htmlDoc.DocumentNode.OuterHtml;
    }

#line default
#line hidden
            @__w.Write("\r\n    <div id=\"notification");
            
            #line 129 "e:\publish\Notification.aspx"
             @__w.Write(System.Web.HttpUtility.HtmlEncode(notifications.Rows[i]["NotificationId"]));

#line default
#line hidden
            @__w.Write("\" class=\"NotificationBar\">\r\n            ");
            @__w.Write("\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"margin: auto; w" +
                    "idth: 900px; height: 100px; font-size: 16px;\">\r\n            <tr>\r\n                <td s" +
                    "tyle=\"width: 100%;\">\r\n                    <strong>");
            
            #line 134 "e:\publish\Notification.aspx"
                       @__w.Write(content);

#line default
#line hidden
            @__w.Write("</strong>\r\n                </td>\r\n                <td id=\"nextNotification\">\r\n       " +
                    "             <a style=\"font-family: Arial, sans-serif; font-size: 12px;\"><span class=\'no" +
                    "tificationIndex\'>");
            
            #line 137 "e:\publish\Notification.aspx"
                                                                   @__w.Write(notifications.Rows.Count - i);

#line default
#line hidden
            @__w.Write("</span> of <span class=\'totalCount\'> ");
            
            #line 137 "e:\publish\Notification.aspx"
                                                                                                    @__w.Write(notifications.Rows.Count);

#line default
#line hidden
            @__w.Write(" </span> &nbsp; > </a>\r\n                    <input type=\"hidden\" value=\"");
            
            #line 138 "e:\publish\Notification.aspx"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(notifications.Rows[i]["NotificationId"]));

#line default
#line hidden
            @__w.Write("\" />\r\n                </td>\r\n                <td id=\"dismissNotification\">\r\n      " +
                    "              <a style=\"font-family: Arial, sans-serif; font-size: 12px;\">Dismiss <img a" +
                    "lt=\"\" src=\"");
            
            #line 141 "e:\publish\Notification.aspx"
                                                                                                     @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("images/closesmall.png\" align=\"absbottom\" width=\"12\" height=\"12\"/></a>\r\n             " +
                    "       <input type=\"hidden\" value=\"");
            
            #line 142 "e:\publish\Notification.aspx"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(notifications.Rows[i]["NotificationId"]));

#line default
#line hidden
            @__w.Write("\" />\r\n                </td>\r\n            </tr>\r\n        </table> \r\n    </div>\r\n");
            
            #line 146 "e:\publish\Notification.aspx"
}

#line default
#line hidden
            @__w.Write("\r\n</div>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.notification_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1225848638;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
