<%@ Page Language="C#" MasterPageFile="Cache.master" AutoEventWireup="true" Inherits="Cache_EventType" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <% 
        int id = Int32.Parse(Request["id"] ?? "0");
        Dictionary<int, EventType> eventTypes = EventTypeController.GetClonedCachedEventTypes();
        if (id == 0) {
            foreach (EventType eventType in eventTypes.Values) {
                Response.Write(HttpUtility.HtmlEncode(eventType).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (eventTypes.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(eventTypes[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
    %>
</asp:Content>
