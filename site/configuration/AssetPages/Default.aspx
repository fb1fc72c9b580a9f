<%@ Page Title="" Language="C#" MasterPageFile="~/Configuration/Config.master" AutoEventWireup="true" Inherits="Configuration_AssetPages_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
     <title>Asset Pages | Configuration</title>
<script type="text/javascript">
window.tables = new Array();
$(document).ready(function () {
    //set menu act
    $("#navigationLeft a#assetpages").addClass("active");
    window.tables = MakeConfigtablesArray(".configtable", "AssetpagesActions.aspx");


    $(".savepost").on("change", function (data) {

        var url = "<%=LS.General.PathPrefix()%>configuration/AssetPages/AssetpagesActions.aspx?action=save&id=" + this.id + "&val=" + this.value.trim();
        if (this.id === "chkwol") url = "<%=LS.General.PathPrefix()%>configuration/AssetPages/AssetpagesActions.aspx?action=save&id=" + this.id + "&val=" + this.checked;
        else $(this).val(this.value.trim());
        setTimeout(function () { savePost(url); }, 500);
    });

    function savePost(url) {
        $.post(url, function (data) {
        }).fail(function (data) {
            CustomAlert("Error while saving to database...", "Error", "error");
        });
    }

    //change icon after select
    $(document).on('change', '#edittsysactions tr td select', function () {
        $(this).closest("tr").find("td:nth-child(1) img").attr("src", "<%=LS.General.PathPrefix()%>actions/" + $(this).val());
    });

    $(document).on('change', '#customTypeSelect', function (event) {
        switch ($(this).val()) {
            case '0':
            case '1':
            case '2':
            case '3':
            case '6':
            case '7':
            case '8':
            case '9':
                $(this).parent().next().css('color', 'lightgrey');
                break;
            default:
                $(this).parent().next().css('color', '');
                break;
        }
    });
});
</script>
</asp:Content>


<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<div class="configbartop">Action Path</div>
<div class="content">
      <label style="display: block;float:left;width: 80px;margin-top: 4px;">Action Path: </label>
   <input type="text" class="savepost stylish" id="txtactionpath" style="width: 400px" value="<%: Tsysconfig.Rows[0]["Actionpath"] %>"/> 

</div>
<br class="clear"/>
<div class="configbar">Wake on Lan</div>
<div class="content">
    <label style="display: block;float:left;width: 80px;margin-top: 4px;">WOL port: </label>
   <input type="text" class="savepost stylish" CssClass="digits required" style="width: 40px" id="txtwolport" value="<%: Tsysconfig.Rows[0]["wolport"] %>"/> 

</div>
<br class="clear"/>

<div class="configbar">QR Code <a href="http://www.ralvorix.com/kb/142/generating-qr-codes.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
<div class="content">
    <label style="display: block;float:left;width: 80px;margin-top: 4px;">Hostname: </label>
    <%
        System.Uri requestUrl = System.Web.HttpContext.Current.Request.Url;
        string qrHostname = string.Concat(requestUrl.Scheme, System.Uri.SchemeDelimiter, requestUrl.Host, ":", requestUrl.Port, LS.General.PathPrefix());
        if (Tsysconfig.Rows[0]["Qrcodehostname"].ToString() != "")
        {
            qrHostname = Tsysconfig.Rows[0]["Qrcodehostname"].ToString();
        }
    %>
   <input type="text" class="savepost stylish" style="width: 400px" id="Qrcodehostname" value="<%: qrHostname %>"/> 

</div>
<br class="clear"/>

<div class="configbar">Asset States</div>
  
        <div class="content">

          <a href="<%=LS.General.PathPrefix()%>configuration/AssetPages/AssetpagesActions.aspx?action=addassetstate" title="Add asset state" class="btn AddForm" rel="tblstates"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Asset state</a><br />
