<%@ Page Language="C#" MasterPageFile="Cache.master" AutoEventWireup="true" Inherits="Cache_Priority" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <%
        int id = int.Parse(Request["id"] ?? "0");
        var items = PriorityController.GetClonedCachedPriorities();
        if (id == 0)
        {
            foreach (var item in items.Values)
            {
                Response.Write(HttpUtility.HtmlEncode(item).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        }
        else
        {
            if (items.ContainsKey(id))
                Response.Write(HttpUtility.HtmlEncode(items[id]).Replace("\n", "</br>"));
            else
                Response.Write("Item not found");
        }
         %>
</asp:Content>
