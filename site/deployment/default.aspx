<%@ Page Language="C#" AutoEventWireup="True" ResponseEncoding="utf-8" EnableViewState="false" Title=""
    EnableEventValidation="false" Inherits="Deployment_Default" MasterPageFile="Deployment.master" %>

<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    
    <title>Deployment | Install Packages</title>
    <script type="text/javascript">
        var currentPackageID = 0;
        
        $(document).ready(function () {
            window.tables = new Array();
        });

        function checkLength(element) {
            var length = element.attr("maxLength");
            var currLength = element.val().length;
            var limitMessage = element.siblings('.limitMessage');
            limitMessage.text('<%: Tr.Do("Maximum size of the command has been reached. (Maximum 1000 characters)") %>');
                if (length - currLength == 0) {
                    limitMessage.css('display', "");
                    limitMessage.css('color', "tomato");
                } else {
                    limitMessage.css('display', "none");
                    limitMessage.css('color', "");
                }
        };  
    </script>
</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div>
        <div class="configbartop">Packages <a href="http://www.vendor.example/kb/112/creating-a-deployment-package.html" class="onlinehelp" target="_blank"><img src="<%=General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <div class="content">
            <div id="leftPanel" class="leftBlock">
                <% if(Request["packageID"] != null){Server.Execute(General.PathPrefix() + "deployment/DeploymentActions.aspx?action=loadPackages&packageID=" + Request["packageID"]);} else {Server.Execute(General.PathPrefix() + "deployment/DeploymentActions.aspx?action=loadPackages");} %>
            </div>
            <div class="rightBlock">
                <% if (!CF.DeploymentActions.IsShareFilledIn()) { %>
                    <span style="float: left">
                    <img src="<%=General.PathPrefix()%>images/warning.gif" style="margin-left: 5px; vertical-align: top"/>
                    <h3 style="color: red; display: inline-block; margin: 0px 0px 5px 0px;left: 30px; position: relative;">Provide an account with read-execute rights only on the shared folder. Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href="<%=General.PathPrefix()%>deployment/packageshares.aspx">here</a> to enter the details.</h3>      
                    </span>    
                <% } %>    
                <div id="packageDetails">
                    <% if(Request["packageID"] != null){Server.Execute(General.PathPrefix() + "deployment/DeploymentActions.aspx?action=getSteps&id=" + Request["packageID"]);} else if(firstPackage != null){Server.Execute(General.PathPrefix() + "deployment/DeploymentActions.aspx?action=getSteps&id=" + firstPackage["packageID"]);} %>
                </div>
            </div>
        </div>
    </div>
</asp:Content>