<br />
            <table id="tblstates" cellspacing="0" cellpadding="0" class="configtable">
                <thead>
                    <tr>
                        <th>&nbsp;</th>
                        <th>State Name</th>
                        <th class="dummy"></th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <tr class="dummy">
                        <td><img src="<%=LS.General.PathPrefix()%>images/tag_purple.png" width="16" height="16" /></td>
                        <td class="required" axis="Statename"></td>
                        <td class="dummy" axis="State"></td>
                        <td style="text-align: center"><a href="#" rel="delstates" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                    </tr>
                 <% foreach (System.Data.DataRow state in DsStates.Rows) { %>
                        <tr>
                            <td><img src="<%=LS.General.PathPrefix()%>images/tag_purple.png" width="16" height="16" /></td>
                            <td class="required<% if (int.Parse(state["State"].ToString()) < 10) { %> lock<% } %>" axis="Statename"><%: state["Statename"].ToString() %></td>
                            <td class="dummy" axis="State"><%: state["State"].ToString() %></td>
                            <td style="text-align: center" class="lock"><% if (int.Parse(state["State"].ToString()) > 9) { %><a href="#" rel="delstates" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a><% } %></td>
                        </tr>
                  <% } %>
                </tbody>
            </table>
        </div>
         <div class="clear"></div>

<div class="configbar">Asset Actions</div>
        <div class="content">
            <div style="width:605px;background:#ffffd5;padding:7px;color:#262626;line-height:20px;border-radius: 3px;">
                <table>
                    <tr>
                        <td valign="top"><img style="width: 16px; height: 16px;" alt="" align="absbottom" src="<%=LS.General.PathPrefix()%>images/lightbulb.png" /></td>
                        <td valign="top">
                            The following special characters need to be escaped by a circumflex (<b>^</b>) if used in a parameter: <b>& \ < > ^ |</b>.
                        </td>
                    </tr>
                </table>
            </div>
            <br class="clear"/>
          <a href="<%=LS.General.PathPrefix()%>configuration/AssetPages/AssetpagesActions.aspx?action=addassetaction" title="Add asset action" class="btn AddForm" rel="edittsysactions"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Asset action</a><br />
            <br />
            <table id="edittsysactions" cellspacing="0" cellpadding="0" class="configtable" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
                <thead>
                    <tr>
                      <th>&nbsp;</th>
                        <th class="dummy"></th>
                        <th>Description</th>
                        <th>Action</th>
                        <th>Icon</th>
                        <th>Sortorder</th>
                        <th>Enabled</th>
                        <th>Confirmation</th>
                        <th>Advanced</th>
                        <th>Hyperlink</th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <tr class="dummy">
                        <td ><img src="<%=LS.General.PathPrefix()%>actions/action.gif" width="16" height="16" /></td>
                        <td class="dummy" axis="actionid"></td>
                        <td class="required" axis="Description"></td>
                        <td axis="aAction" class="action"></td>
                        <td></td>
                        <td class="required digits" axis="Sortorder"></td>
                        <td style="text-align: center"><input title="enabled" type="checkbox" /></td>
                        <td style="text-align: center"><input title="confirmation" type="checkbox"  /></td>
                        <td style="text-align: center"><input title="advanced" type="checkbox"  /></td>
                        <td style="text-align: center"><input title="ishyperlink" type="checkbox"  /></td>
                        <td style="text-align: center"><a href="#" rel="deltsysactions" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                    </tr> 
                 <% foreach (System.Data.DataRow action in Tsysactions.Rows) { %>
                        <tr>
                          <td><img src="<%=LS.General.PathPrefix()%>actions/<%: action["icon"].ToString() %>" width="16" height="16" /></td>
                            <td class="dummy" axis="actionid"><%: action["ActionID"].ToString() %></td>
                            <td class="required" axis="Description"><%: action["Description"].ToString() %></td>
                            <td axis="aAction" class="action"><%: action["Action"].ToString() %></td>
                            <td><select title="Icon" name="Icon" style="font-size:11px;"><% foreach (System.IO.FileInfo icon in Iconlist) { if (icon.Name != "Thumbs.db") { %>
                            <option value="<%: icon.Name %>" <% if (action["Icon"].ToString() == icon.Name) { %> selected='selected'<% } %>><%: icon.Name %></option><% } } %></select>
                            </td>
                            <td class="digits required" axis="Sortorder"><%: action["Sortorder"].ToString() %></td>
                            <td style="text-align: center"><input title="enabled" type="checkbox" <%= ConvertChecked(action["enabled"].ToString()) %> /></td>
                            <td style="text-align: center"><input title="confirmation" type="checkbox" <%= ConvertChecked(action["confirmation"].ToString()) %> /></td>
                            <td style="text-align: center"><input title="advanced" type="checkbox" <%= ConvertChecked(action["advanced"].ToString()) %> /></td>
                            <td style="text-align: center"><input title="ishyperlink" class="hyperlinkCheck" type="checkbox" <%= ConvertChecked(action["ishyperlink"].ToString()) %> /></td>
                            <td style="text-align: center"><a href="#" rel="deltsysactions" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        </tr>
                  <% } %>
                </tbody>
            </table>
        </div>
         <div class="clear"></div>
