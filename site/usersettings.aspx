<%@ Page Language="C#" AutoEventWireup="true" Inherits="usersettings" EnableSessionState="False" ResponseEncoding="utf-8" EnableViewState="False" EnableEventValidation="False" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
<script type="text/javascript">
    $(document).ready(function() {
        $(".infoIcon").tooltip();
    });

    $("#dateformat, #language, #sortascending, #ticketfilters, #ticketssort, #firstdayoftheweek").off("change");
    $("#dateformat, #language, #sortascending, #ticketfilters, #ticketssort, #firstdayoftheweek").on("change", function (event) { 
        var eleid = $(this).attr('id');
        $.post("<%=LS.General.PathPrefix() %>usersettings.aspx?action=datelang", $("#frmusersettings").serialize(), function (data) {
            //refresh page?
            if(eleid != 'ticketfilters' && eleid != 'ticketssort') window.location.reload();

        });
    });
    
    $('#frmusersettings input').off('change');
    $('#frmusersettings input').on('change', function () {
        var eleid = $(this).attr('id');
        $.post("<%=LS.General.PathPrefix() %>usersettings.aspx?action=agentmails", $("#frmusersettings").serialize(), function (data) {
            if (eleid === 'shortcuts') window.location.reload();
        });
    });

    $('#changefooter').off('click');
    $('#changefooter').on('click', function (e) {
        e.preventDefault();
        StandardAppendDialog('<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=changefooter', '<%=LS.Tr.Do("Change personal signature", LS.Tr.TranslationEncoding.Javascript) %>', function (data) {
            data = JSON.parse(data);
            if (data.Error) {
                CustomAlert(data.Emsg, 'Error', 'error');
            }
        });
    });

    $('#userdetailsdiv').css('height', 'auto');

    $(document).off('click', '#userconfiglnk');
    $(document).on('click', '#userconfiglnk', function(e) {
        e.preventDefault();
        StandardDialog('<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=userconfig', '<%=LS.Tr.Do("Configured user info", LS.Tr.TranslationEncoding.Javascript) %>', function (data) {});
    });

    $(document).off('click', '#shortcutsinfo');
    $(document).on('click', '#shortcutsinfo', function (e) {
        e.preventDefault();
        StandardDialog('<%=LS.General.PathPrefix() %>GlobalActions.aspx?action=shortcutinfo', '<%=LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.Javascript) %>');
    });

    $(document).off('change', '#agentoptionstbl input');
    $(document).on('change', '#agentoptionstbl input', function() {
        if ($(this).prop('checked')) $(this).parent().parent().find('img').hide();
        else $(this).parent().parent().find('img').show();
    });
</script>
<span id="usersettingsarrow" style="background-image: url(<%=LS.General.PathPrefix() %>images/tarrow.png); width: 16px; height: 16px; display: block;
     position: absolute; top:-16px; right: 16px;"></span>
