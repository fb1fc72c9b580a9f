<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_HelpdeskUsers_CurrentUsers"
    EnableViewState="false" EnableEventValidation="false" EnableSessionState="ReadOnly" ResponseEncoding="utf-8" %>

<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Data" %>

<table class="configtable" id="tblusers" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
    <thead>
        <tr style="background-image: url('<%= LS.General.PathPrefix() %>images/topbar.png');">
            <th class="lock"></th>
            <th class="dummy"></th>
            <th style="cursor: pointer" class="agentsort <% if (Request["sort"] == "2") { %>sorting_<%: Request["order"] %><% } %>">Name</th>
            <th style="cursor: pointer" class="agentsort <% if (Request["sort"] == "3") { %>sorting_<%: Request["order"] %><% } %>">E-mail</th>
            <th style="cursor: pointer" class="agentsort <% if (Request["sort"] == "4") { %>sorting_<%: Request["order"] %><% } %>">Userdomain\Username</th>
            <th style="min-width: 150px;">Role<span class="groupsoverride" style="color: #ff0000; <% if (!LS.Controllers.WebroleController.GetCachedWebRoles().Any(x => x.Value.Members.Count > 0)) {%>display: none;<%} %>">&nbsp;(Overridden by Windows groups/user settings)</span></th>
            <th>Teams</th>
            <th style="cursor: pointer" class="agentsort <% if (Request["sort"] == "7") { %>sorting_<%: Request["order"] %><% } %>">Active</th>
            <th style="cursor: pointer; white-space: nowrap;" class="agentsort <% if (Request["sort"] == "8") { %>sorting_<%: Request["order"] %><% } %>">Change Function</th>
            <th width="16"></th>
            <th width="16"></th>
            <th width="16"></th>
            <th width="16"></th>
            <th width="16"></th>
            <th width="16"></th>
        </tr>
        <tr>
            <th class="lock">&nbsp;</th>
            <th class="dummy"></th>
            <th><input type="text" class="filtercol" id="namefilter" value="<%: Request["name"] %>"></th>
            <th><input type="text" class="filtercol" id="emailfilter" value="<%: Request["email"] %>"></th>
            <th><input type="text" class="filtercol" id="usernamefilter" value="<%: Request["username"] %>"></th>
            <th><select id="permissionfilter" class="selectfilter" style="width: 100%">
                        <option value="0">None Selected...</option>
                        <% foreach (var role in DsRoles) { %>
                            <option value="<%: role.Value.RoleID %>" <% if (Request["role"] == role.Value.RoleID.ToString()) { %>selected<% } %>><%: role.Value.Name%></option>
                        <% } %>
                    </select>
            </th>
            <th>
                <select class="selectfilter" id="teamfilter" style="width: 100%">
                    <option value="0" >None Selected...</option>
                    <% foreach (DataRow team in DsAllTeams.Rows){ %>
                           <option value="<%: team["teamid"]%>" <% if (team["teamid"].ToString() == Request["team"]) { %>selected<% }%>><%: team["teamname"]%></option>
                    <% } %>
                </select>
            </th>
            <th><select class="selectfilter" id="activefilter" style="width: 50px">
                    <option value="-1">Both</option>
                    <option <% if (Request["active"] == "1") { %>selected<% } %> value="1">Yes</option>
                    <option <% if (Request["active"] == "0") { %>selected<% } %> value="0">No</option>
                </select>
            </th>
            <th>
            </th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th width="16"></th>
            <th width="16"></th>
        </tr>
        <tr class="dummy">
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th></th>
            <th width="16"></th>
            <th width="16"></th>
        </tr>
    </thead>
    <tbody>
        <%  bool isAgent;
            bool isAD;
            foreach (DataRow userrow in DsUsers.Rows)
            {
                isAgent = !(userrow["agentid"] == DBNull.Value);
                isAD = userrow["aduser"].ToString() == "1";
        %>
            <tr <% if (isAgent && !(bool)userrow["active"]) { %>style="background-color: #ffefef"<% } %>>
                <td class="lock">
                <% if (isAgent && (bool)userrow["active"])
                   { %>
                    <img src="<%= LS.General.PathPrefix() %>images/agent.png" class="usericon" width="16" height="16" />
                <% } else if (isAgent && !(bool)userrow["active"]) { %>
                    <img src="<%= LS.General.PathPrefix() %>images/agent_disabled.png" class="usericon" width="16" height="16" />
                <% } else if (!isAgent && (userrow["roleid"] != DBNull.Value && !string.IsNullOrEmpty(userrow["roleid"].ToString()) && userrow["userdomain"] != DBNull.Value && userrow["userdomain"].ToString() != "")) { %>
                    <img src="<%= LS.General.PathPrefix() %>images/user3.png" class="usericon" width="16" height="16" />
                <% } else { %>
                    <img src="<%= LS.General.PathPrefix() %>images/user.png" class="usericon" width="16" height="16" />
                <% } %>
                </td>
                <td axis="userid" class="dummy lock"><%: userrow["userid"] %></td>
                <% if (isAD && !(userrow["userdomain"].ToString() == ".." && userrow["username"].ToString().ToLower() == "unauthenticated")) { %>
                    <td class="lock uname"><a href="<%=LS.General.PathPrefix() %>user.aspx?username=<%: HttpUtility.UrlEncode(userrow["username"].ToString())%>&userdomain=<%: userrow["userdomain"].ToString()%>" class="popup" rel="u||<%: userrow["userdomain"].ToString()%>||<%: userrow["username"].ToString()%>"><%: userrow["name"]%></a></td>
                    <td class="lock"><% if (userrow["emails"].ToString() == "" && userrow["requestedemail"].ToString() != "")
                                        { %>
                        <img data-uid="<%=userrow["userid"] %>" data-email="<%: userrow["requestedemail"] %>" data-client="1" class="validateemailrequest" alt="" src="<%= LS.General.PathPrefix() %>images/evinformation.png" width="16" height="16" title="Requested email: <%: userrow["requestedemail"]%>"/><% }
                                        else
                                        { %><%: userrow["emails"] %><% } %></td>
                    <td class="lock">
                            <a href="<%=LS.General.PathPrefix() %>user.aspx?username=<%: HttpUtility.UrlEncode(userrow["username"].ToString())%>&userdomain=<%: userrow["userdomain"].ToString()%>" class="popup" rel="u||<%: userrow["userdomain"].ToString()%>||<%: userrow["username"].ToString()%>">
                            <%: userrow["userdomain"] %>\<%: userrow["username"] %>
                            </a>
                    </td>
                <% } else { %>
                    <td class="lock uname"><a href="<%=LS.General.PathPrefix() %>hduser.aspx?uid=<%: userrow["userid"] %>" class="popup" rel="hdu||<%: userrow["userid"] %>" href="#"><%: userrow["name"]%></a></td>
                    <td axis="email" class="lock"><%: userrow["emails"]%></td>
                    <td axis="username" class="lock">
                    <% if (userrow["userdomain"].ToString() != ".." && userrow["username"].ToString().ToLower() != "unauthenticated"){ %><%: userrow["userdomain"] %>
                        <% if (userrow["userdomain"] != DBNull.Value && userrow["userdomain"].ToString() != "") { Response.Write("\\"); } %><%: userrow["username"] %>
                    <% }
                    else
                    {%>
                            Built-in admin
                    <% } %>
                    </td>
                    <% }

                     if (!string.IsNullOrEmpty(userrow["username"].ToString()) && !string.IsNullOrEmpty(userrow["userdomain"].ToString()))
                     {
                         if (userrow["userdomain"].ToString() == ".." && userrow["username"].ToString().ToLower() ==
                                         "unauthenticated")
                         { %>
                            <td class="lock" style="white-space: nowrap;">
                                Everything Allowed
                            </td>
                         <%}
                         else
                         { %>
                            <td>
                                <select class="permissionselect" title="permissionselect" name="permissionselect" style="font-size:11px;width: 100%">
                                    <option value="0">None selected...</option>
                                    <% foreach (var role in DsRoles) {%>
                                        <option value="<%: role.Value.RoleID %>" <% int t = role.Value.RoleID; if (t.ToString() == userrow["roleid"].ToString()) { %> selected='selected'<% } %>><%: role.Value.Name%></option>
                                    <% } %>
                                </select>
                            </td>
                        <% } %>

                    <% }
                     else
                     { %>
                    <td class="lock"></td>
                    <% } %>
                <td class="lock">
                    <% if (isAgent)
                       { %><a href="#" class="changeteams"><%: userrow["teams"] %></a><% } %>
                </td>
                
                <td class="lock"><% if (isAgent) { %><input class="agentactivity" data-id="<%: userrow["userid"] %>" type="checkbox" <% if (bool.Parse(userrow["active"].ToString())) { %>checked="checked"<% } %> /><% } %></td>
                <td class="lock"><% if (!string.IsNullOrEmpty(userrow["username"].ToString()) && !string.IsNullOrEmpty(userrow["userdomain"].ToString())) { %> <a class="btn promote" href="#" style="width: 100%; *width: auto;box-sizing: border-box;" data-id="<%: userrow["userid"] %>" data-agent="<% if (isAgent) { Response.Write("1"); } else { Response.Write("0"); } %>"><% if (isAgent) { Response.Write("Make User"); } else { Response.Write("Make Agent"); } %></a><% } %></td>
                <td class="lock secondlast"><% if (isAgent) { %> <a href="#" class="copyfromagent" title="Copy agent configuration"><img alt="" src="<%= LS.General.PathPrefix() %>images/user_copy.png" width="16" height="16"/></a><% } %></td>
                <td class="lock secondlast"><% if (isAgent) { %> <a href="#" class="transferfromagent" title="Transfer to this agent"><img alt="" src="<%= LS.General.PathPrefix() %>images/agent_transfer.png" width="16" height="16"/></a><% } %></td>
                <td class="lock secondlast"><a href="#" rel="<%: userrow["userid"]%>" class="transferfromuser" title="Transfer to this user"><img alt="" src="<%= LS.General.PathPrefix() %>images/user_transfer.png" width="16" height="16"/></a></td>
                <td class="lock" >
                   <% if (string.IsNullOrEmpty(userrow["username"].ToString()) || string.IsNullOrEmpty(userrow["userdomain"].ToString()))
                      { %>
                        <a href="#" class="mergewithaduser" rel="<%: userrow["userid"] %>" title="Merge with Active Directory or workgroup user"><img alt="" src="<%= LS.General.PathPrefix() %>images/user_win.png"/></a>
                    <% } %> 
                </td>
                <td class="lock secondlast"><a href="#" class="editagentdata" rel="<%: userrow["userid"] %>" title="Edit user"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png"/></a></td>
                <td style="text-align: center;" class="lock">
                    <% if (userrow["userid"].ToString() != (LS.User.Current().UserId.ToString())) { %>
                        <a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskUsers/HelpdeskUsersActions.aspx" rel="deluser" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                    <% } %>
                </td>
            </tr>
            <% } %>
            <tr class="dummy lock">
                <td class="lock"><img src="<%= LS.General.PathPrefix() %>images/agent.png" width="16" height="16" /></td>
                <td axis="userid" class="dummy lock"></td>
                <td axis="name"></td>
                <td axis="email"></td>
                <td axis="username"></td>
                <td></td>
                <td class="lock"><a href="#" class="changeteams"><img style="margin-left: 11px;" src="<%= LS.General.PathPrefix() %>images/edit.png" alt="" width="16" height="16"/></a></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock secondlast"><a href="#" class="dupagecopyfromagentntconfig"><img alt="" src="<%= LS.General.PathPrefix() %>images/user_copy.png" width="16" height="16"/></a></td>
                <td class="lock secondlast"><a href="#" class="transferfromagent" title="Transfer to this agent"><img alt="" src="<%= LS.General.PathPrefix() %>images/agent_transfer.png" width="16" height="16"/></a></td>
                <td class="lock secondlast"><a href="#" class="transferfromuser" title="Transfer to this user"><img alt="" src="<%= LS.General.PathPrefix() %>images/user_transfer.png" width="16" height="16"/></a></td>
                <td class="lock secondlast"></td>
                <td class="lock secondlast"></td>
                <td style="text-align: center;" class="lock"><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskUsers/HelpdeskUsersActions.aspx" rel="deluser" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
    </tbody>
</table>

<p style="display: none;" id="countagents"><%: count %></p>
<p style="display: none;" id="agentlicenses"><%: agenttrial ? "inf" : agentlicenses.ToString() %></p>
<p style="display: none;" id="activeagents"><%: agentlicensesused %></p>
<div style="display: none;" id="awaitingapprovalhidden">
    <%= awaitingapproval %>
</div>
