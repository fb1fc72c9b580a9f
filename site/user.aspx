<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" Inherits="user" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <script type="text/javascript">
        $(document).on('click', '#usertabs a', function (e) {
            e.preventDefault();
            $('#usertabs a').removeClass('active');
            $(this).addClass('active');
            $('#usertab').load($(this).attr('href'));
        });
    </script>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <% if (!ExistsInDatabase) { %>
    <p>This user was not found.</p>
    <% } else {
           string prefix = LS.General.PathPrefix();
           var tabs = new List<KeyValuePair<LS.Enums.AdUserDataType, string>>
           {
               new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.General, "User/General.aspx")
           };
           if (!IsLocalUser)
           {
               tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.Address, "User/Tabs/Address.aspx"));
               tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.Phones, "User/Tabs/Phones.aspx"));
               tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.Organization, "User/Tabs/Organization.aspx"));
               tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.Audit, "User/Tabs/Audit.aspx"));
               tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.ExtensionAttributes, "User/Tabs/ExtensionAttributes.aspx"));
           }
           if (HasOffice365Data) tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.Office365Data, "User/Tabs/UserOffice365.aspx"));
           if (HasExchangeData) tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.Exchange, "userexchange.aspx"));
           if (HdUserId > 0) tabs.Add(new KeyValuePair<LS.Enums.AdUserDataType, string>(LS.Enums.AdUserDataType.HelpdeskProfile, "User/Tabs/Helpdesk.aspx")); %>
    <h2>
        <%: string.IsNullOrEmpty(Displayname) ? (Userdomain == "" ? Username : Userdomain + "\\" + Username) : Displayname %>
    </h2>
    <p><%: Title %> <%: Description %></p>
    <% if (!Editing && LS.User.Current().IsInRole(LS.Enums.Permission.AddEditAssets)) { %>
    <a class="btn" href="<%= prefix %>user.aspx<%: TabUrlParameters %>&amp;edit=1">Edit</a>
    <% } %>
    <div id="usertabs">
        <% foreach (var tab in tabs) { %>
        <a href="<%= prefix + tab.Value %><%: TabUrlParameters %>" class="<%= tab.Key == LS.Enums.AdUserDataType.General ? "active" : "" %>">
            <img src="<%= prefix %>images/<%= LS.Enums.UserDataTypeMethods.GetIcon(tab.Key) %>" alt="" width="16" height="16" />
            <%: LS.Extensions.EnumExtension.GetDescription(tab.Key) %>
        </a>
        <% } %>
    </div>
    <div id="usertab">
        <% Server.Execute(prefix + "User/General.aspx" + TabUrlParameters); %>
    </div>
    <% } %>
</asp:Content>
