<%@ Page Language="C#" AutoEventWireup="true" %>
<% LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetInformationViewer); %>
<% if (!System.Text.RegularExpressions.Regex.IsMatch(Request["subdet"] ?? "", @"^\w+$")) throw new HttpException(400, "Invalid subdet"); %>
<% System.Data.DataTable t = LS.DB.ExecuteObject("Web50hw" + Request["subdet"],  true,  LS.DB.NewDBParameter("@assetid", Request["assetid"])); %>
<table width="100%" border="0" cellspacing="1" cellpadding="0">
<% if (Request["long"] == "1")  { %>
  <tr>
    <td>
	<table border="0" cellpadding="1" cellspacing="1">
	  <% int x = 0; foreach (System.Data.DataRow rd1 in t.Rows) { x++; int i = 1; foreach (System.Data.DataColumn c1 in t.Columns)	{ if (c1.Caption.ToLowerInvariant() != "notscanned") { %>
              <tr <% if (i % 2 == 0) { %>class="ne"<% } %>>
                <td align="right" class="lijntje"><b><%=System.Web.HttpUtility.HtmlEncode(c1.Caption)%>:</b>&nbsp;</td>
                <td class="lijntje"><%=System.Web.HttpUtility.HtmlEncode(rd1[c1.Caption])%>&nbsp;</td>
              </tr>
              <% i ++;
          } } } %>
    </table></td>
  </tr>
<% }
   else {  %>
  <tr>
    <td>
    <% int i = 1; %>
    <table border="0" cellpadding="1" cellspacing="0">
      <tr><td width="16" class="sorttable_nosort">&nbsp;</td>
      <% System.Data.DataColumn d = null;
         foreach (System.Data.DataColumn c in t.Columns) {
            d = c;%>
        <td valign="middle" class="tblcell"><% switch (c.Caption.ToLowerInvariant()) {
                                                   case "lastseen":
                                                   case "last scanned":
                                                   case "last changed":
                                                   case "lastchanged":
                                                   case "last seen":
                                                   case "lastscanned":
                                                       %>Date<% break;
                                                   default:
                                                       %><%=System.Web.HttpUtility.HtmlEncode(c.Caption)%><% break;
                                               }%></td>
		<% } %>
        </tr>		
     <% foreach (System.Data.DataRow rd in t.Rows) {
            if (d.Caption.ToLowerInvariant() != "notscanned") { %>	
              <tr <% if (i % 2 == 0) { %>class="ne"<% } %>>
		      <td width="16" class="lijntje">
              <%try { if (Request["subdet"].ToLowerInvariant()=="users" && rd["Disabled"].ToString()=="True") { %>
                   <img src="<%=LS.General.PathPrefix()%>images/userdis.gif" width="16" height="16" />
		        <%} else { %>
                    <img src="<%=LS.General.PathPrefix()%>images/<%=System.Web.HttpUtility.HtmlEncode(Request["subdet"])%>.gif" /><% }
              } catch { %>
                <img src="<%=LS.General.PathPrefix()%>images/<%=System.Web.HttpUtility.HtmlEncode(Request["subdet"])%>.gif" />
			    <% } %></td>
		    <% foreach (System.Data.DataColumn c in t.Columns) { %>		  
            <td class="lef"><% switch (c.Caption.ToLowerInvariant()) {
                                   case "lastseen":
                                   case "last scanned":
                                   case "lastchanged":
                                   case "last changed":
                                   case "lastscanned":
                                   case "last seen":
                                       %><%=((DateTime)rd[c.Caption]).ToString(LS.User.Current().DateFormat.ToString()) %>
            <% break;
                                   default:
                                       %><%=System.Web.HttpUtility.HtmlEncode(rd[c.Caption])%>&nbsp;<% break;
                               } %></td>
		    <% } %>
            </tr><% i ++;
        } } %>
    </table></td>
  </tr>
<% } %>
</table>
