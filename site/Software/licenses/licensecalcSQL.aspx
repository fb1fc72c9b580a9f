<%@ Page Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" Inherits="licensecalsSQL" ContentType="text/html" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="Ralvorix" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>SQL Server license compliance | Software</title>
    <link href="<%= LS.General.PathPrefix() %>images/report.png" rel="icon" type="image/png" />
    <script src="<%= LS.General.PathPrefix() %>js/sorttable.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
    <style type="text/css">
         #SelectTypeTabs {
            background-color: white;
            margin-left: -9px;
            padding-top: 5px;
            margin-top: 0px;
            border-bottom: 1px solid #CCCCCC;
            float: left;
            height: 21px;
         }
         
         .tabsblock {
            margin-left: 9px;
            float: left;
            padding-right: 25px;
            margin-top: 10px;
         }
         
         .hidden {
             display: none;
         }
         #contentSite 
         {
            padding-left: 0px!important;   
         }
         .expandrow, .collapserow, .expandallrows, .collapseallrows
         {
            cursor: pointer;   
         }
    </style>
    
    <script type="text/javascript">

        $(document).ready(function () {
            $("#navigationLeft a#licenseSQL").addClass("active");
            try { sorttable.makeSortable($('#typetable0 > table')[0]); } catch (e) { }
        });
        
        $(document).on('click', '#SelectTypeTabs a', function (e) {
            e.preventDefault();
            var type = $(this).attr('id').match(/\d+$/);
            $('.typetable').each(function () {
                $(this).css('display', 'none');
            });
            $('#typetable' + type).css('display', '');

            $('#SelectTypeTabs a.selected').parent().css({ 'background-image': 'url(<%= LS.General.PathPrefix() %>images/tabback.png)', 'border-color': '#cccccc' });
            $('#SelectTypeTabs a.selected').parent().prev().css({ 'background-image': 'url(<%= LS.General.PathPrefix() %>images/tabl.png)', 'border-color': '#cccccc' });
            $('#SelectTypeTabs a.selected').parent().next().css({ 'background-image': 'url(<%= LS.General.PathPrefix() %>images/tabr.png)', 'border-color': '#cccccc' });
            $('#SelectTypeTabs a.selected').removeClass('selected');

            $(this).parent().css({ 'background-image': 'url(<%= LS.General.PathPrefix() %>images/tabbackw.png)', 'border-color': '#ffffff' });
            $(this).parent().prev().css({ 'background-image': 'url(<%= LS.General.PathPrefix() %>images/tablw.png)', 'border-color': '#ffffff' });
            $(this).parent().next().css({ 'background-image': 'url(<%= LS.General.PathPrefix() %>images/tabrw.png)', 'border-color': '#ffffff' });
            $(this).addClass('selected');
        });
        $(document).ready(function () {
            $('.typetable').each(function () {
                $(this).css('display', 'none');
            });

            var tabset = false;
            for (var i = 0; i < 6; i++) {
                if ($('#typetable' + i).length == 0) $('#tabnr' + i).parent().parent().remove();
                else if (!tabset) {
                    tabset = true;
                    $('#typetable' + i).css('display', '');
                    $('#tabnr' + i).parent().css({ 'backgroundImage': 'url(<%= LS.General.PathPrefix() %>images/tabbackw.png)', 'border-color': '#ffffff' });
                    $('#tabnr' + i).parent().prev().css({ 'backgroundImage': 'url(<%= LS.General.PathPrefix() %>images/tablw.png)', 'border-color': '#ffffff' });
                    $('#tabnr' + i).parent().next().css({ 'backgroundImage': 'url(<%= LS.General.PathPrefix() %>images/tabrw.png)', 'border-color': '#ffffff' });
                    $('#tabnr' + i).addClass('selected');
                }
            }

            $(document).on('click', '.expandrow', function (e) {
                var row = $(this).parent().parent();
                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {
                    row = row.next();
                    row.show();
                }
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
                $(this).attr('class', 'collapserow');
            });

            $(document).on('click', '.collapserow', function (e) {
                var row = $(this).parent().parent();
                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {
                    row = row.next();
                    row.hide();
                }
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
                $(this).attr('class', 'expandrow');
            });

            $(document).on('click', '.expandallrows', function (e) {
                $(this).parent().parent().parent().parent().find('> tbody > tr:not(.ne)').show();
                $(this).attr('class', 'collapseallrows');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
                $(this).parent().parent().parent().parent().find('.expandrow').attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
                $(this).parent().parent().parent().parent().find('.expandrow').attr('class', 'collapserow');
            });

            $(document).on('click', '.collapseallrows', function (e) {
                $(this).parent().parent().parent().parent().find('> tbody > tr:not(.ne)').hide();
                $(this).attr('class', 'expandallrows');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
                $(this).parent().parent().parent().parent().find('.collapserow').attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
                $(this).parent().parent().parent().parent().find('.collapserow').attr('class', 'expandrow');
            });
        });
    </script>

