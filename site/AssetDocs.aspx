<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ContentPlaceHolderID="assethead" runat="server">
    <script type="text/javascript">
        // The upload form (AssetActions.aspx?action=addDoc) posts in the dialog's frame; the list is read again when it closes.
        $(document).ready(function () {
            $("#frfileupload").dialog({
                autoOpen: false, title: "Add document", width: "440px", modal: true,
                close: function () { window.location.reload(); },
                buttons: {
                    "Ok": function () { $('#frfileupload iframe').contents().find('#btnOK').click(); $('#frfileupload iframe').contents().find('#loading').css("visibility", "visible"); },
                    "Cancel": function () { $(this).dialog("close"); }
                }
            });
            $("#addDoc").on("click", function (event) {
                event.preventDefault();
                $("#frfileupload iframe").attr("src", this.href);
                $("#frfileupload").dialog("open");
            });
        });
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="assetdetail" runat="server">
<%
    // The documents stored with the asset (AssetActions.aspx?action=addDoc: tblAssetDocs, the file under assetdocuments/).
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Reporting);
    int assetid = int.Parse(Request["AssetID"]);
    System.Data.DataTable docs = LS.DB.ExecuteDataset(@"SELECT d.Name, d.Path, d.DateEntered, u.name FROM tblAssetDocs d
        LEFT OUTER JOIN htblusers u ON u.userid = d.UserID WHERE d.AssetId = @assetid ORDER BY d.DateEntered DESC", true, LS.DB.NewDBParameter("@assetid", assetid));
    if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetDocuments)) { %>
    <div style="margin:6px;">
        <a class="btn" id="addDoc" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=addDoc&amp;assetid=<%= assetid %>" title="Add document"><img src="<%= LS.General.PathPrefix() %>images/page_attach.png" width="16" height="16" align="absbottom" /> Add document</a>
    </div>
    <div id="frfileupload"><iframe marginheight="0" marginwidth="0" frameborder="0" style="border: none; width: 100%; height: 130px;"></iframe></div>
<% } %>
<table id="docstable" width="100%" border="0" cellpadding="2" cellspacing="0">
<% foreach (System.Data.DataRow doc in docs.Rows) { %>
  <tr valign="top">
    <td width="10" align="center" class="stippel"><img src="<%= LS.General.PathPrefix() %>images/page_attach.png" width="16" height="16" /></td>
    <td class="lef" style="white-space: nowrap"><%: doc["DateEntered"] == DBNull.Value ? "" : ((DateTime)doc["DateEntered"]).ToString(LS.User.Current().DateTimeFormat) %></td>
    <td class="lef"><a href="<%= LS.General.PathPrefix() %><%: doc["Path"] %>" target="_blank"><%: doc["Name"] %></a></td>
    <td class="lef" style="white-space: nowrap"><%: doc["name"] %></td>
    <td class="lef" width="100%">&nbsp;</td>
  </tr>
<% } %>
</table>
</asp:Content>
