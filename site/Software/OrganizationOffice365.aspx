<%@ page language="C#" masterpagefile="~/Software/Software.master" autoeventwireup="true" inherits="Software_OrganizationOffice365" title="" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models.Office365" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>

<asp:Content ID="content_head" ContentPlaceHolderID="HeadContent" Runat="Server">
    <title>Office 365 - <%: Organization == null ? "" : Organization.Displayname %></title>
    <link href="<%= General.PathPrefix() %>images/office365_16.png" rel="icon" type="image/png" />
    <style type="text/css">
        #contentSite {
            padding-left: 1px;
            margin-bottom: 0px;
            padding-bottom: 0px;
            min-height: 410px;
        }
        #organizationcontent th, #organizationcontent td {
            white-space: nowrap;
        }
        #organizationcontent td {
            vertical-align: top;
        }
        #organizationtabs
        {
            font-size: 13px;
            height: 20%;
            margin-top: 5px;
        }
        #organizationtabs tr td.last-child
        {
            border-bottom: solid 1px #B6B6B6;
        }
        #organizationtabs tr td:not(.last-child) {
            background-color: #e2e2e2;
            color: black;
            cursor: pointer;
            padding: 3px 5px;
            border-top-left-radius: 5px;
            border-top-right-radius: 5px;
            white-space: nowrap;
            border: solid 1px #B6B6B6;  
        }
        #organizationtabs tr td.selected
        {
            background-color: white;
            border-bottom: none;   
            cursor: default; 
        }
        #organizationtabs tr td:hover 
        {
            background-color: #eeeeee;
        }
        #organizationtabs tr td.selected:hover
        {
            background-color: #ffffff;
        }
        #organizationcontent iframe {
            width: 100%;
            height: 500px;
            border: none;
            margin-top: -15px;
        }
    </style>
    <script type="text/javascript">
        $(document).on('click', '#organizationtabs  td:not(.last-child)', function() {
            $('#organizationtabs td').removeClass('selected');
            $(this).addClass('selected');

            $('.organizationdata').hide();
            $('#organizationdata' + $(this).attr('data-pos')).show();

            $(window).trigger('resize');
        });

        $(window).resize(function() {
            $('#organizationcontent iframe').css('height', (parseInt($(window).height()) - 155) + 'px');
        });

        $(document).ready(function() {
            var organizationLinkId = "office365organization" + "<%= HttpUtility.JavaScriptStringEncode(Request["tenantid"]) %>";
            $("#navigationLeft a").filter(function() {
                return this.id === organizationLinkId;
            }).addClass("active");
        });
    </script>
</asp:Content>