</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <% int nrOfItems = 0; %>
    <table width="100%" border="0" cellspacing="0" cellpadding="0">
        <tr>
            <td valign="top" id="configcontenttable"><table width="100%" border="0" cellspacing="0" cellpadding="0">
              <tr >
                <td class="lijntje"><div class="compback">
                  <table border="0" cellspacing="0" cellpadding="0">
                    <tr>
                      <td><img src="<%= LS.General.PathPrefix() %>images/license48.png" width="48" height="48" hspace="14" vspace="2" /></td>
                      <td><table border="0" cellspacing="2" cellpadding="0">
                        <tr>
                          <td class="lijntje"><span class="bigt">SQL Server license compliance</span></td>
                        </tr>
                        <tr>
                          <td><span id="nrOfItems"></span> items found</td>
                        </tr>
                      </table></td>
                      <td>
                        <table width="100%" border="0" cellspacing="0" cellpadding="2" style="margin-left: 30px;">
                            <tr>
                                <td><a class="btn" href="<%= LS.General.PathPrefix() %>exportlicenses.aspx?type=sql" title="Export to Excel"><img src="<%= LS.General.PathPrefix() %>images/excel.png" width="16" height="16" />&nbsp;Export to Excel</a>
                            </td>
                            </tr>
                        </table>
                      </td>
                    </tr>
                  </table>
                </div></td>
              </tr>
              <tr class="tabsblock">
                    <td id="SelectTypeTabs">
                                    <div style="float:left; margin-left: -1px;">
                                        <div style="width: 2px; float: left;"></div>

                                        <% for (int tabIndex = -1; tabIndex < licenseTypes.Rows.Count; tabIndex++) { %>

                                            <div style="float: left;margin-bottom: 2px;">
                
                                                <div style="float: left; margin-left: 4px;"><img src="<%= LS.General.PathPrefix() %>images/tabl.png" style="border-bottom: 1px solid #cccccc;" height="21" width="3"></div>
                                                <div style="float:left;height:18px;background-image:url(<%= LS.General.PathPrefix() %>images/tabback.png);border-bottom:1px solid #cccccc;padding:3px 5px 0px 5px;">
                                                    <a style="cursor: pointer; margin-left: 2px;margin-right:2px;" href="#" id="tabnr<%: tabIndex + 1 %>">
                                                        <span><%: tabIndex > -1 ? licenseTypes.Rows[tabIndex]["LicenseTypeName"] : "Missing licenses" %></span> 
                                                    </a>
                                                </div>
                                                <div style="float: left;"><img src="<%= LS.General.PathPrefix() %>images/tabr.png" style="border-bottom: 1px solid #cccccc;"></div>
                                            </div>

                                        <% } %>
                                        
                                    </div>
                            <div class="clearall"></div>     
                    </td>
              </tr>
              <tr>
                <% if (missingLicenses.Rows.Count > 0) { %>
                       <td style="float: left; width: 100%; margin-top: 10px;" id="typetable0" class="typetable">
                            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                <tr>
                                      <td valign="middle" class="tblcell">&nbsp;</td>
                                      <td valign="middle" class="tblcell" style="white-space: nowrap; cursor: pointer;">Server Name</td>
                                      <td valign="middle" class="tblcell" style="white-space: nowrap; cursor: pointer;">Asset Name</td>
                                      <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                                </tr>
                                <% foreach (System.Data.DataRow missingRow in missingLicenses.Rows) { %>
                                       <tr class="ne">
                                            <td><img src="<%= LS.General.PathPrefix() %>images/sqlserver16.png" width="10" height="10" /></td>
                                            <td align="left" class="lef" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindSQLServerFull&amp;@name=<%= HttpUtility.UrlEncode(missingRow["Name"].ToString()) %>&amp;title=SQL Server report for <%= HttpUtility.UrlEncode(missingRow["Name"].ToString()) %>"><%: missingRow["Name"] %></a></td>
                                            <td align="left" class="lef" style="white-space: nowrap"><a class="popup" rel="<%: missingRow["AssetID"] %>" href="<%= LS.General.PathPrefix() %>asset.aspx?assetid=<%: missingRow["AssetID"] %>"><%: missingRow["AssetName"] %></a></td>
                                            <td></td>
                                        </tr>
                                   <% } %>
                                
                            </table>
                        </td>
                   <% } %>
                <%
                    int rowIndex = 0;
                    for (int typeId = 1; typeId < licenseTypes.Rows.Count + 1; typeId++)
                    {
                        if (dscomputers.Rows.Count > rowIndex && dscomputers.Rows[rowIndex]["TypeID"].ToString() == typeId.ToString())
                        {
                %>
                    <td style="float: left; width: 100%; margin-top: 10px;" id="typetable<%: typeId %>" class="typetable">
                      <table width="100%" border="0" cellpadding="2" cellspacing="0">
                        <thead>
                            <tr>
                                  <td valign="middle" class="tblcell"><img class="expandallrows" alt="" align="absbottom" src="<%= LS.General.PathPrefix() %>images/expand.gif"/></td>
                                  <td valign="middle" class="tblcell">&nbsp;</td>
                                  <td valign="middle" class="tblcell" style="white-space: nowrap">Server Group Name</td>
                              <% if (typeId == 1 || typeId == 4) { %><td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Price/Server</td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Servers In use </td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Servers Purch.</td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Servers Missing</td>
                              <% }
                                 if (typeId != 1)
                                 {
                                     string unitName = "";
                                     switch (typeId)
                                     {
                                         case 2:
                                             unitName = "Processor";
                                             break;
                                         case 3:
                                             unitName = "Core";
                                             break;
                                         case 4:
                                             unitName = "CAL";
                                             break;
                                         default:
                                             unitName = "Month";
                                             break;
                                     }
                              %>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Price/<%: unitName %></td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># <%: unitName %>s In use</td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># <%: unitName %>s Purch.</td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># <%: unitName %>s Missing</td>
                                <% } %>
                                <td align="right" valign="middle" class="tblcell" style="white-space: nowrap">Total </td>
                                <td align="right" valign="middle" class="tblcell" style="white-space: nowrap">Owner</td>
                                <td align="right" valign="middle" class="tblcell" style="white-space: nowrap">Contact</td>
                                <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                            </tr>
                        </thead>
                        <tbody>
                            <%
                                int totalMissing = 0;
                                int totalServersMissing = 0;
                                decimal totalCost = 0m;
                                string lastLicenseID = "0";
                                string lastGroupName = "";
                                for (int r = rowIndex; r < dscomputers.Rows.Count; r++)
                                {
                                    System.Data.DataRow row = dscomputers.Rows[r];
                                    if (row["TypeID"].ToString() != typeId.ToString())
                                    {
                                        rowIndex = r;
                                        break;
                                    }
                                    if (lastLicenseID != row["LicenseID"].ToString())
                                    {
                                        int serversInUse = string.IsNullOrEmpty(row["ServersInUse"].ToString()) ? 0 : int.Parse(row["ServersInUse"].ToString());
                                        int serversPurchased = string.IsNullOrEmpty(row["ServersPurchased"].ToString()) ? 0 : int.Parse(row["ServersPurchased"].ToString());
                                        int serversMissing = string.IsNullOrEmpty(row["ServersMissing"].ToString()) ? 0 : int.Parse(row["ServersMissing"].ToString());
                                        double pricePerServer = double.Parse(row["PricePerServer"].ToString());
                                        int purchased = string.IsNullOrEmpty(row["Purchased"].ToString()) ? 0 : int.Parse(row["Purchased"].ToString());
                                        int inUse = string.IsNullOrEmpty(row["InUse"].ToString()) ? 0 : int.Parse(row["InUse"].ToString());
                                        int missing = string.IsNullOrEmpty(row["Missing"].ToString()) ? 0 : int.Parse(row["Missing"].ToString());
                                        double pricePerTerm = double.Parse(row["PricePerTerm"].ToString());
                                        decimal termCost = 0m;
                                        decimal serverCost = 0m;
                            %>
                            <tr class="ne">
                            <% bool isMissing = false; %>
                                <td><img class="expandrow" alt="" align="absbottom" src="<%= LS.General.PathPrefix() %>images/expand.gif"/></td>
                                <td width="10" align="center" valign="middle" class="stippel">
                                    <% if (missing <= 0 && serversMissing <= 0) { %>
                                    <img src="<%= LS.General.PathPrefix() %>images/ok.png" width="10" height="10" hspace="1"/>
                                    <% } else {
                                           isMissing = true; %>
                                    <img src="<%= LS.General.PathPrefix() %>images/nok.png" width="10" height="10" hspace="1"/>
                                    <% } %>
                                </td>
                              <td class="stippel" style="white-space: nowrap"><strong><% if (isMissing) { %><span class="rred"><% } %><%: row["license"] %><% if (isMissing) { %></span><% } %></strong></td>
                              <% if (typeId == 1 || typeId == 4) { %>
                                    <td align="right" class="lef" style="white-space: nowrap"><%= pricePerServer.ToString("C") %></td>
                                    <td align="right" class="lef" style="white-space: nowrap"><%: serversInUse %></td> 
                                    <td align="right" class="lef" style="white-space: nowrap"><%: serversPurchased %></td> 
                                    <td align="right" class="lef" style="white-space: nowrap">
                                        <%
                                            totalServersMissing += serversMissing;
                                            serverCost = serversMissing > 0 ? serversMissing * Convert.ToDecimal(pricePerServer) : 0m;
                                            if (serverCost > 0m)
                                            {
                                                totalCost += serverCost;
                                            }
                                        %>
                                        <font color="#<%= serversMissing > 0 ? "FF0000" : "00CC00" %>"><%: serversMissing %></font>
                                    </td>
                                <% }
                                   if (typeId != 1) { %>
                                      <td align="right" class="lef" style="white-space: nowrap"><%= pricePerTerm.ToString("C") %></td>
                                      <td align="right" class="lef" style="white-space: nowrap"><%: typeId == 5 ? serversInUse.ToString() + " x " + (serversInUse > 0 ? inUse / serversInUse : 0).ToString() : inUse.ToString() %></td> 
                                      <td align="right" class="lef" style="white-space: nowrap"><%: purchased %></td> 
                                      <td align="right" class="lef" style="white-space: nowrap">
                                        <%
                                            totalMissing += missing;
                                            termCost = missing > 0 ? missing * Convert.ToDecimal(pricePerTerm) : 0m;
                                            if (termCost > 0m)
                                            {
                                                totalCost += termCost;
                                            }
                                        %>
                                        <font color="#<%= missing > 0 ? "FF0000" : "00CC00" %>"><%: missing %></font>
                                    </td>
                                <% } %>
                              <td align="right" class="lef" style="white-space: nowrap">
                                <font color="#<%= missing > 0 || serversMissing > 0 ? "FF0000" : "000000" %>"><%= (termCost + serverCost > 0m ? termCost + serverCost : 0m).ToString("C") %></font>
                              </td> 
                              <td align="left" class="lef" style="white-space: nowrap"><%: row["LicenseOwner"] %></td>
                              <td align="left" class="lef" style="white-space: nowrap"><%: row["LicenseContact"] %></td>
                              <td align="right" class="lef" style="white-space: nowrap">&nbsp;</td>
                            </tr>
                            <%
                                    }
                                    if (lastLicenseID != row["LicenseID"].ToString() || lastGroupName != row["Name"].ToString())
                                    {
                            %>
                                <tr style="display: none;">
                                  <td align="center" valign="middle" class="lijntje">&nbsp;</td>
                                  <td colspan="15" class="lijntje"><table border="0" cellspacing="0" cellpadding="1">
                                    <tr>
                                      <td><img src="<%= LS.General.PathPrefix() %>images/sqlserver16.png" width="10" height="10" /></td>
                                      <td><% if (row["Name"].ToString() != "") { %>
                                            <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindSQLServerFull&amp;@name=<%= HttpUtility.UrlEncode(row["Name"].ToString()) %>&amp;title=SQL Server report for <%= HttpUtility.UrlEncode(row["Name"].ToString()) %>"><%: row["Name"] %></a> (<%: row["nrofservers"] %>)
                                        <% } else { %>
                                        <span class="lgr">No SQL Servers in this group</span>
                                        <% } %></td>
                                    </tr>
                                  </table></td>
                                </tr>
                                <%
                                        lastGroupName = row["Name"].ToString();
                                    }
                                    lastLicenseID = row["LicenseID"].ToString();
                                }
                            %>
                            <tr class="ne">
                              <td align="center" valign="middle" >&nbsp;</td>
                              <td >&nbsp;</td>
                              <td >&nbsp;</td>
                              <td >&nbsp;</td>
                              <td >&nbsp;</td>
                              <td >&nbsp;</td>
                              <% if (typeId == 4) { %>
                                      <td align="right" class="som" style="white-space: nowrap">
                                          <b><font color="#<%= totalServersMissing > 0 ? "FF0000" : "00CC00" %>"><%: totalServersMissing %></font></b>
                                      </td>
                                      <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                                      <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                                      <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                              <% } %>
                              <td align="right" class="som" style="white-space: nowrap">
                                  <b>
                                      <% if (typeId != 1) { %>
                                            <font color="#<%= totalMissing > 0 ? "FF0000" : "00CC00" %>"><%: totalMissing %></font>
                                         <% } else { %>
                                             <font color="#<%= totalServersMissing > 0 ? "FF0000" : "00CC00" %>"><%: totalServersMissing %></font>
                                        <% } %>
                                  </b>
                              </td>
                              <td align="right" class="som" style="white-space: nowrap">
                                <b><font color="#<%= totalCost > 0m ? "FF0000" : "000000" %>"><%= double.Parse(totalCost.ToString()).ToString("C") %></font></b>
                              </td>
                              <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                              <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                              <td align="right" class="som">&nbsp;</td>
                            </tr>
                        </tbody>
                      </table>
                   </td>
               <%
                        }
                    }
               %>
              </tr>
            </table></td>
        </tr>
    </table>
    <script type="text/javascript">
        $(document).ready(function () {
            $('#nrOfItems').html(<%: nrOfItems.ToString() %>);
        });
    </script>
</asp:Content>
