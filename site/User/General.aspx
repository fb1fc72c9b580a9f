<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_General" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="GARTATRO=LS" %>

<script type="text/javascript">
    $(document).on('click', '#imgDel', function(e) {
        e.preventDefault();
        CustomConfirmdialog('Are you sure you want to delete this image?', function (data) {
            if (data) {
                $('#delimg').val('1');
                $('#imgInfo').hide();
                $('#userPicture').attr('src', '<%= GARTATRO.General.PathPrefix() %>images/loading.gif');
                $('#userPicture').attr('src', 'Thumbnail.aspx?user=<%= HttpUtility.UrlEncode(Username) %>&domain=<%= HttpUtility.UrlEncode(Userdomain) %>&size=100&temp=0&ddd=' + Math.round(Math.random()*10000) + '<% if (Application["UserThumbnailVersions"] != null && ((Dictionary<string, int>)Application["UserThumbnailVersions"]).ContainsKey(Userdomain + "\\" + Username)) { Response.Write("&imageversion=" + ((Dictionary<string, int>)Application["UserThumbnailVersions"])[Userdomain + "\\" + Username]); } %>');
                <% if (AdUserGeneral != null && !string.IsNullOrEmpty(AdUserGeneral.Picture)) { %>
                $('.customdefaultimg').hide();
                <% } %>
            }
            else return false;
        });
    });
</script>

