<%@ Page Language="C#" AutoEventWireup="true"%>

<% LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetInformationViewer); %>
<% Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1; %>
<% System.Data.DataTable data = LS.DB.ExecuteObject("web50GetReportpages", true); %>
<% int i = 0; %>
<% System.Data.DataTable tblQuery = new System.Data.DataTable(); %>
<% bool isScanQueryFailed = false; %>
<table border="0" cellpadding="1" cellspacing="0">
    <% foreach (System.Data.DataRow r in data.DefaultView.Table.Rows) { %> 
        <% isScanQueryFailed = false; %>
        <% tblQuery.Reset(); %>
        <% try {
               if ((bool)HttpContext.Current.Application["IsSqlServer"]) {
                   try {
                       tblQuery = LS.DB.ExecuteDataset("SELECT AssetID FROM " + r["HomepageQuery"] + "  WHERE AssetID=@p1", true, LS.DB.NewDBParameter("@p1", Request["AssetID"]));
                   } catch {
                       tblQuery = LS.DB.ExecuteDataset("SELECT Computername FROM " + r["HomepageQuery"] + "  WHERE Computername=@p1", true, LS.DB.NewDBParameter("@p1", Request["AssetID"]));
                   }               
               } else {
                   int assetId = Int32.Parse(Request["AssetID"]);
                   string q = (string)LS.DB.ExecuteScalar("SELECT query FROM tsysDBObjects WHERE DBObjname like @objname", LS.DB.NewDBParameter("@objname", r["HomepageQuery"]));
                   tblQuery = LS.DB.ExecuteDataset(q);
                   if (tblQuery.Columns.Contains("AssetID")) tblQuery = tblQuery.Select("AssetID=" + assetId).CopyToDataTable();
                   else tblQuery = tblQuery.Select("Computername=" + assetId).CopyToDataTable();
               } 
            } catch {
                isScanQueryFailed = true;
            }
           if (!isScanQueryFailed && tblQuery.DefaultView.Table.Rows.Count != 0) {
               i++;
        { %>
                <tr>
                  <td width="12"><img src="<%=LS.General.PathPrefix()%>images/nok.png" width="10" height="10" /></td>
                    <td class="stippel">
                        <a href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=<%=System.Web.HttpUtility.UrlEncode(r["HomepageQuery"].ToString())%>"
                           class="redlink">
                            <%=System.Web.HttpUtility.HtmlEncode(r["Homepagetitle"])%></a>
                    </td>
                </tr>
            <% }
           }
        } %>
    <% if (i==0) { %>
        <tr>
          <td colspan="2">
              Asset is compliant          </td>
        </tr>
    <% } %>
</table>
