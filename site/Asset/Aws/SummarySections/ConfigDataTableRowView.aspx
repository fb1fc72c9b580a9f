<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_ConfigDataTableRowView" %>

<tr>
    <td colspan="4" class="mhead lijntje" style="border-top: 1px solid #CCCCCC; height: 19px">
        <img src="<%=HttpUtility.HtmlEncode(imagePath)%>" align="absbottom" />
        &nbsp;<%=HttpUtility.HtmlEncode(title)%>
    </td>
</tr>

<% if (dataTable.Rows.Count > 0) { %>

<tr>
    <% int i = 1;
        foreach (System.Data.DataColumn column in dataTable.Columns)
        {%>
</tr>
<% if (!(dataTable.Rows[0][column.Caption].ToString() == ""))
{
    object value = dataTable.Rows[0][column.Caption]; %>

<tr <% if (i % 2 == 0)
{ %>class="ne"
    <%} %>>
    <td align="right" valign="top" class="stippel" style="white-space: nowrap; padding-left: 24px;"><b><%=HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(column.Caption))%>:&nbsp;</b></td>
    <td valign="top" class="stippel" style="white-space: nowrap">
        <% switch (column.DataType.Name)
            {
                case "DateTime":%>
        <%=HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat))%>
        <%break;
            case "Boolean":%>
        <%=HttpUtility.HtmlEncode(String.IsNullOrEmpty(value.ToString()) ? "no" : ((bool)value) ? "yes" : "no")%>
        <%break;
            default:%>
        <%=HttpUtility.HtmlEncode(value.ToString())%>
        <%break;
            }%>
    </td>
    <td valign="top" class="stippel" width="100%">&nbsp;</td>
</tr>
<% i = i + 1;
    }
}%>
<% }
else
{ %>
<tr>
    <td>
        <br />
        &nbsp;No information found<br />
        <br />
    </td>
</tr>
<%}%>