<a name="customfields"></a> 
 <div class="configbar">Asset Custom fields</div><div class="content">
        
            <table id="tsysCustomNames" cellspacing="0" cellpadding="0" class="configtable" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
                <thead>
                    <tr>
                      <th class="lock">&nbsp;</th>
                        <th class="lock">Custom field</th>
                        <th>Display name</th>
                        <th>Info</th>
                        <th>Type</th>
                        <th>Values (comma-separated)</th>
                    </tr>
                </thead>
                <tbody>
                 <% foreach (System.Data.DataRow field in TsysCustomNames.Rows) { %>
                        <tr>
                          <td ><img src="<%=LS.General.PathPrefix()%>images/customfields.png" width="16" height="16" /></td>
                            <td class="lock" axis="Customname"><%: field["Customname"].ToString() %></td>
                            <td axis="Displayname"><%: field["Displayname"].ToString() %></td>
                            <td axis="Info" style="max-width: 350px; overflow: hidden;"><%: field["Info"].ToString() %></td>
                            <td>
                                <select id="customTypeSelect" title="Type" name="Type" style="font-size:11px;">
                                    <% foreach (System.Data.DataRow customType in CustomFieldTypes.Rows) { %>
                                        <option value="<%: customType["typeid"] %>" <% if (field["Type"].ToString() == customType["typeid"].ToString()) { %> selected='selected'<% } %>><%: customType["typename"] %></option>
                                    <% } %>
                                </select>
                            </td>
                            <td axis="Values" style="max-width: 600px; overflow: hidden; <% if (field["Type"].ToString() != "4" && field["Type"].ToString() != "5") { %>color: lightgrey;<% } %>"><%: field["Values"].ToString() %></td>
                        </tr>
                  <% } %>
                </tbody>
            </table>
        </div>
   <div class="clear"></div>      
<div class="configbar">Asset Manufacturer support links</div>
        <div class="content">
          <a href="<%=LS.General.PathPrefix()%>configuration/AssetPages/AssetpagesActions.aspx?action=addtsysassetlinks" title="Add vendor support link" class="btn AddForm" rel="tsysassetlinks"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Manufacturer support link</a><br />
            <br />
            <table id="tsysassetlinks" cellspacing="0" cellpadding="0" class="configtable">
                <thead>
                    <tr>
                      <th>&nbsp;</th>
                        <th>Vendor</th>
                        <th>Assetlink</th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <tr class="dummy">
                        <td><img src="<%=LS.General.PathPrefix()%>images/vendor.png" width="16" height="16" /></td>
                        <td class="required" axis="Vendor"></td>
                        <td axis="Assetlink"></td>
                        <td style="text-align: center;"><a href="#" rel="deltsysassetlinks" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                    </tr>
                 <% foreach (System.Data.DataRow link in Tsysassetlinks.Rows) { %>
                        <tr>
                          <td ><img src="<%=LS.General.PathPrefix()%>images/vendor.png" width="16" height="16" /></td>
                            <td class="required" axis="Vendor"><%: link["Vendor"].ToString() %></td>
                            <td axis="Assetlink"><%: link["Assetlink"].ToString() %></td>
                            <td style="text-align: center;"><a href="#" rel="deltsysassetlinks" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        </tr>
                  <% } %>
                </tbody>
            </table>
        </div>
</asp:Content>
