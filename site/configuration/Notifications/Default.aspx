<%@ Page Title="" Language="C#" MasterPageFile="~/Configuration/Config.master" AutoEventWireup="true" Inherits="configuration_Notifications_Default" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    <title>Notification Options | Configuration</title>
    <script type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#notifications").addClass("active");
        });

        $(document).on('click', '.notificationCategory input[type=checkbox]', function () {
            UpdateSettings($(this));
        });

        function UpdateSettings(element) {
            $.post('<%=LS.General.PathPrefix() %>configuration/Notifications/NotificationActions.aspx?action=enableNotificationCategory', { category: element.prop('checked'), id: element.prop('id'), name: element.prop('name') }, function () {});
        }
    </script>
</asp:Content>


<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
    <div class="configbartop">
        Notifications Settings <a href="https://www.ralvorix.com/knowledgebase/Notifications/" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a>
    </div>
    
    <div class="infoBlock">
        <table>
            <tbody>
            <tr>
                <td><img src="<%=LS.General.PathPrefix() %>images/lightbulb_new.png"></td>
                <td>
                    <p>
                        Notification privacy settings. Here you can pick which notification categories you want to see in your web console.
                    </p>
                </td>
            </tr>
            </tbody>
        </table>
    </div>
    <div id="categoriesBlock">
        <div id="categoryTitle">Select the notification categories you want to see:</div>
        <% foreach (LS.Models.Dto.NotificationCategory category in NotificationCategories.Where(x => x.NotificationCategoryId != -1))
        { %>
            <div class="notificationCategory" style="margin-left: 15px;">
                <table>
                    <tr style="line-height: 15px;">
                        <td>
                            <input type="checkbox" name="<%: category.CategoryName%>" id="<%: category.NotificationCategoryId %>" <% if (category.IsSelected) { %>checked="checked" <% } %> />
                        </td>
                        <td>
                            <label for="<%: category.NotificationCategoryId %>"><%: category.CategoryName %></label>
                            <img class="infoImageBalloon" style="cursor: help; padding-left: 2px; margin-bottom: -2px;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1<%: category.Description %>" />
                        </td>
                    </tr>
                </table>
            </div>
        <% } %>
        <% var category2 = NotificationCategories.First(x => x.NotificationCategoryId == -1); %>
        <div class="notificationCategory" style="margin: 30px 0 0 15px;">
            <table>
                <tr style="line-height: 15px;">
                    <td>
                        <input type="checkbox" name="<%: category2.CategoryName %>" id="<%: category2.NotificationCategoryId %>" checked="checked" disabled/>
                    </td>
                    <td>
                        <label for="<%: category2.NotificationCategoryId %>"><%: category2.CategoryName %></label>
                        <img class="infoImageBalloon" style="cursor: help; padding-left: 2px; margin-bottom: -2px;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1<%: category2.Description %>" />
                    </td>
                </tr>
            </table>
        </div>
    </div>
</asp:Content>
