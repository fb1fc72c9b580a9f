<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_Itemwaittime_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
<title>Scanned items wait time | Scanning</title>
<script type="text/javascript">
    window.waittimeElement = undefined;
    $(document).ready(function () {

        //set menu act
        $("#navigationLeft a#waittime").addClass("active");
        $("#itemwaittime tr td input[type=checkbox]").on("change", function () {
            var act = "";
            if ($(this).is("input[type=checkbox]")) { //get action
                act = "CHK" + $(this).closest("table").attr("id");
            } else if ($(this).is("select")) {
                act = "SELECT" + $(this).closest("table").attr("id");
            }
            var ret = GetSubmitJSONrow(this, act); //get jsonRow data
            //POST!!!

            window.waittimeElement = $(this);
            $.post("<%= LS.General.PathPrefix() %>Scanning/Itemwaittime/ItemwaitTimeActions.aspx", ret, "json")
                .success(function () {
                    setTimeout(function () {
                        var row = window.waittimeElement.closest("tr");
                        var val = window.waittimeElement[0].checked ? 1 : 0;

                        //onchange ->class
                        if (window.waittimeElement.attr('title') != "TrackChanges") {
                            if (val === 1) {
                                row.find("td[axis=waitdays]").html("5");
                                row.removeClass("rred");
                            } else {
                                row.addClass("rred");
                                row.find("td[axis=waitdays]").html("");
                            }
                        }
                    }, 500); 
                })
                .fail(function (xhr, status, error) {
                    alert(xhr.responseText);
                }
            );
        });


        MakeEditable($("#itemwaittime tr td:nth-child(5)"), "ItemwaitTimeActions.aspx");



    });
</script>
<style type="text/css">
    .disabledrow {
        color: grey;
    }
</style>

</asp:Content>

<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">

<div class="configbartop">Scanned Item Interval<a href="http://www.help.example/kb/115/managing-how-often-specific-data-is-scanned.html" class="onlinehelp" target="_blank"><img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>    

<div class="content"><img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" /> Item intervals determine how often specific Windows computer data is rescanned, when a computer scan takes place.<br class="clearall"/>
<br />
  <table id="itemwaittime" class="configtable">
         <thead><tr>
          <th></th>
                    <th>Enable</th>
                    <th>History</th>
                    <th>Scanned item</th>
                    <th>Refresh (X days)</th>
                    <th>Information</th>
                    <th>WMI Class</th>
        </tr></thead>
        <tbody>
        <% bool trackChanges;
           foreach (System.Data.DataRow row in Waittime.Rows) { %>
            <tr  class="<% if (row["Waitdays"].ToString() == "-1") { %>rred<% } %><% if (row["CFGname"].ToString() == "OS") { %>disabledrow<% } %>" >
              <td><img src="../../images/lastseen.png" width="16" height="16" /></td>
                <td><input <% if (row["CFGname"].ToString() == "OS") { %> disabled="disabled"<% } %> type="checkbox" title="enabled" <% if (row["Waitdays"].ToString() != "-1") { %> checked="checked"<% } %>/></td>
                <td><input <% if (Waitinfo.ContainsKey(row["CFGname"].ToString()) && Waitinfo[row["CFGname"].ToString()][3] != "1") { %> disabled="disabled"<% } %> type="checkbox" title="TrackChanges" <% trackChanges = false;
                   bool.TryParse(row["trackchanges"].ToString(), out trackChanges);
                   if (trackChanges) { %> checked="checked"<% } %>/></td>
                <td><%: row["CFGname"] %></td>
                <td  class="<% if (row["CFGname"].ToString() == "OS") { %>itemwaittime lock oswaittime required<% } else { %>itemwaittime required<% } %>"
                  id="<%: row["CFGCode"] %>" axis="waitdays"><% if (row["Waitdays"].ToString() != "-1") { %><%: row["Waitdays"] %><% } %></td>
                  
                  <% if (Waitinfo.ContainsKey(row["CFGname"].ToString())) { %>
                     <td><%: Waitinfo[row["CFGname"].ToString()][0] %></td>
                     <td><a href="<%: Waitinfo[row["CFGname"].ToString()][2] %>" target="_blank"><%: Waitinfo[row["CFGname"].ToString()][1] %></a></td>
                <% } else { %>
                    <td></td>
                     <td></td>
                <% } %>
                <td class="dummy" axis="idd"><%: row["CFGCode"] %></td>
            </tr>
        <% } %>
        </tbody>
     </table>
</div> 
</asp:Content>
