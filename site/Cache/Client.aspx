<%@ Page Language="C#" MasterPageFile="Cache.master" AutoEventWireup="true" Inherits="Cache_Client" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <% 
        int id = Int32.Parse(Request["id"] ?? "0");
        Dictionary<int, Client> clients = ClientController.GetClonedCachedClients();
        if (id == 0) {
            foreach (Client client in clients.Values) {
                Response.Write(HttpUtility.HtmlEncode(client).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (clients.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(clients[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
    %>
</asp:Content>
