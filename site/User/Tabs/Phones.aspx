<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Tabs_Phones" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Extensions" %>

<div id="userdata<%: (int)LS.Enums.AdUserDataType.Phones %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= LS.General.PathPrefix() %>images/<%: LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Phones) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Active Directory Phone Information
    </div>
    <table class="wrapa" border="0" cellspacing="0" cellpadding="2">
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                    <% foreach (var prop in PhoneTypes)
                       {
                           if ((UserPhoneData.Rows.Count > 0 && !string.IsNullOrEmpty(UserPhoneData.Rows[0][prop.Item1].ToString()))
                               || PhoneList.Any(x => x.TypeId == (int)prop.Item2))
                           { %>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong><%: prop.Item2.GetDescription() %>(s):</strong>&nbsp;</td>
                                <td align="left" class="stippel">
                                    <% if (UserPhoneData.Rows.Count > 0 && !string.IsNullOrEmpty(UserPhoneData.Rows[0][prop.Item1].ToString())) { %>
                                        <%= CallToType.Contains(prop.Item2) ? MakeCallTo(UserPhoneData.Rows[0][prop.Item1].ToString()) : HttpUtility.HtmlEncode(UserPhoneData.Rows[0][prop.Item1]) %>
                                        <br/>
                                    <% } %>
                                    <% foreach (var property in PhoneList.Where(x => x.TypeId == (int)prop.Item2)) { %>
                                        <%= CallToType.Contains(prop.Item2) ? MakeCallTo(property.Value) : HttpUtility.HtmlEncode(property.Value) %>
                                        <br/>  
                                    <% } %>
                                </td>
                            </tr>
                        <% }
                       } %>
                    <% if (UserPhoneData.Rows.Count > 0 && !string.IsNullOrEmpty(UserPhoneData.Rows[0]["Info"].ToString())) { %>
                        <tr>
                            <td width="95" align="right" valign="top"><strong>Notes:</strong>&nbsp;</td>
                            <td align="left" class="stippel" style="word-break:break-all;max-width:500px;"><%: UserPhoneData.Rows[0]["Info"] %></td>
                        </tr>
                    <% } %>
                </table>
            </td>
        </tr>
    </table>
</div>
