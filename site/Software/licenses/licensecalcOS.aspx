<%@ Page Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" Inherits="licensecalcos" EnableEventValidation="false" %>

<asp:Content ID="Content2" ContentPlaceHolderID="HeadContent" runat="Server">
    <style type="text/css">
        .cat {
            width: 150px;
        }

        .sum {
            width: 5%;
        }

        .computers td {
            white-space: nowrap;
        }

        .potential {
            color: #0075B2;
            font-size: 13px;
            font-weight: bold;
        }

        #contentSite {
            padding-left: 0px !important;
            padding-bottom: 0px;
            margin-bottom: 0px;
        }

        .ui-tabs .sum {
            text-align: right;
            font-weight: bold;
            padding-right: 10px;
        }


        .chart-container {
            width: 400px;
            height: 400px;
            position: relative;
        }

        .chart-container-2 {
            width: 800px;
            height: 800px;
            position: absolute;
            z-index: 1;
        }

        .card .head {
            font-weight: bold;
            text-align: left;
            width: 200px;
        }

        .card .value {
            color: #474747;
            text-align: right;
            padding-right: 5px;
        }

        .card .j-icon-button {
            display: inline-block;
            min-width: 16px;
            background-color: white;
            cursor: pointer;
            margin-left: -20px;
            border-radius: 500px;
            box-shadow: rgba(0, 0, 0, .18) 0 2px 4px;
            margin-top: -2px;
            padding: 0px;
            opacity: .9;
        }

            .card .j-icon-button img {
                display: block;
                margin: 0 auto;
            }

        .tooltip {
            position: absolute;
            z-index: 999;
            display: block !important;
            cursor: default;
            padding: 0px;
            margin: 0;
            color: black;
            font-size: 11px;
            line-height: 18px;
            max-width: 200px;
            content: " ";
            border-radius: 0px;
            margin-left: auto !important;
            margin-right: auto !important;
        }

        #contentSite #ui-id-6 {
            top: 38px !important;
        }

        #contentSite #ui-id-4 {
            top: 58px !important;
        }

        #contentSite #ui-id-10 {
            top: 88px !important;
        }

        #contentSite #ui-id-8 {
            top: 118px !important;
        }

        #contentSite #ui-id-6 table, #contentSite #ui-id-4 table, #contentSite #ui-id-10 table, #contentSite #ui-id-8 table {
            height: 500px !important;
        }

        #contentSite .clusterize-scroll {
             height: 500px !important;
        }

        .btn-align-right {
            float: right;
            margin-right: 25px;
        }

        .export-ico {
            background-image: url(../../images/excel.png);
            background-repeat: no-repeat;
            background-position: left;
        }
    </style>
</asp:Content>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
<div style="padding-left: 10px;">
    <div class="configbar" style="height: 21px;">
       Operating system license compliance <a href="http://www.vendor.example/kb/105/managing-operating-system-licenses.html" class="onlinehelp" target="_blank">
          <img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />Online Help
       </a>
       <a href="licenses/data?action=exportLics" class="export-btn btn btn-align-right" title="Export license summary to file" id="btn-export-license">
            <img src="../../images/excel.png" width="17" height="17" style="padding-top:4px; margin-right: -4px;" />
            <p>Export</p>
            <span id="result-chk"></span>
        </a>
        </div>

    <div class="ls-tabs">
        <div class="tabmenu">
            <ul>
                <li id="tab_licenseinfomation" class="active"><a href="">Operating Systems</a></li>
                <li id="tab_detailedinformation"><a href="licenses/data.aspx?module=2">Details</a></li>
                <li id="tab_soinformation"><a href="licenses/data?action=clcos&cat=vendor&ajax=true">Per Vendor</a></li>
                <li id="tab_softwareinformation"><a href="licenses/data?action=clcos&cat=family&ajax=true">Per Version</a></li>

            </ul>
        </div>

            <table id="tbloscomputers" width="100%" cellspacing="0" cellpadding="0" class="configtable">
                    <thead>
                        <tr>
                            <th width="300"></th>
                            <th class="cat">Category</th>
                            <th class="sum">left</th>
                            <th width="16"></th>
                        </tr>
                    </thead>
                    <tbody>

        <% foreach (System.Data.DataRow dr in dscomputers.Rows)
           { %>
            <tr>
                <td id="label"><%: dr["family"]%></td>
                <td id="count"><%: dr["Version"]%></td>
                <td id="value"></td>
                <td style="text-align: center;"><a data="<%: dr["graph"]%>" href="Software/licenses/data.aspx?module=2&ajax=true&family=<%: dr["family"]%>    &version=<%: dr["Version"]%>" rel="OSsoftware" class="table-action-deletelink toM"><img src="<%= LS.General.PathPrefix() %>images/graph16.png" /></a>    </td>
            </tr>
        <%} %>

            </tbody>
            </table>
        <br class="clear"/>
        </div>
</div>
</asp:Content>
