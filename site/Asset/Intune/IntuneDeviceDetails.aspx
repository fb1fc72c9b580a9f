<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="Asset_Intune_Device" %>
<%@ Import Namespace="LS.Models.Intune" %>
<asp:content id="Content1" contentplaceholderid="assethead" runat="Server"></asp:content>
<asp:content id="Content2" contentplaceholderid="assetdetail" runat="server">
    <% LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetView); %>

    <table width="100%" border="0" cellspacing="0" cellpadding="0">
        <% 
            if (!License.HasAccessToFeatures())
            {
        %>
            <tr>
                <td>
                    <% Server.Execute("" + LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.License.Intune); %>
                </td>
            </tr>
        <%
            }
            else if (Device != null)
            {
        %>
                        <tr>
                            <td>
                                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                    <%
                                int counter = 1;
                                var hideFromResult = new List<string> { "id", "intunecontainerid", "assetid", "intuneid", "devicename", "wifimacaddress", "totalstoragespaceinbytes", "freestoragespaceinbytes" };
                                PropertyInfo[] props = typeof(IntuneDevice).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                                foreach (var propInfo in props.OrderBy(x => x.Name))
                                {
                                    if (propInfo.GetValue(Device, null) != null && !String.IsNullOrEmpty(propInfo.GetValue(Device, null).ToString()))                                         
                                    {
                                        if (!hideFromResult.Contains(propInfo.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                                        {
                                    %>
                                            <tr <% if (counter % 2 == 0) { Response.Write(" class=\"ne\" "); } %>>
                                                <td align="right" valign="top" class="stippel" width="24" style="white-space: nowrap">&nbsp;&nbsp;&nbsp;</td>
                                                <% if (string.Equals(propInfo.Name, "Imei", StringComparison.InvariantCultureIgnoreCase)
                                                        || string.Equals(propInfo.Name, "Meid", StringComparison.InvariantCultureIgnoreCase))
                                                   {
                                                %>
                                                       <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%=System.Web.HttpUtility.HtmlEncode(propInfo.Name.ToUpperInvariant()) %>:&nbsp;</b></td>
                                                   <% }
                                                   else if (string.Equals(propInfo.Name, "azureaddeviceid", StringComparison.InvariantCultureIgnoreCase))
                                                   {%>
                                                       <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b>Azure AD Device Id:&nbsp;</b></td>
                                                   <% }
                                                   else if (string.Equals(propInfo.Name, "isazureadregistered", StringComparison.InvariantCultureIgnoreCase))
                                                   {
                                                   %>
                                                       <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b>Is Azure AD Registered:&nbsp;</b></td>
                                                   <% }
                                                   else
                                                   { %>
                                                       <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%=System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(propInfo.Name)) %>:&nbsp;</b></td>
                                                   <% } %>
                                                <td valign="top" class="stippel" style="white-space: nowrap">

                                                    <% 

                                                        if (propInfo.PropertyType == typeof(DateTime) || propInfo.PropertyType == typeof(DateTime?))
                                                        { %>
                                                            <%=System.Web.HttpUtility.HtmlEncode(((DateTime)propInfo.GetValue(Device, null)).ToString(LS.User.Current().DateTimeFormat)) %>
                                                        <%}
                                                        else
                                                        { %>
                                                            <%=System.Web.HttpUtility.HtmlEncode(propInfo.GetValue(Device, null).ToString()) %>
                                                        <%}%>
                                                </td>
                                                <td valign="top" class="stippel" width="100%">&nbsp;</td>
                                            </tr>
                                            <%
                                            counter++;
                                        }
                                    }
                                } %>
                                </table>
                            </td>
                        </tr>
                <%}%>
    </table>

    <% 
        if (Device == null && License.HasAccessToFeatures())
        { %>
        <div style="padding: 10px;">No information found.</div>
    <% }%>
</asp:content>
