<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Relations" %>
<% if (AssetUserRelations.Count > 0) { %>
    <br />
    <table class="relationstable" width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;">
                <img src="<%= LS.General.PathPrefix() %>images/relationalmapping.png" alt="" width="16" height="16" hspace="1" align="absbottom" />
                <strong>Relations</strong>
            </td>
        </tr>
    </table>
    <table id="userRelationsTable" border="0" cellpadding="2" cellspacing="0" style="width: 100%; margin-bottom: 15px;">
        <tr class="sml">
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Start Date</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">End Date</td>
            <td width="16" valign="middle" class="tblcell">&nbsp;</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Type</td>
            <td width="16" valign="middle" class="tblcell">&nbsp;</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Asset</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Comments</td>
            <td valign="middle" class="tblcell" style="width: 100%">&nbsp;</td>
        </tr>
        <% int rowIndex = 0;
           foreach (var relation in AssetUserRelations) { %>
        <tr class="<% if (rowIndex % 2 == 0) { %>ne <% } %><% if (relation.Greyed == true) { %>greyRelation<% } %>">
            <td class="lef" style="white-space: nowrap; padding-right: 30px;"><%: relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : "" %></td>
            <td class="lef" style="white-space: nowrap; padding-right: 30px;"><%: relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : "" %></td>
            <td width="20" align="center" class="stippel"><img width="16" height="16" src="<%= LS.General.PathPrefix() %>images/<%: relation.Type == null ? "" : relation.Type.RelationTypeIcon16 %>" /></td>
            <td class="lef" style="white-space: nowrap; padding-right: 30px;"><%: relation.Type == null ? "" : relation.Type.Name %></td>
            <td width="20" align="center" class="stippel"><img width="16" height="16" src="<%= LS.General.PathPrefix() %>images/<%: relation.AssetTypeIcon16 %>" /></td>
            <td class="lef" style="white-space: nowrap; padding-right: 30px;"><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: relation.AssetId %>" class="popup" rel="<%: relation.AssetId %>"><%: relation.AssetName %></a></td>
            <td class="lef"><%: relation.Comments %></td>
            <td class="lef" style="width: 100%">&nbsp;</td>
        </tr>
        <% rowIndex++;
           } %>
    </table>
<% } %>
