<%@ Page Language="C#" MasterPageFile="~/Configuration/Config.master" AutoEventWireup="true" Inherits="configuration_RelationalMapping_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="HeadContentArea" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Relational Mapping | Configuration</title>
    <style type="text/css">
        
        #addingButtons a{
            margin-left: 10px;
        }
        
        .lock {
            color: grey;
        }
        
    </style>

    <script type="text/javascript">

        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }

        $(document).ready(function () {

            var changeingimg = -1;
            $(document).on('click', '#relationtypestable td', function () {
                if ($(this).hasClass('changeingimg')) changeingimg = $(this).parent().index();
                else changeingimg = -1;
            });

            //set menu act
            $("#navigationLeft a#relationalmap").addClass("active");

            window.tables = MakeConfigtablesArray("#relationtypestable", "RelationalMappingActions.aspx", '{"bDestroy": true}', '', function (data) {
                var items = '';
                try { items = data.split('||');} catch(ex) {}
                if (changeingimg != -1) $("#relationtypestable tbody tr:nth-child(" + (changeingimg + 1) + ") td:first-child").find('img').attr('src', '../../images/' + items[2]);
            });
        });

    </script>

</asp:Content>

<asp:Content ID="MainContentArea" ContentPlaceHolderID="MainContent" runat="Server">
    
    <div id="relationtypestitle" class="configbartop">Relation types <a href="http://www.docs-portal.example/kb/93/linking-assets-to-other-assets-or-users.html" class="onlinehelp" target="_blank"><img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>

    <div class="content">
            <a href="<%= LS.General.PathPrefix() %>configuration/RelationalMapping/RelationalMappingActions.aspx?action=addrelationtype" rel="relationtypestable" class="btn AddForm" title="Add Relation Type"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Relation Type</a>
            <br /><br />
            
            <table class="configtable" id="relationtypestable">
                
                <thead>
                    <tr>
                        <th></th>
                        <th class="dummy"></th>
                        <th >Name</th>
                        <th >Reverse Name</th>
                        <th>Icon 10x10</th>
                        <th>Icon 16x16</th>
                        <th width="16"></th>
                    </tr>
                </thead>

                <tbody>
                    
                <% foreach (System.Data.DataRow relationType in relationTypes.Rows)
                   {
                       bool isStandard = relationType["Standard"].ToString() == "1" || relationType["Standard"].ToString() == "True"; %>

                        <tr <% if (isStandard) { %> class="disabled"<% } %> id="<%: relationType["RelationTypeID"] %>">
                            
                            <td <% if (isStandard) { %>class="lock"<% } %>><img src="../../images/<%: relationType["RelationTypeIcon16"] %>"/></td>
                            <td class="dummy lock" axis="RelationType"><%: relationType["RelationTypeID"] %></td>
                            <td axis="RelationTypename" <% if (isStandard) { %>class="lock"<% } %>><%: relationType["Name"] %></td>
                            <td axis="RelationTypenameReverse" <% if (isStandard) { %>class="lock"<% } %>><%: relationType["ReverseName"] %></td>
                            <td axis="RelationTypeIcon10" <% if (isStandard) { %>class="lock"<% } %>><%: relationType["RelationTypeIcon10"] %></td>
                            <td axis="RelationTypeIcon16" class="<% if (isStandard) { %>lock<% } else { %>changeingimg<% } %>"><%: relationType["RelationTypeIcon16"] %></td>
                            <td style="text-align: center;" class="lock">
                                <% if (!isStandard) { %>
                                    <a href="<%= LS.General.PathPrefix() %>configuration/RelationalMapping/RelationalMappingActions.aspx" rel="removerelationtype" class="table-action-deletelink"><img src="../../images/delete16.png" /></a>
                                <% } %>
                            </td>

                        </tr>

                   <% } %>

                    <tr class="dummy">
                        <td><img src="#" /></td>
                        <td axis="RelationTypename" ></td>
                        <td axis="RelationTypenameReverse" ></td>
                        <td class="dummy lock" axis="RelationType"></td>
                        <td axis="RelationTypeIcon10"></td>
                        <td axis="RelationTypeIcon16" class="changeingimg"></td>
                        <td style="text-align: center;"><a href="<%= LS.General.PathPrefix() %>configuration/RelationalMapping/RelationalMappingActions.aspx" rel="removerelationtype" class="table-action-deletelink"><img src="../../images/delete16.png" /></a></td>
                    </tr>

                </tbody>
            </table>
  
            <br />
            <br class="clear"/>
            <div class="clear" style="height: 20px; width: 100%;"></div>   
    </div>

</asp:Content>
