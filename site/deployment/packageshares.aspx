<%@ Page Language="C#" AutoEventWireup="true" ResponseEncoding="utf-8" EnableViewState="false"
    EnableEventValidation="false" Inherits="deployment_PackageShares" MasterPageFile="Deployment.master" %>
<%@ MasterType VirtualPath="~/deployment/Deployment.master" %>

<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>Deployment | PackageShares</title>
</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">  
    <style type="text/css">
        <% if (!hasherror) { %>
             #iprangelocations .iprangelocationsPasswordHash {
                display: none;
             } 
        <% } %>
    </style>
    <% if (Request["action"] == null) { %>
    <script type="text/javascript">
        var timout;
        
        window.tables = new Array();
        $(document).ready(function () {
            window.tables = MakeConfigtablesArray(".configtableGO", "../configuration/Assetgroups/AssetgroupsActions.aspx", {"aoColumnDefs": [{"fnRender": function() {
                            var temp = $("<div/>");
                            var link = $("<a/>", { href: '#'}).attr('id', 'editLocation');
                            var img = $("<img />", { src: '<%=General.PathPrefix()%>images/edit.png'}).addClass("left icon2");
                            img.appendTo(link);
                            link.appendTo(temp);
                            return temp.html();
                        },"aTargets": [7]}
            ]});
            $("#sharesLink").addClass("active");
            
            $(document).on('click','#editLocation', function (event) {
                event.preventDefault();
                var startIP = $(this).parents().eq(1).children().eq(2).text();
                var endIP = $(this).parents().eq(1).children().eq(3).text();

                <% if(LS.User.Current().IsInRole(LS.Enums.Permission.ModConfigAssetgroups)) { %>
                        StandardDialog("<%=General.PathPrefix()%>configuration/Assetgroups/AssetgroupsActions.aspx?action=editIPLocation&startIP="+startIP+"&endIP="+ endIP ,"Edit IP Location", function (data) {
                        var r = $.parseJSON(data);

                        if (r.Error) {
                            $(".ui-dialog-buttonpane .verror").remove();
                            $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");

                            return false;
                        }else{
                            var row = $("#iprangelocations tbody").children().filter(function() {
                                if($(this).find("td[axis='Realstart']").html()== r.AddedRows[0][5] && $(this).find("td[axis='Realend']").html()== r.AddedRows[0][6]) {
                                    return true;
                                } else {
                                    return false;
                                }
                            });
                            row.find("td[axis='IPLocation']").text(r.AddedRows[0][0]);
                            row.find("td[axis='Realstart']").text(r.AddedRows[0][1]);
                            row.find("td[axis='Realend']").text(r.AddedRows[0][2]);
                            row.find("td[axis='PackageShare']").text(r.AddedRows[0][3]);
                            row.find("td[axis='ShareUsername']").text(r.AddedRows[0][4]);
                            if(r.AddedRows[0][7] == '1') row.find("td:nth-child(7)").html('<img src="<%=General.PathPrefix()%>images/online.png" style="margin: 0 auto;"/>');
                        }
                    
                        return true;
                    });
                <% } else if(LS.User.Current().IsInRole(LS.Enums.Permission.ModPackagesDeploy)) { %>
                    var locationId = $(this).parents().eq(1).data('locationid');

                        StandardDialog("<%=General.PathPrefix()%>deployment/PackageShareActions.aspx?action=editShareLocation&locationId=" + locationId, "Edit IP Location", function (data) {
                        var r = $.parseJSON(data);

                        if (r.Error) {
                            $(".ui-dialog-buttonpane .verror").remove();
                            $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");

                            return false;
                        } else {
                            var row = $("#iprangelocations tbody").children().filter(function () {
                                if ($(this).data('locationid') == r.AddedRows[0][3]) {
                                    return true;
                                } else {
                                    return false;
                                }
                            });
                            row.find("td[axis='PackageShare']").text(r.AddedRows[0][0]);
                            row.find("td[axis='ShareUsername']").text(r.AddedRows[0][1]);
                            if (r.AddedRows[0][2] == '1') row.find("td:nth-child(7)").html('<img src="<%=General.PathPrefix()%>images/online.png" style="margin: 0 auto;"/>');
                        }

                        return true;
                    });
                <% } %>
            });
            
            $(document).on("change","[name='defaultRunType']", function () {
                var value = $(this).val();
                $.post("<%=General.PathPrefix()%>deployment/DeploymentActions.aspx",{action:'changeRunMode',runMode:value});
            });

            $(".info").tooltip();

        });
        
        $(document).on("click", "#editDefaultShare",function(event) {
            event.preventDefault();
            StandardDialog("<%=General.PathPrefix()%>deployment/PackageShareActions.aspx?action=editshare" ,"Edit", function (data) {
                    var r = $.parseJSON(data);
                    if (r.Error) {
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");
                        return false;
                    }else{
                        var share = r.AddedRows[0][0];
                        var name = r.AddedRows[0][1];
                        if (r.AddedRows[0][2] == '1') $('#passhashlbl').html('<img src="<%=General.PathPrefix()%>images/online.png" style="margin: 0 auto;"/>');
                        $("#shareLbl").text(share);
                        $("#usernameLbl").text(name);
                        $(".shareWarning").html("For security reasons it is best to provide a user with only read-execute rights on the shared folder.<br/>Keep in mind that using an administrator account is a severe security risk! This password will be accessible to all users.");
                    }
                    return true;
                });
        });

        $(document).on("submit", "#serverform",function (event) {
            event.preventDefault();
        });
    </script>
    <div class="configbartop">Settings</div>
    <div class="content">
        <strong style="margin-left: 10px">Default Run Mode</strong>
        <input type="radio" name="defaultRunType" id="localRbtn" value="1" style="margin-left: 10px" <%:((Settings["DeploymentRunMode"].ToString() == "1" || Settings["DeploymentRunMode"] == DBNull.Value) ? "checked" : "")%>/>
        <label for="localRbtn">System Account</label>
        <input type="radio" name="defaultRunType" id="systemRbtn" value="2" style="margin-left: 10px" <%:((Settings["DeploymentRunMode"].ToString() == "2") ? "checked" : "")%>/>
        <label for="systemRbtn">Scanning Credentials</label>
        <input type="radio" name="defaultRunType" id="systemRbtn" value="3" style="margin-left: 10px" <%:((Settings["DeploymentRunMode"].ToString() == "3") ? "checked" : "")%>/>
        <label for="systemRbtn">Currently Logged On</label>
        <img class="info" src="<%=General.PathPrefix()%>images/unknown16.png" style="cursor: help; margin-left:10px;" title="To deploy a package on an asset, the deploying server will need access to the selected asset(s). The server can either schedule the task to be deployed under the Windows system account, with a predefined Windows scanning credential or with the currently logged on user."/>
    </div>
    <div class="configbar">Default Package Share <a href="http://www.vendor.example/kb/107/deployment-requirements.html" class="onlinehelp" target="_blank"><img src="<%=General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
    <div class="content">
        <% if (!CF.DeploymentActions.IsShareFilledIn()) { %>
            <span id="emptyShareWarning" style="border: 1px solid rgb(196, 196, 196);display: inline-block;border-radius: 3px;padding: 7px;margin-bottom: 10px;">
                <img src="<%:LS.General.PathPrefix()%>images/warning.gif" style="vertical-align: top"><h3 style="color: red; display: inline-block; margin: 0px 0px 5px 0px;" class="shareWarning">Provide an account with read-execute rights only on the shared folder. Using an administrator account is a severe security risk! This password will be accessible to all users.</h3>
            </span>
        <% } else { %>
            <span id="emptyShareWarning" style="border: 1px solid rgb(196, 196, 196);display: inline-block;border-radius: 3px;padding: 7px;margin-bottom: 10px;">
                <img src="<%:LS.General.PathPrefix()%>images/warning.gif" style="vertical-align: top"><h3 style="color: red; display: inline-block; margin: 0px 0px 5px 0px;" class="shareWarning">For security reasons it is best to provide a user with only read-execute rights on the shared folder. <br/>Keep in mind that using an administrator account is a severe security risk! This password will be accessible to all users.</h3>
            </span>     
        <% } %>
        <table id="defaultShareTbl" cellspacing="0">
            <tr>
                <td><label>Default Package Share</label></td>
                <td style="text-align: right"><label id="shareLbl"><%: HttpUtility.HtmlEncode(PackageShare["DefaultPackageShare"]) %></label></td>
            </tr>
            <tr>
                <td><label>Share Username</label></td>
                <td style="text-align: right"><label id="usernameLbl"><%: HttpUtility.HtmlEncode(PackageShare["DefaultShareUsername"]) %></label></td>
            </tr>
            <% if(PackageShare["DefaultSharePassword"].ToString() != "") {
                if (PackageShare["DefaultShareKeyHash"].ToString() != ((LS.CredentialEncryption)Application["CredentialEncryption"]).credentialEncryptionHash.ToString()) { %>
                <tr>
                    <td><label>Password Hash</label></td>
                    <td style="text-align: right">
                        <label id="passhashlbl">
                            <img src="<%=General.PathPrefix()%>images/bugsmall.gif" style="margin: 0 auto;" title="Packet share password and website hashes don't match."/>  
                        </label>
                    </td>
                </tr>
            <% } 
            } %>
            <tr>
                <td></td>
                <td style="text-align: right"><a href="#" id="editDefaultShare" class="btn"><img src="<%:General.PathPrefix() %>images/edit.png" width="16" height="16" style="margin-top: -2px;"/>&nbsp;Edit</a>
                </td>
            </tr>
        </table>
    </div>
    <div class="configbar">IP Address Range locations</div>
    <div class="content">
        <% if (LS.User.Current().IsInRole(LS.Enums.Permission.ModConfigAssetgroups)) { %>
            <div style="border: 1px solid rgb(196, 196, 196);display: inline-block;border-radius: 3px;padding: 7px;margin-bottom: 10px;">
            <img src="<%:General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" />
            <span style="color: #3300FF">IP Locations can be used to give your IP ranges and VLANs a unique name in reports and widgets.</span><br class="clear" />
            </div>
            <br />
            <a href="<%:General.PathPrefix() %>configuration/Assetgroups/AssetgroupsActions.aspx?action=frmaddiprangelocation"
                class="btn AddForm" title="Add IP range location" rel="iprangelocations">
                <img src="<%=General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top: 2px" />&nbsp;Add IP range location</a><br />
            <br />
        <% } %>
        <table id="iprangelocations" cellspacing="0" cellpadding="0" class="configtable configtableGO" style="float: inherit;">
            <thead>
                <tr>
                    <th></th>
                    <th>Location Name</th>
                    <th>IP-range start</th>
                    <th>IP-range End</th>
                    <th>Package share</th>
                    <th>Share Username</th>
                    <th class="iprangelocationsPasswordHash">Password Hash</th>
                    <th width="16"></th>
                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.ModConfigAssetgroups)) { %>
                        <th width="16"></th>
                    <% } %>
                   </tr>
                   </thead>
                   <tbody>
                   <% foreach (DataRow current in IprangeLocations.Rows) { %>
                <tr data-locationId="<%:current["LocationID"].ToString()%>">
                    <td><img src="<%:General.PathPrefix()%>images/network.gif" width="16" height="16" /></td>
                    <td axis="IPLocation" <% if(!LS.User.Current().IsInRole(LS.Enums.Permission.ModConfigAssetgroups)) { %> class="lock" <% } %>><%:HttpUtility.HtmlEncode(current["IPLocation"].ToString())%></td>
                    <td axis="Realstart" class="ipv4 required startip lock"><%:HttpUtility.HtmlEncode(current["Realstart"].ToString())%></td>
                    <td axis="Realend" class="ipv4 required endip lock"><%:HttpUtility.HtmlEncode(current["Realend"].ToString())%></td>
                    <td axis="PackageShare" class="lock"><%:HttpUtility.HtmlEncode(current["PackageShare"].ToString())%></td>
                    <td axis="ShareUsername" class="lock"><%:HttpUtility.HtmlEncode(current["ShareUsername"].ToString())%></td>
                    <td class="lock iprangelocationsPasswordHash" style="text-align: center"><% if (current["SharePassword"].ToString() == "") { %><img src="<%=General.PathPrefix()%>images/online.png" style="margin: 0 auto;"/><% } else { %><img src="<%=General.PathPrefix()%>images/bugsmall.gif" style="margin: 0 auto;" title="Packet share password and website hashes don't match."/><% } %></td>
                    <td style="text-align: center;" class="lock"></td>
                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.ModConfigAssetgroups)) { %>
                    <td style="text-align: center;" class="lock"><a href="#" rel="deliplocation" class="table-action-deletelink"><img src="<%=General.PathPrefix()%>images/delete16.png" /></a></td>
                    <% } %>
                </tr>
                <% } %>
                <tr class="dummy">
                    <td><img src="<%=General.PathPrefix()%>images/network.gif" width="16" height="16" /></td>
                    <td axis="IPLocation" <% if(!LS.User.Current().IsInRole(LS.Enums.Permission.ModConfigAssetgroups)) { %> class="lock" <% } %>></td>
                    <td axis="Realstart" class="ipv4 required lock "></td>
                    <td axis="Realend" class="ipv4 required lock"></td>
                    <td axis="PackageShare" class="lock"></td>
                    <td axis="ShareUsername" class="lock"></td>
                    <td class="lock iprangelocationsPasswordHash" style="text-align: center"></td>
                    <td style="text-align: center;" class="lock"></td>
                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.ModConfigAssetgroups)) { %>
                    <td style="text-align: center;" class="lock"><a href="#" rel="deliplocation" class="table-action-deletelink"><img src="<%=General.PathPrefix()%>images/delete16.png" /></a></td>
                    <% } %>
                </tr>
            </tbody>
        </table>
    </div>    
    <% } %>
</asp:Content>
