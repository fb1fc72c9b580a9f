<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserExchange" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Reflection" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models.Exchange" %>

<div id="userdata<%: (int)AdUserDataType.Exchange %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= General.PathPrefix() %>images/<%: UserDataTypeMethods.GetIcon(AdUserDataType.Exchange) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Exchange Information
        <span id="lastuserscan" class="lastuserscan">
            <% if (UserExchangeData != null && UserExchangeData.Server != null) { %>
                &nbsp;-&nbsp;
                Last scanned:&nbsp;<%: UserExchangeData.Server.LastScanned.ToString(LS.User.Current().DateTimeFormat) %>
            <% } %>
        </span>
    </div>
    <% if (!((License)LS.Controllers.CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures()) {
           Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 5);
       } else if (UserExchangeData != null) {
           int count = UserExchangeData.Licenses.Count; %>
        <div class="cbar" style="margin: -1px 0px 0px 0px;"><img src="<%= General.PathPrefix() %>images/user.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;User Information</div>
        <% List<PropertyInfo> properties = UserExchangeData.GetType().GetProperties().OrderBy(x => x.Name).ToList(); %>
        <table class="wrapa" border="0" cellspacing="0" cellpadding="2">
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                        <% foreach (ExchangeLicense license in UserExchangeData.Licenses) { %>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>License:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <a href="<%= General.PathPrefix() %>Report/report.aspx?det=web50ExchangeLicense&title=Exchange%20License:%20<%: license.LicenseName %>&@id=<%: license.LicenseId %>"><%: license.LicenseName %></a>
                            </td>
                        <% }
                           foreach (PropertyInfo property in properties) {
                               object value = property.GetValue(UserExchangeData, null);
                               string name = property.Name;
                               if (name == "AccountDisabled") {
                                   name = "AccountEnabled";
                                   value = value != null && !string.IsNullOrEmpty(value.ToString()) && !(bool)value;
                               }
                               if (value != null && !string.IsNullOrEmpty(value.ToString()) && name != "UserId" && name != "Groups" && name != "Licenses" && name != "Domain" && name != "Mailboxes" && name != "Server" && name != "ServerId") {
                                   if (count++ % 16 == 0) { %>
                    </table>
                </td>
                <td valign="top" class="stipleft">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0" >   
                            <% } %>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                    <strong><%: Strings.CamelCaseSplit(name) %>:</strong>&nbsp;
                                </td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">  
                                    <% if (name == "AccountEnabled" && (bool)value) { %>
                                        <img alt="" src="<%= General.PathPrefix() %>images/check-circle.png" width="16" height="16" align="absbottom"/>&nbsp;
                                    <% }
                                       if (property.PropertyType == typeof(bool?) || property.PropertyType == typeof(bool)) { %><%: (bool)value ? "yes" : "no" %>
                                    <% } else if (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime)) { %><%: ((DateTime)value).ToString(LS.User.Current().DateTimeFormat) %>
                                    <% } else if (name == "WindowsEmailAddress") { %>
                                        <a href="mailto:<%: value %>"><%: value %></a>
                                    <% } else { %><%: value %>    
                                    <% } %>
                                </td>
                            </tr>
                        <% }
                           } %>
                    </table>
                </td>
            </tr>
        </table>
        <br/>

        <table width="100%" border="0" cellspacing="0" cellpadding="0">
            <tr>
                <td valign="top">
                    <div class="cbar" style="margin: -1px 0px 0px 0px;"><img src="<%= General.PathPrefix() %>images/exchange16.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Exchange Server</div>
                    <table class="wrapa" border="0" cellpadding="2" cellspacing="0" >
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Name:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <a href="<%= General.PathPrefix() %>AssetExchange.aspx?assetid=<%: UserExchangeData.Server.AssetId %>&subdet=server" class="popup" rel="<%: UserExchangeData.Server.AssetId %>"><%: UserExchangeData.Server.Name %></a>
                            </td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Admin Display Version:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <%: UserExchangeData.Server.AdminDisplayVersion %>
                            </td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Version:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <%: UserExchangeData.Server.ExchangeVersion %>
                            </td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Edition:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <%: UserExchangeData.Server.Edition %>
                            </td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Server Role:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <%: UserExchangeData.Server.ServerRole %>
                            </td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Product ID:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <%: UserExchangeData.Server.ProductId %>
                            </td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Data Path:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <%: UserExchangeData.Server.DataPath %>
                            </td>
                        </tr>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong>Created:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;"> 
                                <%: UserExchangeData.Server.WhenCreatedUTC.ToString(LS.User.Current().DateTimeFormat) %>
                            </td>
                        </tr>
                    </table>
                </td>
                <% if (UserExchangeData.Mailboxes.Count == 1) { %>
                    <td valign="top">
                        <div class="cbar" style="margin: -1px 0px 0px 0px;"><img src="<%= General.PathPrefix() %>images/mail.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Mailbox</div>
                        <table class="wrapa" border="0" cellpadding="2" cellspacing="0" >
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Enabled:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <% if (UserExchangeData.Mailboxes[0].IsMailboxEnabled.HasValue && UserExchangeData.Mailboxes[0].IsMailboxEnabled.Value) { %>
                                        <img alt="" src="<%= General.PathPrefix() %>images/check-circle.png" width="16" height="16" align="absbottom"/>&nbsp;yes
                                    <% } else { %>
                                        no 
                                    <% } %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>DisplayName:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <%: UserExchangeData.Mailboxes[0].DisplayName %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Alias:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <%: UserExchangeData.Mailboxes[0].Alias %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Email Addresses:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <% for (int i = 0; i < UserExchangeData.Mailboxes[0].Addresses.Count; i++) { %>
                                        <a href="mailto:<%: UserExchangeData.Mailboxes[0].Addresses[i] %>"><%: UserExchangeData.Mailboxes[0].Addresses[i] %></a>
                                        <% if (i + 1 < UserExchangeData.Mailboxes[0].Addresses.Count) { %>,&nbsp;<% }
                                       } %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Size:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <%: UserExchangeData.Mailboxes[0].Size.Split('(')[0] %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Journaling Enabled:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <%: string.IsNullOrEmpty(UserExchangeData.Mailboxes[0].JournalRecipient) ? "no" : "yes" %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Unified Messaging Enabled:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <%: UserExchangeData.Mailboxes[0].UMEnabled.HasValue && UserExchangeData.Mailboxes[0].UMEnabled.Value ? "yes" : "no" %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>OWA Enabled:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <%: UserExchangeData.Mailboxes[0].OWAEnabled.HasValue && UserExchangeData.Mailboxes[0].OWAEnabled.Value ? "yes" : "no" %>
                                </td>
                            </tr>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Active Sync Enabled:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                    <%: UserExchangeData.Mailboxes[0].ActiveSyncEnabled.HasValue && UserExchangeData.Mailboxes[0].ActiveSyncEnabled.Value ? "yes" : "no" %>
                                </td>
                            </tr>
                            <% if (UserExchangeData.Mailboxes[0].WhenMailboxCreated.HasValue) { %>
                                <tr>
                                    <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Created:</strong>&nbsp;</td>
                                    <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                                        <%: UserExchangeData.Mailboxes[0].WhenMailboxCreated.Value.ToString(LS.User.Current().DateTimeFormat) %>                                        
                                    </td>
                                </tr>
                            <% } %>
                        </table>
                    </td>
                <% } %>
            </tr>
        </table>
        <br/>

        <% if (UserExchangeData.Mailboxes.Count > 1) { %>
            <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%= General.PathPrefix() %>images/mail.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Mailboxes</div>
            <div>
                <table width="100%" cellspacing="0" cellpadding="2" border="0">
                    <thead>
                        <th class="tblcell" valign="middle" align="left" style="width: 10px;">&nbsp;</th>
                        <th class="tblcell" valign="middle" align="left">DisplayName</th>
                        <th class="tblcell" valign="middle" align="left">Alias</th>
                        <th class="tblcell" valign="middle" align="left">Email Addresses</th>
                        <th class="tblcell" valign="middle" align="left">Recipient Type</th>
                        <th class="tblcell" valign="middle" align="left">Recipient Type Details</th>
                        <th width="100%" class="tblcell">&nbsp;</th>
                    </thead>
                    <tbody>
                        <% int mailboxRow = 0;
                           foreach (ExchangeMailbox mailbox in UserExchangeData.Mailboxes) { %>
                            <tr <% if (++mailboxRow % 2 != 0) { %>class="ne"<% } %>>
                                <td class="lef" style="white-space: nowrap;"><img alt="" src="<%= General.PathPrefix() %>images/globe-green.png" width="10" height="10"/></td>
                                <td class="lef" style="white-space: nowrap;"><%: mailbox.DisplayName %></td>
                                <td class="lef" style="white-space: nowrap;"><%: mailbox.Alias %></td>
                                <td class="lef" style="white-space: nowrap;"><%: mailbox.EmailAddresses %></td>
                                <td class="lef" style="white-space: nowrap;"><%: mailbox.RecipientType %></td>
                                <td class="lef" style="white-space: nowrap;"><%: mailbox.RecipientTypeDetails %></td>
                                <td width="100%" class="lef">&nbsp;</td>
                            </tr>
                        <% } %>
                    </tbody>
                </table>
            </div>
            <br/>
        <% }
           if (UserExchangeData.Groups.Count > 0) { %>
            <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%= General.PathPrefix() %>images/group.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Groups</div>
            <div>
                <table width="100%" cellspacing="0" cellpadding="2" border="0">
                    <thead>
                        <th class="tblcell" valign="middle" align="left" style="width: 10px;">&nbsp;</th>
                        <th class="tblcell" valign="middle" align="left">Name</th>
                        <th class="tblcell" valign="middle" align="left">Type</th>
                        <th class="tblcell" valign="middle" align="left">Recipient Type Details</th>
                        <th class="tblcell" valign="middle" align="left">Organizational Unit</th>
                        <th class="tblcell" valign="middle" align="left">Distinguished Name</th>
                        <th class="tblcell" valign="middle" align="left">Is Dir Synced</th>
                        <th class="tblcell" valign="middle" align="left">Created</th>
                        <th class="tblcell" valign="middle" align="left">Changed</th>
                        <th width="100%" class="tblcell">&nbsp;</th>
                    </thead>
                    <tbody>
                        <% int groupRow = 0;
                           foreach (ExchangeGroup group in UserExchangeData.Groups) { %>
                            <tr <% if (++groupRow % 2 != 0) { %>class="ne"<% } %>>
                                <td class="lef" style="white-space: nowrap;"><img alt="" src="<%= General.PathPrefix() %>images/adgroup.png" width="10" height="10"/></td>
                                <td class="lef" style="white-space: nowrap;">
                                    <% string groupName = string.IsNullOrEmpty(group.DisplayName) ? group.Name : group.DisplayName; %>
                                    <a href="<%= General.PathPrefix() %>Report/report.aspx?det=web50ExchangeGroup&title=Exchange%20Group:%20<%= HttpUtility.UrlEncode(groupName) %>&@groupid=<%= HttpUtility.UrlEncode(group.GroupId.ToString()) %>" title="<%: groupName %>"><%: groupName %></a>
                                </td>
                                <td class="lef" style="white-space: nowrap;"><%: group.GroupType %></td>
                                <td class="lef" style="white-space: nowrap;"><%: group.RecipientTypeDetails %></a></td>
                                <td class="lef" style="white-space: nowrap;"><%: group.OrganizationalUnit %></td>
                                <td class="lef" style="white-space: nowrap;"><%: group.DistinguishedName %></td>
                                <td class="lef" style="white-space: nowrap;"><%: group.IsDirSynced %></td>
                                <td class="lef" style="white-space: nowrap;"><%: !group.WhenCreatedUTC.HasValue ? "" : group.WhenCreatedUTC.Value.ToString(LS.User.Current().DateTimeFormat) %></td>
                                <td class="lef" style="white-space: nowrap;"><%: !group.WhenChangedUTC.HasValue ? "" : group.WhenChangedUTC.Value.ToString(LS.User.Current().DateTimeFormat) %></td>
                                <td width="100%" class="lef">&nbsp;</td>
                            </tr>
                        <% } %>
                    </tbody>
                </table>
            </div>
            <br/>
        <% }
       } else { %>
        Exchange user data missing.
    <% } %>
</div>