<div id="userdata<%: 1 %>" class="userdataTab">
    <% if (LocalUser == null) { %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
            <img src="<%= GARTATRO.General.PathPrefix() %>images/<%= AdUserGeneral.WhenCreated.HasValue ? "activedirectory.png" : "domain.gif" %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
            <%= AdUserGeneral.WhenCreated.HasValue ? "Active Directory" : "Domain" %> User Information
            <span id="lastuserscan" class="lastuserscan">
                <% if (AdUserGeneral != null && AdUserGeneral.LastChanged.HasValue) { %>
                    &nbsp;-&nbsp;
                    Last scanned:&nbsp;<%: AdUserGeneral.LastChanged.Value.ToString(GARTATRO.User.Current().DateTimeFormat) %>
                <% } %>
            </span>
        </div>
        <table class="wrapa" border="0" cellspacing="0" cellpadding="2">
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                        <tr>
                            <td width="95" align="right" valign="top"><strong>Username:</strong>&nbsp;</td>
                            <td align="left" class="stippel"><%: AdUserGeneral == null || string.IsNullOrEmpty(AdUserGeneral.Username) ? Request["username"] : AdUserGeneral.Username %></td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top"><strong>Domain:</strong>&nbsp;</td>
                            <td align="left" class="stippel">
                                <% if (AdUserGeneral == null || string.IsNullOrEmpty(AdUserGeneral.Userdomain)) { %><%: Request["domain"] %>
                                <% } else { %>
                                    <a href="<%= GARTATRO.General.PathPrefix() %>Report/report.aspx?det=web50findusersbydomain&amp;title=Users in domain <%= HttpUtility.UrlEncode(AdUserGeneral.Userdomain) %>&amp;@domain=<%= HttpUtility.UrlEncode(AdUserGeneral.Userdomain) %>"><%: GARTATRO.General.MakeTextok(AdUserGeneral.Userdomain) %></a>
                                <% } %>
                            </td>
                        </tr>
                        <% if (AdUserGeneral != null) {
                            if (!string.IsNullOrEmpty(AdUserGeneral.FirstName)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>First name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%: AdUserGeneral.FirstName %></td>
                                </tr>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.Initials)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Initials:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%: AdUserGeneral.Initials %></td>
                                </tr>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.LastName)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Last name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%: AdUserGeneral.LastName %></td>
                                </tr>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.Name)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%: AdUserGeneral.Name %></td>
                                </tr>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.DisplayName)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Display name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%: AdUserGeneral.DisplayName %></td>
                                </tr>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.Upn)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>UPN:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%: AdUserGeneral.Upn %></td>
                                </tr>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.Email)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Email:</strong>&nbsp;</td>
                                    <td align="left" class="stippel">
                                        <a href="mailto:<%: AdUserGeneral.Email %>"><%: AdUserGeneral.Email %></a>
                                    </td>
                                </tr>
                            <% }
                            if (AdUserGeneral.WebPages.Count > 0) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Web page<%: AdUserGeneral.WebPages.Count > 1 ? "s" : "" %>:</strong>&nbsp;</td>
                                    <td align="left" class="stippel">
                                        <% foreach (string webPage in AdUserGeneral.WebPages) {
                                            if (webPage.Contains("http://") || webPage.Contains("https://")) { %>
                                                <a href="<%: webPage %>"><%: webPage %></a>
                                            <% } else if (webPage.Length > 5 && webPage.Substring(0, 4) == "www.") { %>
                                                <a href="http://<%: webPage %>"><%: webPage %></a>
                                            <% } else { %><%: webPage %>
                                            <% } %>
                                            <br />
                                        <% } %> 
                                    </td>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.Description)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Description:</strong>&nbsp;</td>
                                    <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%: AdUserGeneral.Description %></td>
                                </tr>
                            <% }
                            if (!string.IsNullOrEmpty(AdUserGeneral.Ou)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>OU:</strong>&nbsp;</td>
                                    <td align="left" class="stippel" style="word-break:break-all;max-width:300px;">
                                        <a style="white-space:normal" href="<%= GARTATRO.General.PathPrefix() %>Report/report.aspx?det=web50findusersbyOU&amp;title=<%= HttpUtility.UrlEncode(AdUserGeneral.Ou) %>&amp;@OU=<%= HttpUtility.UrlEncode(AdUserGeneral.Ou) %>">
                                            <%: GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(AdUserGeneral.Ou, ",", ", "), "\\,", ",") %>
                                        </a>
                                    </td>
                                </tr>
                            <% }
                        } %>
                    </table>
                    <br />
                    <br />
                </td>
                <td valign="top" class="stipleft">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                        <% if (!string.IsNullOrEmpty(AdUserGeneral.ProfilePath)) { %>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Profile path:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%: AdUserGeneral.ProfilePath %></td>
                            </tr>
                        <% }
                        if (!string.IsNullOrEmpty(AdUserGeneral.LogonScript)) { %>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Logon script:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%: AdUserGeneral.LogonScript %></td>
                            </tr>
                        <% }
                        if (!string.IsNullOrEmpty(AdUserGeneral.HomeDirectory)) { %>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Home directory:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%: AdUserGeneral.HomeDirectory %></td>
                            </tr>
                        <% }
                        if (AdUserGeneral.WhenCreated.HasValue) { %>
                            <tr>
                                <td width="95" align="right" valign="top"><strong>Created:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%: AdUserGeneral.WhenCreated.Value.ToString(GARTATRO.User.Current().DateTimeFormat) %></td>
                            </tr>
                        <% }
                        if (AdUserGeneral.WhenChanged.HasValue) { %>
                            <tr>
                                <td width="95" align="right" valign="top"><strong>Changed:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%: AdUserGeneral.WhenChanged.Value.ToString(GARTATRO.User.Current().DateTimeFormat) %></td>
                            </tr>
                        <% }
                        if (AdUserGeneral.LastComputerLogons.Rows.Count > 0) { %>
                            <tr>
                                <td width="100" align="right" valign="top" style="white-space: nowrap;"><strong>Last computer:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: wrap;max-width:300px">
                                    <img src="<%= GARTATRO.General.PathPrefix() %>images/Windows16.png" alt="" width="16" height="16" align="absbottom" style="margin-right: 3px;"/>
                                    <a href="<%= GARTATRO.General.PathPrefix() %>asset.aspx?AssetID=<%: AdUserGeneral.LastComputerLogons.Rows[0]["AssetID"] %>" class="popup" rel="<%: AdUserGeneral.LastComputerLogons.Rows[0]["AssetID"] %>">
                                        <%: GARTATRO.General.GetAssetID(AdUserGeneral.LastComputerLogons.Rows[0]["AssetUnique"].ToString()) %>
                                    </a>
                                </td>
                            </tr>
                        <% } %>
                    </table>
                </td>
            </tr>
        </table>
    <% } else {
        if (AdUserGeneral != null && AdUserGeneral.LastChanged.HasValue) { %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
            <img src="<%= GARTATRO.General.PathPrefix() %>images/user.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
            Local User
            <span id="lastuserscan" class="lastuserscan">
                &nbsp;-&nbsp;
                Last scanned:&nbsp;<%: AdUserGeneral.LastChanged.Value.ToString(GARTATRO.User.Current().DateTimeFormat) %>
            </span>
        </div>    
        <% } %>
        <table class="wrapa" border="0" cellspacing="0" cellpadding="2">
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                        <% if (!string.IsNullOrEmpty(LocalUser.Name)) { %>
                            <tr>
                                <td align="right" valign="top"><strong>Name:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.Name %></td>
                            </tr>
                        <% }
                        if (!string.IsNullOrEmpty(LocalUser.Fullname)) { %>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Full name:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.Fullname %></td>
                            </tr>
                        <% }
                        if (LocalUser.Disabled.HasValue) { %>
                            <tr>
                                <td align="right" valign="top"><strong>Enabled:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.Disabled.Value ? "no" : "yes" %></td>
                            </tr>
                        <% }
                        if (LocalUser.Lockout.HasValue) { %>
                            <tr>
                                <td align="right" valign="top"><strong>Lockout:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.Lockout.Value ? "yes" : "no" %></td>
                            </tr>
                        <% }
                        if (LocalUser.PasswordChangeable.HasValue) { %>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Password changeable:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.PasswordChangeable.Value ? "yes" : "no" %></td>
                            </tr>
                        <% }
                        if (LocalUser.PasswordExpires.HasValue) { %>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Password expires:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.PasswordExpires.Value ? "yes" : "no" %></td>
                            </tr>
                        <% }
                        if (LocalUser.PasswordRequired.HasValue) { %>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Password required:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.PasswordRequired.Value ? "yes" : "no" %></td>
                            </tr>
                        <% }
                        if (!string.IsNullOrEmpty(LocalUser.Sid)) { %>
                            <tr>
                                <td align="right" valign="top"><strong>SID:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.Sid %></td>
                            </tr>
                        <% }
                        if (!string.IsNullOrEmpty(LocalUser.Status)) { %>
                            <tr>
                                <td align="right" valign="top"><strong>Status:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%: LocalUser.Status %></td>
                            </tr>
                        <% } %>
                        <tr>
                            <td align="right" valign="top" style="white-space: nowrap;"><strong>Build-In Admin:</strong>&nbsp;</td>
                            <td align="left" class="stippel"><%: LocalUser.BuildInAdmin ? "yes" : "no" %></td>
                        </tr>
                        <% if (LocalUser.LastComputerLogons.Rows.Count > 0) { %>
                            <tr>
                                <td width="100" align="right" valign="top"><strong>Last computer:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: wrap;max-width:300px">
                                    <img src="<%= GARTATRO.General.PathPrefix() %>images/Windows16.png" alt="" width="16" height="16" align="absbottom" />
                                    <a href="<%= GARTATRO.General.PathPrefix() %>asset.aspx?AssetID=<%: LocalUser.LastComputerLogons.Rows[0]["AssetID"] %>" class="popup" rel="<%: LocalUser.LastComputerLogons.Rows[0]["AssetID"] %>">
                                        &nbsp;<%: GARTATRO.General.GetAssetID(LocalUser.LastComputerLogons.Rows[0]["AssetUnique"].ToString()) %>
                                    </a>
                                </td>
                            </tr>
                        <% } else {
                            string assetLink = !LocalUser.AssetId.HasValue ? "" : AssetController.GetAssetLink(LocalUser.AssetId.Value);
                            if (!string.IsNullOrEmpty(assetLink)) { %>
                                <tr>
                                    <td align="right" valign="top"><strong>Asset:</strong>&nbsp;</td>
                                    <td align="left" class="stippel">
                                        <%= assetLink %>
                                    </td>
                                </tr>
                            <% }
                        } %>
                    </table>
                </td>
            </tr>
        </table>
    <% } %>
    <% if (Editing || HasCustomImage || AdUserGeneral == null || string.IsNullOrEmpty(AdUserGeneral.Picture)) { %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%= GARTATRO.General.PathPrefix() %>images/picture.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Website Image</div>
        <table border="0" cellpadding="2" cellspacing="0" style="margin-top: 5px; margin-left: 5px; margin-bottom: 10px;">
            <tr>
                <td align="top">
                    <img class="customdefaultimg avatar" <% if (!HasCustomImage && AdUserGeneral != null && !string.IsNullOrEmpty(AdUserGeneral.Picture)) { %>style="display: none;"<% } %> id="userPicture" src="Thumbnail.aspx?user=<%= HttpUtility.UrlEncode(Username) %>&amp;domain=<%= HttpUtility.UrlEncode(Userdomain) %>&amp;size=100<%= GARTATRO.WS.HelpdeskActions.GetUserImageVersion("", Userdomain, Username) %>" alt=""  hspace="6" width="100" height="100" /><br class="clear"/>
                    <% if (Editing) { %>
                        <a style="margin-left: 10px; margin-top: 5px;" id="imgUpload" href="<%= GARTATRO.General.PathPrefix() %>UserActions.aspx?action=imgupload&username=<%= HttpUtility.UrlEncode(Username) %>&userdomain=<%= HttpUtility.UrlEncode(Userdomain) %>" class="btn" style="margin-top: 5px;">Upload image</a>
                        <div id="frfileupload" style="display: none;">
                            <iframe marginheight="0" marginwidth="0" frameborder="0"></iframe>
                        </div>
                        <% } %> 
                </td>
                <td align="top">
                    <% if (Editing) { %>
                        <table class="customdefaultimg" style="<% if (!HasCustomImage && AdUserGeneral != null && !string.IsNullOrEmpty(AdUserGeneral.Picture)) { %>display: none;<% } %>">
                            <% string picturePath = "userpictures\\" + Userdomain + "\\" + Username + ".jpg"; %>
                            <tr id="imgInfo" <% if (!System.IO.File.Exists(Server.MapPath(picturePath))) { %>style="display: none;"<% } %>>
                                <td align="top">
                                    <a id="imgDel" href="#"><img alt="delete" src="<%= GARTATRO.General.PathPrefix() %>images/delete16.png"/></a>&nbsp;
                                </td>
                                <td align="top">
                                    <div style="width: 120px;">Image from Ralvorix folder</div>
                                </td>
                            </tr>
                        </table> 
                    <% } %>        
                </td>
            </tr>
        </table>
    <% } %>
    <% if (LogonComputers.Rows.Count > 0) { %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;">
            <img src="<%= GARTATRO.General.PathPrefix() %>images/os.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
            Windows computers logged onto <span style="font-weight: normal;">- <%= LogonComputers.Rows.Count %> items found (only last 50 displayed)</span>
        </div>
        <div>
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr>
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell">Computer</td>
                    <td valign="middle" class="tblcell">OS</td>
                    <td valign="middle" class="tblcell">SP</td>
                    <td valign="middle" class="tblcell">Domain</td>
                    <td valign="middle" class="tblcell">Logon</td>
                    <td valign="middle" class="tblcell">Description</td>
                    <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                </tr>
                <% int rowIndex = 1;
                foreach (System.Data.DataRow row in LogonComputers.DefaultView.Table.Rows) { %>
                    <tr <% if (rowIndex % 2 == 0) { %>class="ne" <% } %>>
                        <td width="10" class="lef" ><img src="<%= GARTATRO.General.PathPrefix() %>images/winsm.gif" alt="" width="10" height="10" /></td>
                        <td class="lef" style="white-space: nowrap;"><a href="<%= GARTATRO.General.PathPrefix() %>asset.aspx?AssetID=<%: row["AssetID"] %>" class="popup" rel="<%: row["AssetID"] %>"> <%: GARTATRO.General.GetAssetID(row["AssetUnique"].ToString()) %></a></td>
                        <td class="lef" style="white-space: nowrap;"><% try { if (row["OS"].ToString() != "notscanned.png") { %><%: row["OS"] %><% } } catch { } %></td>
                        <td class="lef"  style="white-space: nowrap;"><%: row["SP"] %></td>
                        <td class="lef" style="white-space: nowrap;"><a href="<%= GARTATRO.General.PathPrefix() %>Report/report.aspx?det=Web50getdomain&amp;title=Computers in domain <%= HttpUtility.UrlEncode(row["Domain"].ToString()) %>&amp;@domain=<%= HttpUtility.UrlEncode(row["Domain"].ToString()) %>"> <%: row["Domain"] %></a></td>
                        <td class="lef" style="white-space: nowrap;"><%= ((DateTime)row["lastlogon"]).ToString(GARTATRO.User.Current().DateTimeFormat) %></td>
                        <td class="lef"  style="white-space: nowrap;"><%: row["Description"] %></td>
                        <td class="lef">&nbsp;</td>
                    </tr>
                    <% rowIndex++;
                } %>
            </table>
            <br />
        </div>
    <% } %>
    <% if (AdUserGeneral != null && !string.IsNullOrEmpty(AdUserGeneral.Email)) {
        Server.Execute(GARTATRO.General.PathPrefix() + "User/Tabs/SubPages/LastChromeOs.aspx?email=" + HttpUtility.UrlEncode(AdUserGeneral.Email));
    } %>
    <% if (AdUserGeneral != null && AdUserGeneral.AdGroups.Count > 0) { %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%= GARTATRO.General.PathPrefix() %>images/group.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Active Directory Groups</div>
        <div>
            <table width="100%" cellspacing="0" cellpadding="2" border="0" >
                <tr>
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell">Name</td>
                    <td valign="middle" class="tblcell">Type</td>
                    <td valign="middle" class="tblcell">Description</td>
                    <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                </tr>
                <% int groupIndex = 0;
                foreach (GARTATRO.Models.ActiveDirectory.AdGroup adGroup in AdUserGeneral.AdGroups) { %>
                    <tr <% if (++groupIndex % 2 != 0) { %>class="ne"<% } %> >
                        <td class="lef" style="white-space: nowrap;"><img src="<%= GARTATRO.General.PathPrefix() %>images/adgroup.png" alt="" width="10" height="10" /></td>
                        <td class="lef" style="white-space: nowrap;">
                            <a href="<%= GARTATRO.General.PathPrefix() %>Report/report.aspx?det=web50usersbyadgroup&title=Active%20Directory%20group:%20<%= HttpUtility.UrlEncode(adGroup.Name) %>&@id=<%: adGroup.AdObjectId %>" title="<%: adGroup.Description %>"><%: adGroup.Name %></a>
                        </td>
                        <td class="lef" style="white-space: nowrap;"><%: adGroup.Type %></td>
                        <td class="lef" style="white-space: nowrap;"><%: adGroup.Description %></td>
                        <td class="lef" width="100%"> </td>
                    </tr>
                <% } %>
            </table>
        </div>
        <br class="clear"/>
    <% } %>
    <% Server.Execute(GARTATRO.General.PathPrefix() + "User/Tabs/SubPages/Relations.aspx?Username=" + Request["username"] + "&Userdomain=" + Request["userdomain"]
        + (AdUserGeneral == null || string.IsNullOrEmpty(AdUserGeneral.Ou) ? "" : "&Ou=" + HttpUtility.UrlEncode(AdUserGeneral.Ou))
        + (AdUserGeneral == null || AdUserGeneral.AdGroups.Count == 0 ? "" : "&AdObjectIds=" + string.Join(",", AdUserGeneral.AdGroups.Select(x => x.AdObjectId)))
        + (Editing ? "&edit=1" : "")); %>
</div>
