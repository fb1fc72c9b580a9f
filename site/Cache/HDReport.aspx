<%@ Page Language="C#" MasterPageFile="Cache.master" AutoEventWireup="true" Inherits="Cache_HDReport" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <% 
        int id = Int32.Parse(Request["id"] ?? "0");
        Dictionary<int, HDReport> hDReports = HDReportController.GetClonedCachedReports();
        if (id == 0) {
            foreach (HDReport hDReport in hDReports.Values) {
                Response.Write(HttpUtility.HtmlEncode(hDReport).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (hDReports.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(hDReports[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
    %>
</asp:Content>