<form id="frmusersettings" runat="server" method="post" enctype="multipart/form-data">
    
    <table border="0" cellspacing="0" cellpadding="2" style="padding-bottom:5px;">
        <tr>
            <td valign="middle"><img src="<%=LS.General.PathPrefix() %>Thumbnail.aspx?user=<%=HttpUtility.UrlEncode(LS.User.Current().UserName)%>&amp;domain=<%=HttpUtility.UrlEncode(LS.User.Current().UserDomain)%>&amp;size=36<%=LS.WS.HelpdeskActions.GetUserImageVersion(LS.User.Current().UserId.ToString(), LS.User.Current().UserDomain, LS.User.Current().UserName) %>" width="36" height="36" class="avatar" /></td>
            <td width="100%" valign="middle" style="max-width: 130px;"><strong><%=HttpUtility.HtmlEncode(webusername)%></strong></td>
        </tr>
    </table>    
    
    <table>
        <tr>
            <td><label><%=LS.Tr.Do("Date format")%>:&nbsp; </label></td>
            <td>
                 <select name="dateformat" id="dateformat" style="width: 160px;">
                    <% foreach (var opt in LS.User.Current().AcceptedDateFormats) { %>
                         <option value="<%=HttpUtility.HtmlEncode(opt.Key) %>" <%if (dateformat == opt.Value) { %>selected="selected"<% } %>><%=HttpUtility.HtmlEncode(opt.Value) %></option> 
                    <% } %>
                 </select>
            </td>
        </tr>
        <tr>
            <td><label><%=LS.Tr.Do("First day of the week")%>:&nbsp; </label></td>
            <td>
                 <select name="firstdayoftheweek" id="firstdayoftheweek" style="width: 160px;">
                      <option value="1" <%if (LS.User.Current().Firstdayofweek == 1) { %>selected="selected"<% } %>><%=LS.Tr.Do("Monday")%></option>
                      <option value="2" <%if (LS.User.Current().Firstdayofweek == 2) { %>selected="selected"<% } %>><%=LS.Tr.Do("Tuesday")%></option>
                      <option value="3" <%if (LS.User.Current().Firstdayofweek == 3) { %>selected="selected"<% } %>><%=LS.Tr.Do("Wednesday")%></option>
                      <option value="4" <%if (LS.User.Current().Firstdayofweek == 4) { %>selected="selected"<% } %>><%=LS.Tr.Do("Thursday")%></option>
                      <option value="5" <%if (LS.User.Current().Firstdayofweek == 5) { %>selected="selected"<% } %>><%=LS.Tr.Do("Friday")%></option>
                      <option value="6" <%if (LS.User.Current().Firstdayofweek == 6) { %>selected="selected"<% } %>><%=LS.Tr.Do("Saturday")%></option>
                      <option value="0" <%if (LS.User.Current().Firstdayofweek == 0) { %>selected="selected"<% } %>><%=LS.Tr.Do("Sunday")%></option>
                 </select>
            </td>
        </tr>
        <tr <%if (Enum.GetNames(typeof(LS.Enums.Language)).Length<2){%>style="display: none;"<%} %>>
            <td><label><%=LS.Tr.Do("Language")%>:&nbsp; </label></td>
            <td>
                <select name="language" id="language" style="width: 160px;">
                    <% foreach (var lang in ((System.Collections.Generic.Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x=>x.Value.Enabled)) { %>
                        <option value="<%=lang.Key %>" <% if (lang.Key == (int)language) { %>selected="selected"<% } %>>
                        <%=string.IsNullOrEmpty(lang.Value.Name) ? lang.Value.EnglishName : lang.Value.Name%></option>  
                    <% } %>
                </select>    
            </td>
        </tr>
        <tr>
            <td><label><%=LS.User.Current().IsAgent() ? LS.Tr.Do("Note/history sorting") : LS.Tr.Do("Note sorting") %>:&nbsp; </label></td>
            <td>
                <select name="sortascending" id="sortascending" style="width: 160px;">
                    <option value="1" <%if (LS.User.Current().SortAscending) { %>selected="selected"<% } %>><%=LS.Tr.Do("Ascending")%></option>
                    <option value="0" <%if (!LS.User.Current().SortAscending) { %>selected="selected"<% } %>><%=LS.Tr.Do("Descending")%></option>
                </select>    
            </td>
        </tr>
        <% if (LS.User.Current().IsAgent()) { %>
            <tr>
                <td><label><%=LS.Tr.Do("Default tickets sort")%>:</label></td>
                <td>
                    <select id="ticketssort" name="ticketssort" style="width: 160px;">
                        <option value="10" <% if (LS.User.Current().TicketsSort == "10") { %>selected="selected"<% } %>><%=LS.Tr.Do("Ticket number") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="11" <% if (LS.User.Current().TicketsSort == "11") { %>selected="selected"<% } %>><%=LS.Tr.Do("Ticket number") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="20" <% if (LS.User.Current().TicketsSort == "20") { %>selected="selected"<% } %>><%=LS.Tr.Do("Subject") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="21" <% if (LS.User.Current().TicketsSort == "21") { %>selected="selected"<% } %>><%=LS.Tr.Do("Subject") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="30" <% if (LS.User.Current().TicketsSort == "30") { %>selected="selected"<% } %>><%=LS.Tr.Do("User name") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="31" <% if (LS.User.Current().TicketsSort == "31") { %>selected="selected"<% } %>><%=LS.Tr.Do("User name") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="40" <% if (LS.User.Current().TicketsSort == "40") { %>selected="selected"<% } %>><%=LS.Tr.Do("Last updated") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="41" <% if (LS.User.Current().TicketsSort == "41") { %>selected="selected"<% } %>><%=LS.Tr.Do("Last updated") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="50" <% if (LS.User.Current().TicketsSort == "50") { %>selected="selected"<% } %>><%=LS.Tr.Do("Type") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="51" <% if (LS.User.Current().TicketsSort == "51") { %>selected="selected"<% } %>><%=LS.Tr.Do("Type") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="60" <% if (LS.User.Current().TicketsSort == "60") { %>selected="selected"<% } %>><%=LS.Tr.Do("Agent name") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="61" <% if (LS.User.Current().TicketsSort == "61") { %>selected="selected"<% } %>><%=LS.Tr.Do("Agent name") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="70" <% if (LS.User.Current().TicketsSort == "70") { %>selected="selected"<% } %>><%=LS.Tr.Do("State") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="71" <% if (LS.User.Current().TicketsSort == "71") { %>selected="selected"<% } %>><%=LS.Tr.Do("State") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="80" <% if (LS.User.Current().TicketsSort == "80") { %>selected="selected"<% } %>><%=LS.Tr.Do("Priority") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="81" <% if (LS.User.Current().TicketsSort == "81") { %>selected="selected"<% } %>><%=LS.Tr.Do("Priority") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="90" <% if (LS.User.Current().TicketsSort == "90") { %>selected="selected"<% } %>><%=LS.Tr.Do("SLA time left") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="91" <% if (LS.User.Current().TicketsSort == "91") { %>selected="selected"<% } %>><%=LS.Tr.Do("SLA time left") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="100" <% if (LS.User.Current().TicketsSort == "100") { %>selected="selected"<% } %>><%=LS.Tr.Do("Follow up") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="101" <% if (LS.User.Current().TicketsSort == "101") { %>selected="selected"<% } %>><%=LS.Tr.Do("Follow up") %> - <%=LS.Tr.Do("DESC") %></option>
                        <option value="110" <% if (LS.User.Current().TicketsSort == "110") { %>selected="selected"<% } %>><%=LS.Tr.Do("Last user reply") %> - <%=LS.Tr.Do("ASC") %></option>
                        <option value="111" <% if (LS.User.Current().TicketsSort == "111") { %>selected="selected"<% } %>><%=LS.Tr.Do("Last user reply") %> - <%=LS.Tr.Do("DESC") %></option>
                    </select>
                </td>
            </tr>
        <% } %>
    </table> 
    <% if (LS.User.Current().IsAgent()) { %>
        <br/>
        <label style="float: left; margin-bottom: 5px;"><strong><%=LS.Tr.Do("Agent options")%>:</strong></label>
        <table style="float: left; width: 100%;" id="agentoptionstbl">
            <tr>
                <td><input type="checkbox" id="emailoncreation" name="emailoncreation" <%if (bool.Parse(agconf.Rows[0]["emailoncreation"].ToString())) {%>checked="checked"<%} %>/></td>
                <td><label for="emailoncreation"><%=LS.Tr.Do("Don't email template on ticket creation")%></label></td>
                <td>
                    <% if (!templatetypes.ContainsKey(7)){ %>
                        <img align="absmiddle" class="infoIcon" style="cursor: help; top: -2px; <% if(bool.Parse(agconf.Rows[0]["emailoncreation"].ToString())){%>display: none;<%} %>" src="<%=LS.General.PathPrefix() %>images/warning.gif" width="16" height="16" title="<%=LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for E-mails informing agents of ticket creation yet"))%>."/>
                    <%} %>
                </td>
            </tr>
            <tr>
                <td><input type="checkbox" id="emailonassigned" name="emailonassigned" <%if (bool.Parse(agconf.Rows[0]["emailonassigned"].ToString())) {%>checked="checked"<%} %>/></td>
                <td><label for="emailonassigned"><%=LS.Tr.Do("Don't email template when ticket assigned")%></label></td>
                <td>
                    <% if (!templatetypes.ContainsKey(3)){ %>
                        <img align="absmiddle" class="infoIcon" style="cursor: help; top: -2px; <% if(bool.Parse(agconf.Rows[0]["emailonassigned"].ToString())){%>display: none;<%} %>" src="<%=LS.General.PathPrefix() %>images/warning.gif" width="16" height="16" title="<%=LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for E-mails informing agents of ticket assignments yet"))%>."/>
                    <%} %>
                </td>
            </tr>
            <tr>
                <td><input type="checkbox" id="emailonstatechange" name="emailonstatechange" <%if (bool.Parse(agconf.Rows[0]["emailonstatechange"].ToString())) {%>checked="checked"<%} %>/></td>
                <td><label for="emailonstatechange"><%=LS.Tr.Do("Don't email template on status change")%></label></td>
                <td>
                    <% if (!templatetypes.ContainsKey(10)){ %>
                        <img align="absmiddle" class="infoIcon" style="cursor: help; top: -2px; <% if(bool.Parse(agconf.Rows[0]["emailonstatechange"].ToString())){%>display: none;<%} %>" src="<%=LS.General.PathPrefix() %>images/warning.gif" width="16" height="16" title="<%=LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for this option, so E-mails will never be sent on status changes"))%>."/>
                    <%} %>
                </td>   
            </tr>
            <tr>
                <td><input type="checkbox" id="emailonteamchange" name="emailonteamchange" <%if (bool.Parse(agconf.Rows[0]["emailonteamchange"].ToString())) {%>checked="checked"<%} %>/></td>
                <td><label for="emailonteamchange"><%=LS.Tr.Do("Don't email template on ticket team change")%></label></td>
                <td>
                    <% if (!templatetypes.ContainsKey(8)){ %>
                        <img align="absmiddle" class="infoIcon" style="cursor: help; top: -2px; <% if(bool.Parse(agconf.Rows[0]["emailonteamchange"].ToString())){%>display: none;<%} %>" src="<%=LS.General.PathPrefix() %>images/warning.gif" width="16" height="16" title="<%=LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for this option, so E-mails will never be sent on team changes"))%>."/>
                    <%} %>
                </td>
            </tr>
            <tr>
                <td><input type="checkbox" id="emailonmyupdate" name="emailonmyupdate" <%if (bool.Parse(agconf.Rows[0]["emailonmyupdate"].ToString())) {%>checked="checked"<%} %>/></td>
                <td><label for="emailonmyupdate"><%=LS.Tr.Do("Don't email on my updates")%></label></td>   
            </tr>
            <tr>
                <td><input type="checkbox" id="emailonagentupdate" name="emailonagentupdate" <%if (bool.Parse(agconf.Rows[0]["emailonagentupdate"].ToString())) {%>checked="checked"<%} %>/></td>
                <td><label for="emailonagentupdate"><%=LS.Tr.Do("Don't email on another agent ticket update")%></label></td>   
            </tr>
            <tr>
                <td><input type="checkbox" id="emailonclientupdate" name="emailonclientupdate" <%if (bool.Parse(agconf.Rows[0]["emailonclientupdate"].ToString())) {%>checked="checked"<%} %>/></td>
                <td><label for="emailonclientupdate"><%=LS.Tr.Do("Don't email on user ticket update")%></label></td>   
            </tr>
            <% if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString())) { %>
                <tr>
                    <td><input type="checkbox" id="shortcuts" name="shortcuts" <%if (bool.Parse(agconf.Rows[0]["shortcuts"].ToString())) { %>checked="checked"<%} %>/></td>
                    <td><label for="shortcuts"><%=LS.Tr.Do("Use shortcuts")%></label></td>
                    <td><span style="width: 16px; color: #fff;">...</span></td>
                </tr>
            <% } %>
            
        </table>
        <br class="clear"/>
        <br/>
        <label style="float: left; margin-bottom: 5px;"><strong><%=LS.Tr.Do("User options")%>:</strong></label>
    <% } %>
    
    <table style="float: left; width: 100%;" id="useroptionstbl">
        <tr>
            <td><input type="checkbox" id="NoMailAsUser" name="NoMailAsUser" <%if (LS.User.Current().NoMailAsUser) {%>checked="checked"<%} %>/></td>
            <td><label for="NoMailAsUser" style="white-space: nowrap;"><%=LS.Tr.Do("Don't send helpdesk E-mails")%></label></td>
            <td width="100%">&nbsp;</td>
        </tr>
    </table>



    <table style="float: left; width: 100%;">
        <% if (LS.User.Current().IsAgent()) { %>
            <tr>
                <td>&nbsp;</td>
                <% if ((bool)Application["personalfooter"])
                    { %><td><a style="margin-top: 5px;" class="btn" href="#" id="changefooter"><img align="absbottom" alt="" src="<%=LS.General.PathPrefix() %>images/footer_blue.png"/>&nbsp;<span><%=LS.Tr.Do("Change signature")%></span></a></td><% } %>
            </tr>
         <% } %>
            <tr>
                <td>&nbsp;</td>
                <td><a class="btn" title="<%=LS.Tr.Do("Configured user info")%>" id="userconfiglnk" href="#" style="float: left;"><img width="16" height="16" style="float: left;" align="absbottom" src="<%=LS.General.PathPrefix() %>images/gearb24.png" alt="">&nbsp;<%=LS.Tr.Do("Configured user info")%></a></td>
            </tr>
            <% if (!LS.User.Current().IsAgent() && bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString()) || (LS.User.Current().IsAgent() && bool.Parse(agconf.Rows[0]["shortcuts"].ToString()))) { %>
                <tr>
                    <td>&nbsp;</td>
                    <td><a class="btn" title="<%=LS.Tr.Do("Helpdesk shortcuts info")%>" id="shortcutsinfo" href="#" style="float: left;"><img width="16" height="16" style="float: left;" align="absbottom" src="<%=LS.General.PathPrefix() %>images/keyboard.png" alt="">&nbsp;<%=LS.Tr.Do("Helpdesk shortcuts info")%></a></td>
                </tr>
            <% } %>
    </table>
</form>

<% if (LS.User.Current().CustomAuth) { %>
    <a class="btn" href="<%=LS.General.PathPrefix() %>login.aspx?lo=1" id="custlogout" style="float: right;margin-top: 15px;"><img alt="" src="<%=LS.General.PathPrefix() %>images/exit.png" width="16" height="16" align="absbottom"/>&nbsp;<%=LS.Tr.Do("Log out")%></a>
<% } %>