<asp:Content ID="content_maincontent" ContentPlaceHolderID="MainContent" Runat="Server">
    <% if(string.IsNullOrEmpty(Request["tenantid"])) { %>
        <table style="margin-left: 10px; margin-top: 0px; float: left; font-weight: bold;">
            <tr>
                <td>
                    <span style="color: #FF0000;">Missing Tenant ID.</span>
                </td>
            </tr>
        </table>     
    <% return;
    } if(!((License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures()) { %>
        <div style="margin: 15px; float: left;">
            <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)CacheItem.License); %>
        </div>
    <% return; } if (Organization == null) { %>
        <table style="margin-left: 10px; margin-top: 0px; float: left; font-weight: bold;">
            <tr>
                <td>
                    <span style="color: #FF0000;">Organization not found.</span>
                </td>
            </tr>
        </table>   
    <% return;
    } %>
        <table width="100%" border="0" cellspacing="0" cellpadding="0">
            <tr>
                <td id="organizationcontent" valign="top" bgcolor="#FFFFFF">
                    <div class="compback" width="100%">
                        <table width="100%" border="0" cellpadding="0" cellspacing="0">
                            <tr>
                                <td width="48">
                                    <img src="<%= General.PathPrefix() %>images/office365_48.png" alt="" width="48" height="48" hspace="14" vspace="2" />
                                </td>
                                <td>
                                    <table border="0" cellspacing="2" cellpadding="0">
                                        <tr>
                                            <td class="lijntje">
                                                <span class="bigt">
                                                    <%= HttpUtility.HtmlEncode(Organization.Displayname) %>
                                                </span>
                                            </td>
                                        </tr>
                                        <tr>
                                            <td>
                                                <%= HttpUtility.HtmlEncode(Organization.TenantId) %>
                                            </td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                            <tr>
                                <td colspan="2">
                                    <div id="organizationtabs">
                                        <table cellpadding="0" cellspacing="0" width="100%">
                                            <tr>
                                                <td data-pos="1" valign="top" class="selected">
                                                    <img alt="" width="16" height="16" align="absbottom" src="<%= General.PathPrefix() %>images/office365_16.png"/>&nbsp;Summary
                                                </td>
                                                <td valign="top" data-pos="2">
                                                    <img alt="" width="16" height="16" align="absbottom" src="<%= General.PathPrefix() %>images/group.png"/>&nbsp;Groups
                                                </td>
                                                <td valign="top" data-pos="3">
                                                    <img alt="" width="16" height="16" align="absbottom" src="<%= General.PathPrefix() %>images/license.png"/>&nbsp;Licenses
                                                </td>
                                                <td valign="top" data-pos="4">
                                                    <img alt="" width="16" height="16" align="absbottom" src="<%= General.PathPrefix() %>images/user.png"/>&nbsp;Users
                                                </td>
                                                <td valign="top" data-pos="5">
                                                    <img alt="" width="16" height="16" align="absbottom" src="<%= General.PathPrefix() %>images/mail.png"/>&nbsp;Mailboxes
                                                </td>
                                                <td valign="top" data-pos="6">
                                                    <img alt="" width="16" height="16" align="absbottom" src="<%= General.PathPrefix() %>images/user-white.png"/>&nbsp;Contacts
                                                </td>
                                                <td valign="top" data-pos="7">
                                                    <img alt="" width="16" height="16" align="absbottom" src="<%= General.PathPrefix() %>images/arrow_refresh.png"/>&nbsp;Active Sync Devices
                                                </td>
                                                <td valign="top" data-pos="8" class="last-child" style="width: 100%;"></td>
                                            </tr>  
                                        </table>
                                    </div>
                                </td>
                            </tr>
                        </table>
                    </div>
                    <br/>

                    <div id="organizationdata1" class="organizationdata">
                        <table class="wrapa" border="0" cellspacing="0" cellpadding="2">
                            <tr>
                                <td valign="top">
                                    <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                                        <% if(!string.IsNullOrEmpty(Organization.Country)) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>Country:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.Country) %></td>
                                            </tr>
                                        <% } if(!string.IsNullOrEmpty(Organization.CountryName)) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>Country Name:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.CountryName) %></td>
                                            </tr>
                                        <% } if(!string.IsNullOrEmpty(Organization.City)) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>City:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.City) %></td>
                                            </tr>
                                        <% } if(Organization.PostalCode != null) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>Postal Code:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.PostalCode) %></td>
                                            </tr>
                                        <% } if(!string.IsNullOrEmpty(Organization.State)) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>State:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.State) %></td>
                                            </tr>
                                        <% } if(!string.IsNullOrEmpty(Organization.Street)) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>Street:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.Street) %></td>
                                            </tr>
                                        <% } if(!string.IsNullOrEmpty(Organization.TelephoneNumber)) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>Telephone Number:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.TelephoneNumber) %></td>
                                            </tr>
                                        <% } if(Organization.DirSyncEnabled != null) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>Directory Sync:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.DirSyncEnabled.Value ? "Enabled" : "Disabled") %></td>
                                            </tr>
                                        <% } if(Organization.CompanyLastDirSyncTime != null) { %>
                                            <tr>
                                                <td align="right" valign="top"><strong>Last Directory Sync:</strong>&nbsp;</td>
                                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.CompanyLastDirSyncTime.Value.ToString(LS.User.Current().DateTimeFormat)) %></td>
                                            </tr>
                                        <% } %>
                                        <tr>
                                            <td align="right" valign="top"><strong>Last Scanned:</strong>&nbsp;</td>
                                            <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Organization.LastScan.ToString(LS.User.Current().DateTimeFormat)) %></td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                        </table>
                        <br />

                        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;">
                            <img src="<%= General.PathPrefix() %>images/administrator.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Global Administrators (<%= HttpUtility.HtmlEncode(Organization.Administrators.Count) %>)
                        </div>
                        <div>
                            <% if(Organization.Administrators.Count > 0) { %>
                                <table width="100%" cellspacing="0" cellpadding="2" border="0">
                                    <thead>
                                        <th class="tblcell" valign="middle" align="left" style="width: 10px;">&nbsp;</th>
                                        <th class="tblcell" valign="middle" align="left">Name</th>
                                        <th class="tblcell" valign="middle" align="left">Is Licensed</th>
                                        <th class="tblcell" valign="middle" align="left">Email Address</th>
                                        <th width="100%" class="tblcell">&nbsp;</th>
                                    </thead>
                                    <tbody>
                                        <% int x = 0; foreach(var administrator in Organization.Administrators) { %>
                                            <tr <% if ((x += 1) % 2 != 0) { %>class="ne"<% } %>>
                                                <td class="lef">
                                                    <img alt="" src="<%= General.PathPrefix() %>images/administrator.png" width="10" height="10"/>
                                                </td>
                                                <td class="lef">
                                                    <% if(!string.IsNullOrEmpty(administrator.Userdomain) && !string.IsNullOrEmpty(administrator.Username)) { %>
                                                        <a href="<%= General.PathPrefix() %>User.aspx?username=<%= HttpUtility.UrlEncode(administrator.Username) %>&userdomain=<%= HttpUtility.UrlEncode(administrator.Userdomain) %>" class="popup" rel="u||<%= HttpUtility.UrlEncode(administrator.Userdomain) %>||<%= HttpUtility.UrlEncode(administrator.Username) %>" style="color: #0084B4;"><%= HttpUtility.HtmlEncode(administrator.DisplayName) %></a>
                                                    <% } else { %><%= HttpUtility.HtmlEncode(administrator.DisplayName) %>
                                                    <% } %>
                                                </td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(administrator.IsLicensed ? "yes" : "no") %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(administrator.Mail) %></td>
                                                <td width="100%" class="lef">&nbsp;</td>
                                            </tr>
                                        <% } %>
                                    </tbody>
                                </table>
                            <% } else { %>
                                <span style="padding-left: 5px;">No global administrators found.</span>
                            <% } %>
                        </div>
                        <br/>
                        
                        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;">
                            <img src="<%= General.PathPrefix() %>images/domain.gif" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Domains (<%= HttpUtility.HtmlEncode(Organization.Domains.Count) %>)
                        </div>
                        <div>
                            <% if(Organization.Domains.Count > 0) { %>
                                <table width="100%" cellspacing="0" cellpadding="2" border="0">
                                    <thead>
                                        <th class="tblcell" valign="middle" align="left" style="width: 10px;">&nbsp;</th>
                                        <th class="tblcell" valign="middle" align="left">Domain Name</th>
                                        <th class="tblcell" valign="middle" align="left">Authentication Type</th>
                                        <th class="tblcell" valign="middle" align="left">Is Admin Managed</th>
                                        <th class="tblcell" valign="middle" align="left">Is Default</th>
                                        <th class="tblcell" valign="middle" align="left">Is Initial</th>
                                        <th class="tblcell" valign="middle" align="left">Is Root</th>
                                        <th class="tblcell" valign="middle" align="left">Is Verified</th>
                                        <th class="tblcell" valign="middle" align="left">Supported Services</th>
                                        <th width="100%" class="tblcell">&nbsp;</th>
                                    </thead>
                                    <tbody>
                                        <% int x = 0; foreach(var domain in Organization.Domains) { %>
                                            <tr <% if ((x += 1) % 2 != 0) { %>class="ne"<% } %>>
                                                <td class="lef" style="white-space: nowrap;">
                                                    <img alt="" src="<%= General.PathPrefix() %>images/domain.gif" width="10" height="10"/>
                                                </td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.DomainName) %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.AuthenticationType) %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.IsAdminManaged == null || domain.IsAdminManaged.Value == false ? "no" : "yes") %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.IsDefault == null || domain.IsDefault.Value == false ? "no" : "yes") %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.IsInitial == null || domain.IsInitial.Value == false ? "no" : "yes") %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.IsRoot == null || domain.IsRoot.Value == false ? "no" : "yes") %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.IsVerified == null || domain.IsVerified.Value == false ? "no" : "yes") %></td>
                                                <td class="lef"><%= HttpUtility.HtmlEncode(domain.SupportedServices) %></td>
                                                <td width="100%" class="lef">&nbsp;</td>
                                            </tr>
                                        <% } %>
                                    </tbody>
                                </table>
                            <% } else { %>
                            <span style="padding-left: 5px;">No domains found.</span>   
                            <% } %>
                        </div>
                        <br/>
                        
                    <%
                        List<Office365User> strongPasswordPolicies = Organization.Users.Where(x => x.PasswordPolicies == "DisableStrongPassword").ToList();
                    %>
                        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;">
                            <img src="<%= General.PathPrefix() %>images/user.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Users With Strong Password Enforcement Disabled (<%= HttpUtility.HtmlEncode(strongPasswordPolicies.Count) %>)
                        </div>
                        <div>
                            <% if(strongPasswordPolicies.Count > 0) { %>
                                <table width="100%" cellspacing="0" cellpadding="2" border="0">
                                    <thead>
                                        <th class="tblcell" valign="middle" align="left" style="width: 10px;">&nbsp;</th>
                                        <th class="tblcell" valign="middle" align="left">Display Name</th>
                                        <th class="tblcell" valign="middle" align="left">User Principal Name</th>
                                        <th width="100%" class="tblcell">&nbsp;</th>
                                    </thead>
                                    <tbody>
                                        <% int x = 0; foreach(var user in strongPasswordPolicies) { %>
                                            <tr <% if ((x += 1) % 2 != 0) { %>class="ne"<% } %>>
                                                <td class="lef">
                                                    <img alt="" src="<%= General.PathPrefix() %>images/user.png" width="10" height="10"/>
                                                </td>
                                                <td class="lef">
                                                    <% if(!string.IsNullOrEmpty(user.Userdomain) && !string.IsNullOrEmpty(user.Username)) { %>
                                                        <a href="<%= General.PathPrefix() %>User.aspx?username=<%= HttpUtility.UrlEncode(user.Username) %>&userdomain=<%= HttpUtility.UrlEncode(user.Userdomain) %>" class="popup" rel="u||<%= HttpUtility.UrlEncode(user.Userdomain) %>||<%= HttpUtility.UrlEncode(user.Username) %>" style="color: #0084B4;"><%= HttpUtility.HtmlEncode(user.DisplayName) %></a>
                                                    <% } else { %><%= HttpUtility.HtmlEncode(user.DisplayName) %>
                                                    <% } %>
                                                </td>
                                                <td class="lef" ><%= HttpUtility.HtmlEncode(user.UserPrincipalName) %></td>
                                                <td width="100%" class="lef">&nbsp;</td>
                                            </tr>
                                        <% } %>
                                    </tbody>
                                </table>
                            <% } else { %>
                            <span style="padding-left: 5px;">No users with strong password enforcement disabled found.</span>
                            <% } %>
                        </div>
                        <br/>
                    </div>
                    
                    <div id="organizationdata2" class="organizationdata" style="display: none;">
                        <iframe src="<%= General.PathPrefix() %>ReportInsert.aspx?det=web50Office365TenantGroups&@tenantid=<%= HttpUtility.UrlEncode(Organization.TenantId.ToString()) %>&title=Groups"></iframe>
                    </div>
                    
                    <div id="organizationdata3" class="organizationdata" style="display: none;">
                        <iframe src="<%= General.PathPrefix() %>ReportInsert.aspx?det=web50Office365TenantLicenses&@tenantid=<%= HttpUtility.UrlEncode(Organization.TenantId.ToString()) %>&title=Licenses"></iframe>
                    </div>
                    
                    <div id="organizationdata4" class="organizationdata" style="display: none;">
                        <iframe src="<%= General.PathPrefix() %>ReportInsert.aspx?det=web50Office365TenantUsers&@tenantid=<%= HttpUtility.UrlEncode(Organization.TenantId.ToString()) %>&title=Users"></iframe>
                    </div>
                    
                    <div id="organizationdata5" class="organizationdata" style="display: none;">
                        <iframe src="<%= General.PathPrefix() %>ReportInsert.aspx?det=web50Office365TenantMailboxes&@tenantid=<%= HttpUtility.UrlEncode(Organization.TenantId.ToString()) %>&title=Mailboxes"></iframe>
                    </div>
                    
                    <div id="organizationdata6" class="organizationdata" style="display: none;">
                        <iframe src="<%= General.PathPrefix() %>ReportInsert.aspx?det=web50Office365TenantContacts&@tenantid=<%= HttpUtility.UrlEncode(Organization.TenantId.ToString()) %>&title=Contacts"></iframe>
                    </div>
                    
                    <div id="organizationdata7" class="organizationdata" style="display: none;">
                        <iframe src="<%= General.PathPrefix() %>ReportInsert.aspx?det=web50Office365TenantActiveSyncDevices&@tenantid=<%= HttpUtility.UrlEncode(Organization.TenantId.ToString()) %>&title=Active%20Sync%20Devices"></iframe>
                    </div>
                </td>
            </tr>
        </table>
    </asp:Content>
