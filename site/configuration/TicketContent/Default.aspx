<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_TicketContent_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Ticket Content | Configuration</title>
    <link rel="stylesheet" media="screen" type="text/css" href="<%= LS.General.PathPrefix() %>css/colorpicker/colorpicker.css" />
    <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/colorpickerv2.js"></script>
    <script type="text/javascript">
        // The ticket content dialogs of TicketContentActions.aspx: the tables' Add buttons (AddForm)
        // and cell edits go through ConfigTable; a type, state, priority or source is deleted through
        // its dialog, which asks what takes its place.
        var actions = "<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx";
        $(document).ready(function () {
            $("#navigationLeft a#hdcontent").addClass("active");
            window.tables = MakeConfigtablesArray(".configtable", actions, { "bDestroy": true });
            $("#customfields").load(actions + "?action=getCustomFields", function () {
                window.tables["tblcustomfields"] = MakeConfigtablesArray("#tblcustomfields", actions, { "bDestroy": true })["tblcustomfields"];
            });
        });

        function dialogResult(data) {
            data = typeof data === "string" ? JSON.parse(data) : data;
            if (data.Error) {
                $(".ui-dialog-buttonpane .verror").remove();
                $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'><span class='rred'>" + data.Emsg + "</span></div>");
                return false;
            }
            return data;
        }

        $(document).on("click", ".deltickettype, .delticketstate, .delpriority, .delsource", function (e) {
            e.preventDefault();
            var row = $(this).closest("tr");
            var action = $(this).attr("class");
            StandardDialog(actions + "?action=" + action + (action == "delsource" ? "&sid=" : "&id=") + row.find("td.dummy").first().text(), "Delete", function (data) {
                if (dialogResult(data) === false) return false;
                row.closest("table").dataTable().fnDeleteRow(row.get(0));
            });
        });

        $(document).on("click", ".altertypecustomfields", function (e) {
            e.preventDefault();
            StandardDialog(actions + "?action=altertypecustomfields&id=" + $(this).attr("data-id"), "Custom fields of the ticket type", dialogResult);
        });

        $(document).on("click", ".alterteamstypes", function (e) {
            e.preventDefault();
            var cell = $(this).closest("tr").find(".teamtypes");
            StandardDialog(actions + "?action=alterteamstypes&id=" + $(this).attr("data-id"), "Ticket types of the team", function (data) {
                data = dialogResult(data);
                if (data === false) return false;
                cell.html(data.AddedRows[0][0]);
            });
        });

        $(document).on("click", "#tblcustomfields .addvalues", function (e) {
            e.preventDefault();
            var cell = $(this).closest("td");
            StandardDialog(actions + "?action=addvalues&id=" + $(this).attr("data-fid"), "Add values", function (data) {
                data = dialogResult(data);
                if (data === false) return false;
                $("#customfields").load(actions + "?action=getCustomFields", function () {
                    window.tables["tblcustomfields"] = MakeConfigtablesArray("#tblcustomfields", actions, { "bDestroy": true })["tblcustomfields"];
                });
            });
        });

        $(document).on("click", "#tblcustomfields .showdetails", function (e) {
            e.preventDefault();
            $(this).nextAll("div").first().toggle();
        });

        $(document).on("click", "#tblcustomfields .delcustomfield", function (e) {
            e.preventDefault();
            var row = $(this).closest("tr");
            CustomConfirmdialog("Are you sure you want to delete this custom field?", function (ok) {
                if (!ok) return;
                $.post(actions, { action: "delcustomfield", fieldid: row.find("td[axis='fieldid']").text() }, function (data) {
                    if (dialogResult(data) !== false) $("#tblcustomfields").dataTable().fnDeleteRow(row.get(0));
                });
            });
        });

        $(document).on("click", "#tbltemplatecategories td.category", function () {
            $("#templates").load(actions + "?action=getcategory&id=" + $(this).closest("tr").find("td[axis='categoryid']").text());
        });

        $(document).on("click", "#templates .changetemplate", function (e) {
            e.preventDefault();
            var row = $(this).closest("tr");
            StandardDialog(this.href + "&id=" + row.find("td[axis='templateid']").text(), "Edit template", function (data) {
                data = dialogResult(data);
                if (data === false) return false;
                row.find("td[axis='name']").html(data.AddedRows[0][1]);
            });
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <div class="configbar">Ticket types</div>
    <a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addtickettype" rel="tbltickettypes" class="btn AddForm" title="Add ticket type">Add ticket type</a>
    <table class="configtable" id="tbltickettypes" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
        <thead><tr><th class="dummy"></th><th>Name</th><th width="16">Custom fields</th><th width="16"></th></tr></thead>
        <tbody>
        <% foreach (DataRow row in DsTypes.Rows) { %>
            <tr>
                <td axis="tickettypeid" class="dummy lock"><%: row["tickettypeid"] %></td>
                <td axis="typename"><%: row["typename"] %></td>
                <td class="lock"><a href="#" class="altertypecustomfields" data-id="<%: row["tickettypeid"] %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/customfields.png" width="16" height="16"/></a></td>
                <td class="lock"><a href="#" class="deltickettype"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        <% } %>
            <tr class="dummy">
                <td axis="tickettypeid" class="dummy lock"></td>
                <td axis="typename"></td>
                <td class="lock"></td>
                <td class="lock"><a href="#" class="deltickettype"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        </tbody>
    </table>

    <div class="configbar">Ticket states</div>
    <a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addticketstate" rel="tblticketstates" class="btn AddForm" title="Add ticket state">Add ticket state</a>
    <table class="configtable" id="tblticketstates" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
        <thead><tr><th class="dummy"></th><th>Name</th><th>Description</th><th>Color</th><th width="16"></th></tr></thead>
        <tbody>
        <% foreach (DataRow row in DsStates.Rows) { %>
            <tr>
                <td axis="ticketstateid" class="dummy lock"><%: row["ticketstateid"] %></td>
                <td axis="statename"><%: row["statename"] %></td>
                <td axis="description"><%: row["description"] %></td>
                <td class="lock"><span style="background-color: <%: row["color"] %>;">&nbsp;&nbsp;&nbsp;&nbsp;</span></td>
                <td class="lock"><a href="#" class="delticketstate"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        <% } %>
            <tr class="dummy">
                <td axis="ticketstateid" class="dummy lock"></td>
                <td axis="statename"></td>
                <td axis="description"></td>
                <td class="lock"></td>
                <td class="lock"><a href="#" class="delticketstate"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        </tbody>
    </table>

    <div class="configbar">Priorities</div>
    <a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addpriority" rel="tblpriorities" class="btn AddForm" title="Add priority">Add priority</a>
    <table class="configtable" id="tblpriorities" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
        <thead><tr><th class="dummy"></th><th>Name</th><th>Color</th><th width="16"></th></tr></thead>
        <tbody>
        <% foreach (DataRow row in DsPriorities.Rows) { %>
            <tr>
                <td axis="priority" class="dummy lock"><%: row["priority"] %></td>
                <td axis="name"><%: row["name"] %></td>
                <td class="lock"><span style="background-color: <%: row["color"] %>;">&nbsp;&nbsp;&nbsp;&nbsp;</span></td>
                <td class="lock"><a href="#" class="delpriority"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        <% } %>
            <tr class="dummy">
                <td axis="priority" class="dummy lock"></td>
                <td axis="name"></td>
                <td class="lock"></td>
                <td class="lock"><a href="#" class="delpriority"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        </tbody>
    </table>

    <div class="configbar">Ticket sources</div>
    <a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addticketsource" rel="tblticketsources" class="btn AddForm" title="Add ticket source">Add ticket source</a>
    <table class="configtable" id="tblticketsources" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
        <thead><tr><th class="dummy"></th><th>Name</th><th width="16"></th></tr></thead>
        <tbody>
        <% foreach (LS.Models.Helpdesk.HDSource source in LS.Controllers.Helpdesk.HDSourceController.GetClonedCachedSources().Values) { %>
            <tr>
                <td axis="sourceid" class="dummy lock"><%: source.SourceID %></td>
                <td axis="name"><%: source.Name %></td>
                <td class="lock"><% if (source.SourceID != 2 && source.SourceID != 3) { %><a href="#" class="delsource"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a><% } %></td>
            </tr>
        <% } %>
            <tr class="dummy">
                <td axis="sourceid" class="dummy lock"></td>
                <td axis="name"></td>
                <td class="lock"><a href="#" class="delsource"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        </tbody>
    </table>

    <div class="configbar">Custom fields</div>
    <div id="customfields"></div>

    <div class="configbar">Agent teams' ticket types</div>
    <table class="configtable" id="tblteamtypes">
        <thead><tr><th>Team</th><th>Ticket types</th><th width="16"></th></tr></thead>
        <tbody>
        <% DataTable teamTypes = LS.DB.ExecuteDataset("SELECT teamid, tickettypeid FROM htbltickettypeteams");
           foreach (DataRow row in DsTeams.Rows) { %>
            <tr>
                <td class="lock"><%: row["teamname"] %></td>
                <td class="lock teamtypes"><%: string.Join(", ", DsTypes.Rows.Cast<DataRow>().Where(t => teamTypes.Rows.Cast<DataRow>().Any(x => x["teamid"].ToString() == row["teamid"].ToString() && x["tickettypeid"].ToString() == t["tickettypeid"].ToString())).Select(t => t["typename"])) %></td>
                <td class="lock"><a href="#" class="alterteamstypes" data-id="<%: row["teamid"] %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
            </tr>
        <% } %>
            <tr class="dummy"><td class="lock"></td><td class="lock"></td><td class="lock"></td></tr>
        </tbody>
    </table>

    <div class="configbar">Templates</div>
    <a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addtemplatecategory" rel="tbltemplatecategories" class="btn AddForm" title="Add template category">Add template category</a>
    <table class="configtable" id="tbltemplatecategories" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
        <thead><tr><th width="16"></th><th class="dummy"></th><th>Category</th><th width="16"></th></tr></thead>
        <tbody>
        <% foreach (DataRow row in DsTemplateCategories.Rows) { %>
            <tr>
                <td class="lock category"><img alt="" src="<%= LS.General.PathPrefix() %>images/folder.png" width="16" height="16"/></td>
                <td axis="categoryid" class="dummy lock"><%: row["categoryid"] %></td>
                <td axis="name"><%: row["name"] %></td>
                <td class="lock"><a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="deltemplatecategory" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        <% } %>
            <tr class="dummy">
                <td class="lock category"><img alt="" src="<%= LS.General.PathPrefix() %>images/folder.png" width="16" height="16"/></td>
                <td axis="categoryid" class="dummy lock"></td>
                <td axis="name"></td>
                <td class="lock"><a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="deltemplatecategory" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        </tbody>
    </table>
    <div id="templates"></div>
</asp:Content>
