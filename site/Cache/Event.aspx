<%@ Page Title="" Language="C#" MasterPageFile="~/Cache/Cache.master" AutoEventWireup="true" Inherits="Cache_Event" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <%  
        int id = Int32.Parse(Request["id"] ?? "0");
        Dictionary<int, Event> events = EventController.GetClonedCachedEvents();
        if (id == 0) 
        {
            foreach (Event e in events.Values) {
                Response.Write(HttpUtility.HtmlEncode(e).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (events.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(events[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
      %>
</asp:Content>
