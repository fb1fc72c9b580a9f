<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_CustomOidScanning_CustomOidScanningActions" EnableEventValidation="false" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Models.Oid" %>
<% if (!IsPostBack && (Request["action"] == "AddTarget" || Request["action"] == "EditTarget")) { %>
    <style type="text/css">
        #frmEditCustomOidScanningTarget {
            width: 500px;
        }
        #frmEditCustomOidScanningTarget td {
            vertical-align: top;
        }
        #frmEditCustomOidScanningTarget * {
            text-align: left;
        }
        #frmEditCustomOidScanningTarget input[type="text"], #frmEditCustomOidScanningTarget select, #frmEditCustomOidScanningTarget textarea {
            width: 270px;
        }
        #tblOidMappings {
            margin-left: 15px;
            margin-top: 10px;
            border-collapse: collapse;
        }
        #tblOidMappings tr td input {
            margin-top: 7px;
            margin-right: 7px;
        }
        #tblOidMappings thead tr th {
            border-bottom: solid 1px #cccccc;
            font-weight: normal;
        }
        #frmEditCustomOidScanningTarget #tblOidMappings .snmpoidlabel {
            width: 200px;
        }
        #frmEditCustomOidScanningTarget #tblOidMappings .snmpoid {
            width: 350px;
        }
        #addOidMapping {
            margin-top: 10px;
            margin-bottom: 10px;
        }
        .deleteOidMapping {
            cursor: pointer;
        }
        .popupoverlay {
            z-index: 1000;
        }
        #frmEditCustomOidScanningTarget .dropdown-menu li {
            max-width: 310px;
            overflow: hidden;
            text-overflow: ellipsis;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            $('#frmEditCustomOidScanningTarget .selectp').selectpicker({ 'width': '270px' });
            getTargetTypeData(true);
            setManufacturerSuggestions();
            setModelSuggestions();
        });

        $(document).off('click', '#addOidMapping');
        $(document).on('click', '#addOidMapping', function (e) {
            e.preventDefault();
            var snmpoidteller = parseInt($('#snmpoidmappingsteller').val());
            snmpoidteller += 1;
            $('#addsnmpoidtargetrow').before('<tr>' +
                '<td><input type="text" id="snmpoidlabel' + snmpoidteller + '" name="snmpoidlabel' + snmpoidteller + '" class="snmpoidlabel nospecialsigns" maxlength="150"/></td>' +
                '<td><input type="text" id="snmpoidmapping' + snmpoidteller + '" name="snmpoidmapping' + snmpoidteller + '" class="snmpoid nospecialsigns"/></td>' +
                '<td><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" class="deleteOidMapping" style="margin-top: 7px; margin-left: 5px;"/></td>' +
                '</tr>');
            $('#snmpoidmappingsteller').val(snmpoidteller);
            $('#DialogLoader').scrollTop(parseInt($('#DialogLoader').height()));
        });

        $(document).off('click', '.deleteOidMapping');
        $(document).on('click', '.deleteOidMapping', function (e) {
            $(this).closest('tr').remove();
        });

        $(document).off('change', '#oidtargettype');
        $(document).on('change', '#oidtargettype', function (e) {
            getTargetTypeData();
        });

        function getTargetTypeData(initial) {
            ShowLoading();
            $('.ui-widget-overlay').addClass('popupoverlay');
            var type = $('#oidtargettype').val();
            var prevTargetId = $('#previoustarget').val();
            var prevType = $('#previousType').val(); 
            if (type === '1') {
                $('#oidmanufacturer').closest('tr').hide();
                $('#oidmodel').closest('tr').hide();
            } else {
                $('#oidmanufacturer').closest('tr').show();
                $('#oidmodel').closest('tr').show();
            }
            /* Don't set a previoustarget, if the types don't match (Selectbox issue)*/
            if (prevType !== type) {
                prevTargetId = '';
            }
            switch (type) {
            case '1':
                $('#typeselectiontd').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&assetid=' + prevTargetId,
                    function () {
                        getTargetTypeCallback();
                        if (!initial && $('#selectedsnmpoidasset').val() === '') selectSnmpOidAsset();
                    });
                break;
            case '2':
                $('#typeselectiontd').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassettypes&selectedAssetType=' + prevTargetId, getTargetTypeCallback);
                break;
            case '3':
                $('#typeselectiontd').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=0&selectedAssetGroup=' + prevTargetId, getTargetTypeCallback);
                break;
            case '4':
                $('#typeselectiontd').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=1&selectedAssetGroup=' + prevTargetId, getTargetTypeCallback);
                break;
            case '5':
                $('#typeselectiontd').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getipranges&selectedIpRange=' + prevTargetId, getTargetTypeCallback);
                break;
            case '6':
                $('#typeselectiontd').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getreports&selectedReport=' + prevTargetId, getTargetTypeCallback);
                break;
            }
        }

        function getTargetTypeCallback()
        {
            $('.ui-widget-overlay').removeClass('popupoverlay');
            HideLoading();
            $('#typeselectiontd .selectp').selectpicker({ 'width': '270px' });
        }

        function selectSnmpOidAsset() {
            StandardAppendDialog('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=selectasset&typeexclusion=<%: -1 %>', 'Select asset', function(data) {
                var dat = JSON.parse(data);
                $('#selectedsnmpoidasset').val(dat[0]);
                $('#typeselectiontd').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&name=' + encodeURI(dat[1]) + '&icon=' + encodeURI(dat[2]), getTargetTypeCallback);
            },'900px');
        }

        $(document).off('click', '#frmEditCustomOidScanningTarget #selectsnmpoidasset');
        $(document).on('click', '#frmEditCustomOidScanningTarget #selectsnmpoidasset', function (e) {
            e.preventDefault();
            selectSnmpOidAsset();
        });

        function setManufacturerSuggestions() {
            var list = new Array();
            <% foreach (string manufacturer in DsManufacturers) { %>
            list.push('<%= HttpUtility.JavaScriptStringEncode(manufacturer) %>');
            <% } %>
            $( "#oidmanufacturer" ).autocomplete({
                source: list
            });
        }
        
        function setModelSuggestions() {
            var list = new Array();
            <% foreach (string model in DsModels) { %>
            list.push('<%= HttpUtility.JavaScriptStringEncode(model) %>');
            <% } %>
            $( "#oidmodel" ).autocomplete({
                source: list
            }); 
        }
    </script>

    <form id="frmEditCustomOidScanningTarget" runat="server" method="post" name="frmEditCustomOidScanningTarget" class="frmConfigPopup" enctype="multipart/form-data" style="width: 620px;">
        <table cellspacing="5">
            <tr>
                <td style="width:162px;">Type: </td>
                <td>
                    <select name="oidtargettype" id="oidtargettype" class="selectp">
                        <% foreach (OIDTargetType type in Types) { %>
                            <option value="<%: type.TargetTypeID %>" <% if (Target != null && Target.TargetTypeID == type.TargetTypeID) { %>selected="selected"<% } %> data-content="<img width='16' height='16' align='absbottom' src='<%= LS.General.PathPrefix() + "images/" + type.Icon %>'>&nbsp;<%: type.Name %>"><%: type.Name %></option>
                        <% } %>
                    </select>
                </td>
            </tr>
            <tr>
                <td><label for="oidtarget">Target:</label></td>
                <td id="typeselectiontd">
                    
                </td>
            </tr>
            <tr <% if (Target == null || Target.TargetTypeID == 1) { %>style="display: none;"<% } %>>
                <td><label for="oidmanufacturer">Manufacturer:</label></td>
                <td>
                    <input type="text" id="oidmanufacturer" name="oidmanufacturer" value="<%: Target == null ? "" : Target.Manufacturer %>" class="nospecialsigns" maxlength="150"/>
                </td>
            </tr>
            <tr <% if (Target == null || Target.TargetTypeID == 1) { %>style="display: none;"<% } %>>
                <td><label for="oidmodel">Model:</label></td>
                <td>
                    <input type="text" id="oidmodel" name="oidmodel" value="<%: Target == null ? "" : Target.Model %>" class="nospecialsigns" maxlength="150"/>
                </td>
            </tr>
            <tr>
                <td><label for="oidenabled">Enabled:</label></td>
                <td>
                    <input type="checkbox" id="oidenabled" name="oidenabled" style="margin-top:0px; margin-bottom:13px;" <% if (Target == null || Target.Enabled) { %>checked="checked"<% } %>/>
                </td>
            </tr>
            <tr>
                <td><label for="oiddeleteonrescan">Delete on rescan:</label></td>
                <td>
                    <input type="checkbox" id="oiddeleteonrescan" name="oiddeleteonrescan" style="margin-top:0px; margin-bottom:13px;" <% if (Target != null && Target.DeleteOnRescan) { %>checked="checked"<% } %>/>
                    <img align="absbottom" class="infoImageBalloon" style="cursor: help;margin-top: -2px;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" 
                         rel="1When this cleanup option is enabled and an asset is successfully rescanned, OID data previously retrieved by this target is deleted prior to retrieving new data."/>

                </td>
            </tr>
            <tr>
                <td><label for="oiddescription">Description:</label></td>
                <td>
                    <textarea id="oiddescription" name="oiddescription" rows="3" class="nospecialsigns"><%: Target == null ? "" : Target.Description %></textarea>
                </td>
            </tr>
            <tr>
                <td><label>Mapped SNMP data:</label></td>
                <td>&nbsp;</td>
            </tr>
        </table>
        <table id="tblOidMappings">
            <thead>
                <tr>
                    <th>Label</th>
                    <th>OID</th>
                    <th></th>
                </tr>
            </thead>
            <tbody>
                <%
                    int mappingCount = 0;
                    if (Target == null || Target.OidKeys.Count == 0)
                    {
                        if (OidObjects.Count == 0)
                        { %>
                    <tr>
                        <td><input type="text" id="snmpoidlabel1" name="snmpoidlabel1" class="snmpoidlabel nospecialsigns" value="" maxlength="150"/></td>
                        <td><input type="text" id="snmpoidmapping1" name="snmpoidmapping1" class="snmpoid nospecialsigns" value=""/></td>
                        <td><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" class="deleteOidMapping" style="margin-top: 7px; margin-left: 5px;"/></td>
                    </tr>
            <%              mappingCount++;
                        }
                    }
                    if (Target != null)
                    {
                        for (int keyIndex = 0; keyIndex < Target.OidKeys.Count; keyIndex++)
                        { %>
                        <tr>
                            <td><input type="text" id="snmpoidlabel<%: keyIndex + 1 %>" name="snmpoidlabel<%: keyIndex + 1 %>" class="snmpoidlabel nospecialsigns" value="<%: Target.OidKeys[keyIndex].Label %>" maxlength="150"/></td>
                            <td><input type="text" id="snmpoidmapping<%: keyIndex + 1 %>" name="snmpoidmapping<%: keyIndex + 1 %>" class="snmpoid nospecialsigns" value="<%: Target.OidKeys[keyIndex].Key %>"/></td>
                            <td><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" class="deleteOidMapping" style="margin-top: 7px; margin-left: 5px;"/></td>
                        </tr>
                    <%      mappingCount++;
                        }
                    }
                    if (OidObjects.Count > 0)
                    {
                        foreach (OidObject oidObject in OidObjects)
                        { %>
                        <tr>
                            <td><input type="text" id="snmpoidlabel<%: mappingCount + 1 %>" name="snmpoidlabel<%: mappingCount + 1 %>" class="snmpoidlabel nospecialsigns" value="<%: oidObject.Names != null && oidObject.Names.Count > 0 ? oidObject.Names[0] : oidObject.Oid %>" maxlength="150"/></td>
                            <td><input type="text" id="snmpoidmapping<%: mappingCount + 1 %>" name="snmpoidmapping<%: mappingCount + 1 %>" class="snmpoid nospecialsigns" value="<%: oidObject.Oid %>"/></td>
                            <td><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" class="deleteOidMapping" style="margin-top: 7px; margin-left: 5px;"/></td>
                        </tr>
                    <%      mappingCount++;
                        }
                    } %>
                <tr id="addsnmpoidtargetrow">
                    <td></td>
                    <td colspan="2" style="text-align: right;">
                        <a href="#" id="addOidMapping" class="btn" title="Add OID Mapping" style="margin-right: -6px;">
                            <img src="<%= LS.General.PathPrefix() %>images/plus.png" alt="" width="10" height="10">
                        </a>
                    </td>
                </tr>
            </tbody>
        </table>
        <input type="hidden" id="snmpoidmappingsteller" name="snmpoidmappingsteller" value="<%: mappingCount %>"/>
        <input type="hidden" id="previoustarget" value="<%: Target == null ? "" : Target.Target %>"/>
        <input type="hidden" id="previousType" value="<%: Target == null ? "" : Target.TargetTypeID.ToString() %>"/>
        <input type="hidden" id="selectedsnmpoidasset" name="selectedsnmpoidasset" value="<%: Target == null || Target.TargetTypeID != 1 ? "" : Target.Target %>"/>
    </form>
<% } else if (Request["action"] == "getassetgroups") {
       System.Data.DataTable assetGroups = LS.DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup, Dynamic FROM tblAssetGroups ORDER BY AssetGroup ASC", new System.Data.IDbDataParameter[0]); %>
    <select id="typeselection" name="typeselection<%: Request["targetid"] %>" class="selectp">
        <% foreach (System.Data.DataRow assetGroup in assetGroups.Rows)
           {
               if ((Request["dyn"] == "1" && (bool)assetGroup["dynamic"]) || (Request["dyn"] != "1" && !(bool)assetGroup["dynamic"]))
               { %>
            <option value="<%: assetGroup["AssetGroupID"] %>" <% if (Request["selectedAssetGroup"] == assetGroup["AssetGroupID"].ToString()) { %>selected="selected"<% } %>><%: assetGroup["AssetGroup"] %></option>
        <%     }
           } %>
    </select>
    <% if (Request["dyn"] != "1" && Request["targetid"] == null) { %>
        <br />
        <a href="#" id="addNewOIDGroup" class="btn" style="margin-top: 7px;"><img alt="" src="<%= LS.General.PathPrefix() %>images/plus.png" align="absbottom" width="10" height="10"/>&nbsp;Add new group</a>
    <% } %>
<% } else if (Request["action"] == "getassettypes") {
       System.Data.DataTable assetTypes = LS.DB.ExecuteDataset("SELECT AssetType, AssetTypename, AssetTypeIcon16 AS Icon FROM tsysAssetTypes ORDER BY AssetTypename ASC", new System.Data.IDbDataParameter[0]); %>
    <select id="typeselection" name="typeselection<%: Request["targetid"] %>" class="selectp">
        <% foreach (System.Data.DataRow assetType in assetTypes.Rows)
           {
               if ((int)assetType["AssetType"] != -1)
               { %>
            <option value="<%: assetType["AssetType"] %>" <% if (Request["selectedAssetType"] == assetType["AssetType"].ToString()) { %>selected="selected"<% } %> data-content="<img width='16' height='16' align='absbottom' src='<%= LS.General.PathPrefix() + "images/" + assetType["Icon"] %>'>&nbsp;<%: assetType["AssetTypename"] %>"><%: assetType["AssetTypename"] %></option>
        <%     }
           } %>
    </select>
<% } else if (Request["action"] == "getipranges") {
       System.Data.DataTable ipRanges = LS.DB.ExecuteDataset("SELECT IprangeID, Ipstart + '-' + Ipend AS Target FROM tsysIPScanRanges ORDER BY Target ASC", new System.Data.IDbDataParameter[0]);
       List<string> shownRanges = new List<string>(); %>
    <select id="typeselection" name="typeselection<%: Request["targetid"] %>" class="selectp">
        <% foreach (System.Data.DataRow ipRange in ipRanges.Rows)
           {
               if (!shownRanges.Contains(ipRange["Target"].ToString()))
               {
                   shownRanges.Add(ipRange["Target"].ToString()); %>
            <option value="<%: ipRange["IprangeID"] %>" <% if (Request["selectedIpRange"] == ipRange["IprangeID"].ToString()) { %>selected="selected"<% } %>><%: ipRange["Target"] %></option>
        <%     }
           } %>
    </select>
<% } else if (Request["action"] == "getreports") {
       System.Data.DataTable reports = new System.Data.DataTable();
       if ((bool)HttpContext.Current.Application["IsSqlServer"])
       {
           reports = LS.DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r 
                                                        JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT
                                                        JOIN syscolumns c ON c.id = v.id 
                                                        WHERE c.name LIKE '%AssetID%' AND v.type='v' 
                                                        AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE report IS NOT NULL)
                                                        ORDER BY r.Reporttitle", new System.Data.IDbDataParameter[0]);
       }
       else
       {
           reports = LS.DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r 
                                                    INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                                    WHERE o.Query LIKE '%AssetID%'
                                                    AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE report IS NOT NULL)
                                                    ORDER BY r.Reporttitle", new System.Data.IDbDataParameter[0]);
       } %>
        <select id="typeselection" name="typeselection<%: Request["targetid"] %>" class="selectp">
            <% foreach (System.Data.DataRow report in reports.Rows) { %>
                <option value="<%: report["Reportquery"] %>" <% if (Request["selectedReport"] == report["Reportquery"].ToString()) { %>selected="selected"<% } %> data-content="<span title='<%: report["ReportName"] %>'><%: report["ReportName"] %></span>"><%: report["ReportName"] %></option>
            <% } %>
        </select>
<% } else if (Request["action"] == "getasset") {
       System.Data.DataTable asset = string.IsNullOrEmpty(Request["assetid"])
           ? new System.Data.DataTable()
           : LS.DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 AS Icon FROM tblAssets 
                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @assetid", new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@assetid", Request["assetid"]) });
       if (asset.Rows.Count > 0 || (!string.IsNullOrEmpty(Request["name"]) && !string.IsNullOrEmpty(Request["icon"])))
       {
           string assetName = asset.Rows.Count > 0 ? asset.Rows[0]["AssetName"].ToString() : Request["name"];
           string assetIcon = asset.Rows.Count > 0 ? asset.Rows[0]["Icon"].ToString() : Request["icon"]; %>
        <table>
            <tr>
                <td>
                    <table style="margin-top: 5px; white-space: nowrap;">
                        <tr>
                            <td>
                                <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: assetIcon %>" width="16" height="16" align="absbottom"/>
                            </td>
                            <td>
                                <%: assetName %>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
            <tr>
                <td >
                    <a href="" name="selectsnmpoidasset<%: Request["targetid"] %>" id="selectsnmpoidasset<%: Request["targetid"] %>" class="btn selectsnmpoidasset"><img alt="" src="<%= LS.General.PathPrefix() %>images/fullscan.png" width="16" height="16" align="absbottom"/>&nbsp;Change asset</a>
                </td>
            </tr>
        </table>
    <% } else { %>
        <a href="" name="selectsnmpoidasset<%: Request["targetid"] %>" id="selectsnmpoidasset<%: Request["targetid"] %>" class="btn selectsnmpoidasset"><img alt="" src="<%= LS.General.PathPrefix() %>images/block.png" width="16" height="16" align="absbottom"/>&nbsp;Select asset</a>       
    <% } %>
<% } else if (Request["action"] == "showmappings") {
       List<OIDKey> mappings = new LS.Controllers.OIDTargetController().GetOidTargetKeys(int.Parse(Request["tid"]));
       if (mappings.Count == 0) { %>
        No mappings.
    <% } else { %>
        <table cellpadding="0" cellspacing="0" class="oidmappinslist">
            <% foreach (OIDKey mapping in mappings) { %>
                <tr>
                    <td>
                        <% string mappingTitle = string.IsNullOrEmpty(mapping.Label) ? mapping.Key : mapping.Label + " (" + mapping.Key + ")"; %>
                        <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50OIDAssets&@label=<%= HttpUtility.UrlEncode(mapping.Label) %>&@key=<%= HttpUtility.UrlEncode(mapping.Key) %>&title=OID%20Data%20of:%20<%= HttpUtility.UrlEncode(mappingTitle) %>" title="OID Data of <%: mappingTitle %>">
                            <% if (string.IsNullOrEmpty(mapping.Label)) { %>
                                <span><%: mapping.Key %></span>
                            <% } else { %>
                                <label><%: mapping.Label %></label><span>(<%: mapping.Key %>)</span>
                            <% } %>
                        </a>
                    </td>
                </tr>   
            <% } %>
        </table>
    <% } %>
<% } else if (!IsPostBack && (Request["action"] == "ExportOIDs" || Request["action"] == "ImportOIDs")) { %>
    <style type="text/css">
        .exporttarget {
            background-color: rgb(228, 228, 228);
        }

        .tableinput {
            width: 100%;
        }
        .dropdown-menu > li > a {
            display: -webkit-box; 
        }
        .targetwarning {
            color: rgb(250,125,0)
        }
        
    </style>
    <script type="text/javascript">
        var isExport = <%: (Request["action"] == "ExportOIDs").ToString().ToLowerInvariant() %>;
        var hasNoTargets = <%: (Request["targets"] == "").ToString().ToLowerInvariant() %>;
        var allAssetsSelected = true;

        $('.oidCheckbox').click(function () {
            if (isExport) GetSelectedTargets();
        });

        $('.oidTargetCheckbox').change(function () {
            var targetid = $(this).attr('data-targetid');
            $('#oidTargetsTable tr[data-targetid="' + targetid + '"] .oidCheckbox').prop('checked', this.checked);
            if (!isExport) CheckAssetTargetsAreFilled();
            else GetSelectedTargets();
        });

        $('.oidAllTargetCheckbox').change(function() {
            $(this).parents('.exportfile').find('.oidCheckbox').prop('checked', this.checked);
            $(this).parents('.exportfile').find('.oidTargetCheckbox').prop('checked', this.checked);
            if (!isExport) CheckAssetTargetsAreFilled();
            else GetSelectedTargets();
        });

        $('.deletetarget').click(function (e) {
            var targetid = $(this).attr('data-targetid');
            $('#oidTargetsTable tr[data-targetid="' + targetid + '"]').remove();
            GetSelectedTargets();
            e.preventDefault();
        });
       
        $('#fileSelect').on('input',  function() {
            GetFileName();
        });

        function GetFileName() {
            $('#importFileNameHidden').val($('#fileSelect').val());
        }

        function GetSelectedTargets() {
            var checkedOids = [];
            $('.oidCheckbox:checked').each(function() { checkedOids.push($(this).attr('id')); });
            $('#selectedTargetsHidden').val(checkedOids);
            if (checkedOids.length > 0) {
                $('#dialogOK').show();
            } else {
                $('#dialogOK').hide();
            }
        }

        $('input[type=file]').change(function () {
            $('#importFileNameHidden').val(this.files[0]);
        });

        $(document).on('select', '.oidtargettype', function () {
            alert('select');
        });

        $(document).off('change', '.oidtargettype');
        $(document).on('change', '.oidtargettype', function () {
            SetTargetForType($(this));
        });

        function SetTargetForType(element) {
            $('.ui-widget-overlay').addClass('popupoverlay');
            var type = element.val();
            var targetId = element.parents("tr").first().data('targetid');
            var thisTarget = element.closest('tr').find('.typeselectiontd');
            var prevTargetId = thisTarget.attr('data-previd');
            var prevType = thisTarget.attr('data-prevtype');
            if (type === '1') {
                thisTarget.closest($('.oidmanufacturer')).closest('td').hide();
                thisTarget.closest($('.oidmodel')).closest('td').hide();
            } else {
                thisTarget.closest($('.oidmanufacturer')).closest('td').show();
                thisTarget.closest($('.oidmodel')).closest('td').show();
            }
            /* Don't set a previoustarget, if the types don't match (Selectbox issue)*/
            if (prevType !== type) {
                prevTargetId = '';
            }
            switch (type) {
            case '1':
                thisTarget.load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&assetid=' + prevTargetId + '&targetid=' + targetId,
                    function () {
                        $('input[name=selectedsnmpoidasset' + targetId + ']').val('');
                        getTargetTypeCallback(targetId, true);
                        if (thisTarget.closest($('.selectedsnmpoidasset')).val() === '') selectSnmpOidAsset(targetId);
                    });
                break;
            case '2':
                thisTarget.load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassettypes&selectedAssetType=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));
                break;
            case '3':
                thisTarget.load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=0&selectedAssetGroup=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));
                break;
            case '4':
                thisTarget.load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=1&selectedAssetGroup=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));
                break;
            case '5':
                thisTarget.load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getipranges&selectedIpRange=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));
                break;
            case '6':
                thisTarget.load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getreports&selectedReport=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));
                break;
            }
        }

        function getTargetTypeCallback(targetId, hideModel) {
            if (targetId != undefined) {
                if (hideModel) {
                    $('input[name=manufacturer' + targetId + ']').hide();
                    $('input[name=model' + targetId + ']').hide();
                } else {
                    $('input[name=manufacturer' + targetId + ']').show();
                    $('input[name=model' + targetId + ']').show();
                }
            }
            setTimeout(function () {
                $('.ui-widget-overlay').removeClass('popupoverlay');
                $('select[name=typeselection' + targetId + ']').selectpicker({ width: '250px', showIcon: true });
            }, 500);
            CheckAssetTargetsAreFilled();

        }

        function selectSnmpOidAsset(targetId) {
            if (targetId != null) {
                StandardAppendDialog(
                    '<%= LS.General.PathPrefix() %>AssetActions.aspx?action=selectasset&typeexclusion=<%: -1 %>',
                    'Select asset',
                    function (data) {
                        var dat = JSON.parse(data);
                        $('input[name=selectedsnmpoidasset' + targetId +']').val(dat[0]);
                        $('td[name=target' + targetId +']').load(
                            '<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&name=' +
                            encodeURI(dat[1]) +
                            '&icon=' +
                            encodeURI(dat[2]) + '&targetid=' + targetId,
                            getTargetTypeCallback(targetId, true));
                    },
                    '900px');
            };
        }

        function CheckAssetTargetsAreFilled() {
            allAssetsSelected = true;
            var targetsToTrigger = $('.oidtargettype');
            $.each(targetsToTrigger,
                function() {
                    HasTargetAssigned($(this));
                });
            if (allAssetsSelected === true) {
                $('#labelalert').hide();
                $('#dialogOK').prop('disabled', false);
                $('#dialogOK').removeClass("ui-state-disabled");
            } else {
                $('#labelalert').show();
                $('#dialogOK').prop('disabled', true);
                $('#dialogOK').addClass("ui-state-disabled");
            }
        }

        function HasTargetAssigned(element) {
            var type = element.val();
            var targetId = element.parents("tr").first().data('targetid');
            if (type === '1') {
                if (targetId != null) {
                    if ($('input[name=cb' + targetId + ']').is(':checked')) {
                        var test = $('input[name=selectedsnmpoidasset' + targetId + ']').val();
                        if (test === '') {
                            allAssetsSelected = false;
                        }
                    }
                }
            }
        }

        $(document).off('click', '#FormImportExportOIDs .selectsnmpoidasset');
        $(document).on('click', '#FormImportExportOIDs .selectsnmpoidasset', function (e) {
            e.preventDefault();
            var targetId = $(this).parents("tr.importtarget").first().data('targetid');
            selectSnmpOidAsset(targetId);
        });

        function setManufacturerSuggestions() {
            var list = new Array();
            <% foreach (string manufacturer in DsManufacturers) { %>
            list.push('<%= HttpUtility.JavaScriptStringEncode(manufacturer) %>');
            <% } %>
            $( ".oidmanufacturer" ).autocomplete({
                source: list
            });
        }
        
        function setModelSuggestions() {
            var list = new Array();
            <% foreach (string model in DsModels) { %>
            list.push('<%= HttpUtility.JavaScriptStringEncode(model) %>');
            <% } %>
            $( ".oidmodel" ).autocomplete({
                source: list
            }); 
        }

        $(document).ready(function () {
            GetSelectedTargets();
            $('.selectp').selectpicker({ width: '200px', showIcon: true });
            if (isExport && hasNoTargets) {
                $('#dialogOK').hide();
            }
            if (!isExport) {
                var targetsToTrigger = $('.oidtargettype');
                $.each(targetsToTrigger,
                    function() {
                        SetTargetForType($(this));
                    });
                setManufacturerSuggestions();
                setModelSuggestions();
            }
        });
    </script>
    
    <form id="FormImportExportOIDs" runat="server" method="post" name="frmImportExportOidScanningTargets" class="exportfile" enctype="multipart/form-data" style="width: 800px;">
        <%
            bool isImport = Request["action"] == "ImportOIDs";
            string exportTargetIds = Request["targets"];
            bool importSucceeded = ImportExportTargets != null && string.IsNullOrEmpty(ImportOidError);
            if (!isImport && string.IsNullOrEmpty(exportTargetIds))
            { %>
            <div>Please select the targets to export first...</div>
               <%
            }
            else if (isImport && !importSucceeded)
            { %>
                <div>
                    <br/>
                    <span>The file could not be imported.<br/>Could not process the file. The file format might be wrong or it could have incorrect entries. <br/>Only file extension .ls.oid is allowed.</span>
                </div>
               <%
            }
            else
            {
                List<OIDTarget> exportTargets = new List<OIDTarget>();
                if (!isImport)
                {
                    exportTargets = new LS.Controllers.OIDTargetController().GetAllOidTargetsWithOidKeys(exportTargetIds);
                }
                if (isImport)
                {
                    int targetNumber = 1;
                    int keyNumber = 1; %>
        <table Class="configtable"  width="100%" id="oidTargetsTable">
            <th>
                <input type="checkbox" class="oidAllTargetCheckbox" checked="checked" style="margin-left: 5px" />
            </th>
            <th>Description</th>
            <th width="20%">Target Type</th>
            <th width="30%">Target</th>
            <th>Manufacturer</th>
            <th>Model</th>
            <th></th>
       <%
                    foreach (OIDTarget importTarget in ImportExportTargets)
                    {
                        importTarget.TargetID = targetNumber++;
                        keyNumber = 1; %>
                    <tr class="importtarget" data-targetid="<%= importTarget.TargetID %>">
                        <td><input type="checkbox" name="cb<%= importTarget.TargetID %>" class="oidTargetCheckbox" data-targetid="<%= importTarget.TargetID %>" Checked="checked" style="margin-left: 5px"/></td>
                        <td><input name="description<%= importTarget.TargetID %>" Maxlength="250" class="tableinput nospecialsigns" type="text" value="<%: importTarget.Description %>"/></td>  
                        <td>
                        <select name="targettype<%= importTarget.TargetID %>" class="selectp oidtargettype">
                            <% foreach (OIDTargetType type in Types) { %>
                                <option value="<%: type.TargetTypeID %>" <% if (importTarget.TargetTypeName != null && importTarget.TargetTypeName == type.Name) { %>selected="selected"<% } %> data-content="<img width='16' height='16' align='absbottom' src='<%= LS.General.PathPrefix() + "images/" + type.Icon %>'>&nbsp;<%: type.Name %>"><%: type.Name %></option>
                            <% } %>
                        </select>
                            <input type="hidden" class="selectedsnmpoidasset" name="selectedsnmpoidasset<%= importTarget.TargetID %>" value="" />
                        </td>
                        <td name="target<%= importTarget.TargetID %>" class="typeselectiontd" data-prevtype="<%: importTarget.TargetTypeID %>" data-previd="<%: importTarget.Target %>">
                        </td>
                        <td> <input name="manufacturer<%= importTarget.TargetID %>" <% if (importTarget.TargetTypeID == 1) { %>style="display: none;"<% } %> Maxlength="150" class="tableinput oidmanufacturer nospecialsigns" type="text"  value="<%: importTarget.Manufacturer %>"/></td>  
                        <td><input name="model<%= importTarget.TargetID %>" <% if (importTarget.TargetTypeID == 1) { %>style="display: none;"<% } %> Maxlength="150" class="tableinput oidmodel nospecialsigns" type="text" value="<%: importTarget.Model %>"/></td>  
                        <td>
                            <input type="hidden" name="oidkeycount<%= importTarget.TargetID %>" value="<%= importTarget.OidKeys.Count %>" />
                            <a href="" class="deletetarget" data-targetid="<%= importTarget.TargetID %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" class="deleteOidTarget"/></a>
                        </td>
                    </tr>
                     <% foreach (OIDKey importKey in importTarget.OidKeys) { %>
                        <tr data-targetid="<%= importTarget.TargetID %>">
                            <td>                               
                            </td>
                            <td colspan="2">
                                <table>
                                    <tr>
                                        <td>
                                            <input name="cb<%= importTarget.TargetID + "|" + keyNumber %>" type="checkbox" class="oidCheckbox" id="<%= importTarget.TargetID + "|" + keyNumber %>" Checked="checked"/>
                                        </td>
                                        <td>
                                            <label for="<%= importTarget.TargetID + "|" + keyNumber %>"><%: importKey.Label %></label>
                                            <input type="hidden" name="oidkeylabel<%= importTarget.TargetID + "|" + keyNumber %>" value="<%: importKey.Label %>" />
                                        </td>
                                    </tr>
                                </table>
                                
                            </td>  
                            <td colspan="3"><%: importKey.Key %>
                                <input type="hidden" name="oidkey<%= importTarget.TargetID + "|" + keyNumber %>" value="<%: importKey.Key %>" />
                           </td> 
                        </tr>

                  <%        keyNumber++;
                        }
                    } %>
        </table>
            <input type="hidden" name="oidtargetcount" value="<%= ImportExportTargets.Count %>" />
            <label class="targetwarning" style="margin-top: 5px; display:inline-block"  id="labelalert">Please verify that every selected import has a target...</label>
        <% if (!string.IsNullOrEmpty(ImportOidError)) { %>
        <br/>
            <label class="targetwarning" style="margin-top: 5px; display: inline-block;"  id="importError"><%: ImportOidError %></label>
        <% }
                }
                else
                { %> 
        <table Class="configtable"  width="100%" id="oidTargetsTable">
            <th>
                <input type="checkbox" class="oidAllTargetCheckbox" checked="checked" style="margin-left: 5px" />
            </th>
            <th>Description</th>
            <th>Target Type</th>
            <th>Manufacturer</th>
            <th>Model</th>
            <th></th>
       <%           foreach (OIDTarget exportTarget in exportTargets)
                    { %>
                    <tr class="exporttarget" data-targetid="<%= exportTarget.TargetID %>">
                        <td><input type="checkbox" class="oidTargetCheckbox" data-targetid="<%= exportTarget.TargetID %>" Checked="checked" style="margin-left: 5px"/></td>
                        <td><%: exportTarget.Description %></td>  
                        <td><%: exportTarget.TargetTypeName %></td>  
                        <td><%: exportTarget.Manufacturer %></td> 
                        <td><%: exportTarget.Model %></td> 
                        <td><a href="" id="<%= exportTarget.TargetID %>" class="deletetarget" data-targetid="<%= exportTarget.TargetID %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" class="deleteOidTarget"/></a></td>
                    </tr>
                <tr>
                     <% foreach (OIDKey exportKey in exportTarget.OidKeys) { %>
                        <tr data-targetid="<%= exportTarget.TargetID %>">
                            <td></td>
                            <td colspan="2">
                                <table>
                                    <tr>
                                        <td>
                                            <input type="checkbox" class="oidCheckbox" id="<%= exportTarget.TargetID + "|" + exportKey.OIDKeyID %>" Checked="checked"/>
                                        </td>
                                        <td>
                                            <label for="<%= exportTarget.TargetID + "|" + exportKey.OIDKeyID %>"><%: exportKey.Label %></label>
                                        </td>
                                    </tr>
                                </table>
                                
                            </td>  
                            <td colspan="3"><%: exportKey.Key %></td> 
                        </tr>
                  <% } %>
                </tr>
     <%             } %>
        </table>
        <%      } %>
        <br/>
        <input type="hidden" id="selectedTargetsHidden" name="selectedTargets" value="" />
       <%
            } %>
    </form>
<% } else if (!IsPostBack && (Request["action"] == "LoadImportOIDs" || Request["action"] == "LoadImportMib")) { %>
<script type="text/javascript">
    $(document).ready(function () {
        setTimeout(function() {
            $('#tempForm').remove();
        }, 1);
        <% if (Request["action"] == "LoadImportMib") { %>
        $('#dialogOK').remove();
        <% } else { %>
        $('#dialogOK').prop('disabled', true);
        $('#dialogOK').addClass("ui-state-disabled");
        <% } %>
    });

    $(document).off('click', '#fileSelect');
    $(document).on('click', '#fileSelect',
        function (e) {
            $('#fileSelect').val('');
        });

    $(document).off('change', '#fileSelect');
    $(document).on('change', '#fileSelect',
        function (e) {
            if (e.target.files.length > 20) {
                CustomAlert('Maximum files allowed is 20.', 'Error', 'error');
                $(this).val('');
            }
            else if (e.target.files.length > 0) {
                $('#dialogOK').prop('disabled', false);
                $('#dialogOK').removeClass("ui-state-disabled");
                var data = new FormData();
                for (var i = 0; i < e.target.files.length; i++) {
                    data.append("importFile" + i, e.target.files[i]);
                } 
                $('#ImportOIDForm').html('<img src="<%= LS.General.PathPrefix() %>images/loading.gif" height="24" width="24" />');
                $.ajax({
                    url: '<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=<%: Request["action"].Substring(4) %>',
                    type: "POST",
                    data: data,
                    processData: false,
                    contentType: false,
                    success: function (result) {
                        $('#ImportOIDForm').html(result);
                        SetDialogPosition();
                    },
                    error: function (result) {
                        CustomAlert(result.responseText, 'Error'); 
                    }
                });
            }
        });

</script>
    <form id="tempForm"> </form>
    <table>
        <tr>
            <td>
                <input type="file" id="fileSelect"  accept="<%= Request["action"] == "LoadImportOIDs" ? ".ls.oid" : ".mib,.my,.txt,.sming,.smiv1,.smiv2" %>" style="width: 600px" <% if (Request["action"] == "LoadImportMib") { %>multiple="multiple"<% } %>/>
            </td>
        </tr>
    </table>
    <div id="ImportOIDForm">
    </div>
   
<% } else if (!IsPostBack && Request["action"] == "AddExistingOIDs") { %>
    <div id="oidKeysWrapper">
        <% Server.Execute(LS.General.PathPrefix() + "Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=OidKeys"); %>
    </div>
<% } else if (!IsPostBack && (Request["action"] == "ImportMib" || Request["action"] == "OidExplorer")) { %>
    <style type="text/css">
        #mibUploadFrm #oidtree {
            min-width: 250px;
            max-width: 1300px;
        }
        <% if (Request["action"] == "ImportMib") { %>
            #mibUploadFrm #oidtree #mibTreeSearch {
                position: fixed;
                left: 228px;
                top: 163px;
            }
        <% } %>
        #mibUploadFrm #oidtree {
            border: solid 1px #cccccc;
            margin-top: 15px;
            position: relative;
            float: left;
            box-shadow: inset 0 0 7px #cccccc;
        }
        #mibUploadFrm #oidtree #oidtreeinner {
            overflow: auto;
            position: absolute;
            left: 5px;
            margin: <% if (Request["action"] == "ImportMib") { %>46<% } else { %>10<% } %>px 0px 15px 5px;
            min-width: 250px;
        }
        #mibUploadFrm #oidtree #toggleAll {
            position: fixed;
            top: <% if (Request["action"] == "ImportMib") { %>196<% } else { %>160<% } %>px;
        }
        #mibUploadFrm #oidinfo {
            width: 370px;
            overflow: auto;
            float: left;
            border: solid 1px #cccccc;
            margin-top: 15px;
        }
        #mibUploadFrm div div a {
            cursor: pointer;
        }
        #mibUploadFrm div div a:hover {
            text-decoration: none;
            color: #0078D7;
        }
        #mibUploadFrm .selectedOid > a {
            font-weight: bold;
        }
        #mibUploadFrm .highlightedOid {
            color: #0078D7;
        }
        #mibButtons {
            margin-right: 387px;
            margin-top: 10px;
            float: right;
        }
        #mibButtons a {
            margin-right: 7px;
        }
        .oidinfo strong {
            white-space: nowrap;
        }
        .oidinfodata {
            word-wrap: break-word;
            max-width: 320px;
        }
        .oidinfodata ul {
            margin: 0px 0px 0px 15px;
            padding: 0px;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            setTimeout(function () {
                $(window).trigger('resize');
                $('#mibTreeSearch').val('');
            }, 10);
        });

        $(document).off('click', '#mibUploadFrm .collapseRegion');
        $(document).on('click', '#mibUploadFrm .collapseRegion', function (e) {
            var collapsed = $(this).data('collapsed') === true;
            if (collapsed) {
                $(this).parent().find('> div').show();
                $(this).data('collapsed', false);
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
            } else {
                $(this).parent().find('> div').hide();
                $(this).data('collapsed', true);
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
            }
        });

        $(document).off('click', '#mibUploadFrm #toggleAll');
        $(document).on('click', '#mibUploadFrm #toggleAll', function (e) {
            e.preventDefault();
            var parent = $(this).prev();
            if ($(this).data("expanded") === true) {
                parent.find('> div div').hide();
                $(this).data("expanded", false);
                parent.find('.collapseRegion').data('collapsed', true).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
                $(this).html('Show all');
            } else {
                parent.find('> div div').show();
                $(this).data("expanded", true);
                parent.find('.collapseRegion').data('collapsed', false).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
                $(this).html('Hide all');
            }
        });

        $(document).off('change', '#mibUploadFrm .treeviewCheckbox');
        $(document).on('change', '#mibUploadFrm .treeviewCheckbox', function () {
            if ($(this).prop('checked')) {
                $(this).closest('div').addClass('selectedOid');
            } else {
                $(this).closest('div').removeClass('selectedOid');
            }

            if ($('#mibUploadFrm .selectedOid').length > 0) {
                $('#dialogAddToTarget').show();
                $('#dialogMakeNewTarget').show();
            } else {
                $('#dialogAddToTarget').hide();
                $('#dialogMakeNewTarget').hide();
            }
        });

        $(document).off('click', '#dialogAddToTarget');
        $(document).on('click', '#dialogAddToTarget', function (e) {
            e.preventDefault();
            if (featureAllowed()) {
                StandardAppendDialog('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=selectoidtarget', 'Select OID scanning target', function(data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                    }
                    else {
                        ShowLoading();
                        var oids = new Array();
                        $('#mibUploadFrm .selectedOid').each(function () {
                            oids.push($(this).find('a').attr('rel'));
                        });
                        $.post('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=addoidstotarget', {targetid: data.ReturnValue, oids: JSON.stringify(oids)}, function (data) {
                            HideLoading();
                            data = JSON.parse(data);
                            if (data.Error) {
                                CustomAlert(data.Emsg, 'Error', 'error');
                            }
                            else {
                                $(window).trigger('resize');
                            }
                        });
                    }
                }, '650px');
            }
        });

        $(document).off('click', '#dialogMakeNewTarget');
        $(document).on('click', '#dialogMakeNewTarget', function (e) {
            e.preventDefault();
            if (featureAllowed()) {
                var oids = new Array();
                $('#mibUploadFrm .selectedOid').each(function () {
                    oids.push($(this).find('a').attr('rel'));
                });
                StandardAppendDialog('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=AddTarget', "Add Custom OID Scanning Target", function (data) {
                    var r = JSON.parse(data);
                    if (r.Error) {
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");
                        return false;
                    } else {
                        $(window).trigger('resize');
                    }
                }, '700', JSON.stringify(oids));
            }
        });

        $(window).resize(function () {
            $('#oidtree').css('height', parseInt($(window).height()) - 170 - 45 + 'px');
            $('#oidtree').css('width', (parseInt($(window).width()) - 240 - 380) + 'px');
            $('#oidtree #toggleAll').css('left', (parseInt($('#oidtree').width()) + 220 - 65) + 'px');
            $('#oidinfo').css('height', parseInt($('#oidtree').height()) + 'px');
            <% if (Request["action"] == "ImportMib") { %>
                $('#oidtree #mibTreeSearch').css('width', (parseInt($('#oidtree').width()) - 30) + 'px');
                $('#oidtree #mibTreeSearch').css('background', 'url("<%= LS.General.PathPrefix() %>images/searchicon.png") ' + (parseInt($('#mibTreeSearch').width()) - 9) + 'px center no-repeat #ffffff');
            <% } %>
            $('#mibUploadFrm #oidtree #oidtreeinner').css('height', (parseInt($('#oidtree').height()) - <% if (Request["action"] == "ImportMib") { %>48<% } else { %>13<% } %>) + 'px');
            $('#mibUploadFrm #oidtree #oidtreeinner').css('width', (parseInt($('#oidtree').width()) - 10) + 'px');
            $('#mibButtons').css('margin-right', parseInt($(window).width()) - parseInt($('#oidtree').width()) - 230 + 'px');
        });

        $(document).off('keydown', '#mibTreeSearch');
        $(document).on('keydown', '#mibTreeSearch', function (e) {
            var keyCode = (e.keyCode ? e.keyCode : e.which);
            if (keyCode === 13) {
                e.preventDefault();
                e.stopPropagation();
                searchOidsOnline();
            }
            return event.keyCode != 13;
        });

        <% if (Request["action"] == "ImportMib") { %>
            $(document).on('keyup', '#mibTreeSearch', function () {
                clearTimeout(window.mibTreeSearch);
                window.mibTreeSearch = setTimeout(filterMibTree, 1000);
            });

            function filterMibTree() {
                $('#mibUploadFrm .treeviewCheckbox').prop('checked', false);
                $('#mibUploadFrm .selectedOid').removeClass('selectedOid');
                $('#mibUploadFrm .highlightedOid').removeClass('highlightedOid');
                $('#oidinfo').html('').css('box-shadow', 'none');

                var treeRoot = $('#oidtree > div');
                treeRoot.find(' > div div').show();
                $('#toggleAll').data("expanded", true);
                treeRoot.find('.collapseRegion').data('collapsed', false).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
                $('#toggleAll').html('Hide all');

                var srch = $('#mibTreeSearch').val().toLowerCase();
                if (srch === '') $("#oidtree > div *").show();
                else {
                    $("#oidtree > div div").hide();
                    $("#oidtree > div div").each(function () {
                        var link = $(this).find('> a');
                        if (link.attr('rel').toLowerCase().indexOf(srch) > 0) {
                            $(this).show();
                            showTreeParents($(this));
                        }
                    });
                }
            }

            function showTreeParents(element) {
                var parent = element.parent();
                if (parent.length > 0) {
                    if (parent.is('div')) parent.show();
                    if (parent.attr('id') != 'oidtreeinner') showTreeParents(parent);
                }
            }
        <% } else { %>
            $(document).off('click', '#oidexplorersearchbtn');
            $(document).on('click', '#oidexplorersearchbtn', function (e) {
                e.preventDefault();
                searchOidsOnline();
            });

            function searchOidsOnline() {
                $('#mibUploadFrm .treeviewCheckbox').prop('checked', false);
                $('#mibUploadFrm .selectedOid').removeClass('selectedOid');
                $('#mibUploadFrm .highlightedOid').removeClass('highlightedOid');
                $('#oidinfo').html('').css('box-shadow', 'none');
                $('#oidtree #toggleAll').remove();

                var search = $('#mibTreeSearch').val();
                if (search === '') $('#oidtreeinner').html('Please enter a search parameter.');
                else if (search.length < 4) $('#oidtreeinner').html('Search parameter too short.');
                else {
                    $('#oidtreeinner').html('<img alt="" src="<%= LS.General.PathPrefix() %>images/loading.gif"/>');
                    ShowLoading();
                    $('#oidSearchWarning').html('');
                    $.ajax({
                        type:     'get',
                        data:     {key: '<%= ApiKey %>', search: search},
                        cache:    false,
                        url:      '<%= ApiUrl %>',
                        error: function (xhr, status, error) {
                            HideLoading();
                            $('#oidtreeinner').html(xhr.responseText === '' ? (error === '' ? 'An error occurred. The MIB Library might not be reachable.' : error) : xhr.responseText);
                        },
                        success: function (data, textStatus, xhr) {
                            if (xhr.status === 200) {
                                if (data.length === 0) {
                                    $('#oidtreeinner').html('No OIDs found using the given search parameter.');
                                } else {
                                    if (parseInt(data.length) === 500) {
                                        $('#oidSearchWarning').html('Warning: only the top 500 results are shown.');
                                    }
                                    $('#oidtreeinner').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=loadmibsearch', { oids: JSON.stringify(data), search: search }, function () {
                                        $('#oidtree').append('<a href="#" id="toggleAll" style="float: right; margin-right: 10px; margin-top: 5px;" data-expanded="false">Show all</a>');
                                        $('#oidtree #toggleAll').css('left', (parseInt($('#oidtree').width()) + 220 - 65) + 'px');
                                    });
                                }
                            }
                            else if (xhr.status === 204) {
                                $('#oidtreeinner').html('No OIDs found using the given search parameter.');
                            }
                            else {
                                $('#oidtreeinner').html(xhr.status + ' An unexpected error occurred.');
                            }
                           
                            HideLoading();
                        }
                    });
                }
            }
        <% } %>

        $(document).on('click', '#cancelMibImport', function (e) {
            e.preventDefault();
            $('#LoadImportMib').load('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=LoadImportMib');
        });

        $(document).off('click', '#oidtreeinner a, #oidtreeinner img');
        $(document).on('click', '#oidtreeinner a, #oidtreeinner img', function () {
            var link = $(this).parent().find('> a');
            $('.highlightedOid').removeClass('highlightedOid');
            link.addClass('highlightedOid');
            $.post('<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=oidinfo', { data: link.attr('rel') }, function (data) {
                $('#oidinfo').html(data);
                $('#oidinfo').css('box-shadow', 'inset 0 0 4px #0078D7');
            });
        });
    </script>
    <form id="mibUploadFrm">
        <% if (Request["action"] == "OidExplorer") { %>
            <div>
                <table>
                    <tr>
                        <td><input type="text" placeholder="Search..." id="mibTreeSearch" class="stylish" value="" style="width: 350px;"/></td>
                        <td><a href="#" class="btn" id="oidexplorersearchbtn"><img alt="Search" src="<%= LS.General.PathPrefix() %>images/searchicon.png" width="14" height="14"/></a></td>
                        <td><span id="oidSearchWarning" style="margin-left: 10px; color: #ff0000;"></span></td>
                    </tr>
                </table>
            </div>
        <% } %>
        <% if (!string.IsNullOrEmpty(ImportOidError)) { %>
            <div style="max-width: 900px; overflow: auto;">
                <span>
                    <br/>
                    <%: ImportOidError %>
                </span>
            </div>
        <% } else { %>
            <div id="oidtree">
                <% if (Request["action"] == "ImportMib") { %>
                    <input type="text" placeholder="Search..." id="mibTreeSearch" class="stylish" value=""/>
                <% } %>
                <div id="oidtreeinner">
                    <% if (Request["action"] == "ImportMib" && MibNodesUpload != null && MibNodesUpload.Count > 0) {
                           Response.Write(new LS.Widgets.WidgetBuilder().RenderDisplayPrintItems(MibNodesUpload, 0)); %>
                        <br />
                    <% } else { %>
                        Please enter a search parameter.
                    <% } %>
                </div>
                <% if (Request["action"] == "ImportMib") { %>
                    <a href="#" id="toggleAll" style="float: right; margin-right: 10px; margin-top: 5px;" data-expanded="false">Show all</a>
                <% } %>
            </div>
        <div id="oidinfo"></div>
        <br class="clear"/>
        <div id="mibButtons">
            <a href="#" id="dialogAddToTarget" class="btn" role="button" style="display: none;">Add to existing target</a>
            <a href="#" id="dialogMakeNewTarget" class="btn" role="button" style="display: none;">Add to new target</a>
            <% if (Request["action"] == "ImportMib") { %>
                <a href="#" id="cancelMibImport" class="btn" role="button">Cancel</a>
            <% } %>
        </div>
        <% } %>
    </form>
<% } else if (!IsPostBack && Request["action"] == "selectoidtarget") { %>
    <style type="text/css">
        #selectoidtargetFrm tbody > tr:nth-child(2n+1) {
            background-color: #F0F0F0;
        }
        #selectoidtargetFrm tbody > tr.selectedoidtarget {
            color: #ffffff;
            background-color: #0078D7;
        }
        #selectoidtargetFrm table td div {
            width: 120px;
            overflow: hidden;
            word-wrap: break-word;
            text-overflow: ellipsis;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            $('.appendDialog').next().find('.dialogOK').prop('disabled', true);
            $('.appendDialog').next().find('.dialogOK').addClass("ui-state-disabled");
        });

        $(document).off('click', '#selectoidtargetFrm .oidtargetselect');
        $(document).on('click', '#selectoidtargetFrm .oidtargetselect', function (e) {
            e.stopPropagation();

            $('#selectoidtargetFrm .oidtargetselect').prop('checked', false);
            $(this).prop('checked', true);

            $('#selectoidtargetFrm tbody tr.selectedoidtarget').removeClass('selectedoidtarget');
            $(this).closest('tr').addClass('selectedoidtarget');

            $('#selectedOidTarget').val($(this).closest('tr').attr('data-id'));

            $('.appendDialog').next().find('.dialogOK').prop('disabled', false);
            $('.appendDialog').next().find('.dialogOK').removeClass("ui-state-disabled");
        });

        $(document).off('click', '#selectoidtargetFrm tbody tr');
        $(document).on('click', '#selectoidtargetFrm tbody tr', function () {
            $(this).find('input[type="radio"]').trigger('click');
        });
    </script>
    <form id="selectoidtargetFrm" runat="server" style="width: 600px;">
        <%
            LS.Controllers.OIDTargetController targetController = new LS.Controllers.OIDTargetController();
            List<OIDTargetType> targetTypes = targetController.GetOidTargetTypes();
            List<OIDTarget> oidTargets = targetController.GetOidTargets(null);
        %>
        <table class="configtable" cellspacing="0" cellpadding="0" style="width: 580px; float: left;">
            <thead>
                <tr>
                    <th style="width: 20px;">&nbsp;</th>
                    <th style="width: 20px;">&nbsp;</th>
                    <th style="width: 100px;">Target Type</th>
                    <th style="width: 100px;">Target</th>
                    <th style="width: 100px;">Manufacturer</th>
                    <th style="width: 100px;">Model</th>
                </tr>
            </thead>
            <tbody>
                <% foreach (OIDTarget oidTarget in oidTargets) { %>
                    <tr data-id="<%: oidTarget.TargetID %>">
                        <% OIDTargetType targetType = targetTypes.First(x => x.TargetTypeID == oidTarget.TargetTypeID); %>
                        <td style="width: 20px;">
                            <input type="radio" class="oidtargetselect" value="<%: oidTarget.TargetID %>"/>
                        </td>
                        <td style="width: 20px;">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: oidTarget.Icon %>" width="16" height="16"/>
                        </td>
                        <td style="width: 100px; overflow: hidden; word-wrap: break-word;" title="<%: targetType == null ? "" : targetType.Name %>">
                            <%: targetType == null ? "" : targetType.Name %>
                        </td>
                        <td title="<%: oidTarget.Target %>">
                            <div><%: oidTarget.Target %></div>
                        </td>
                        <td style="width: 100px; overflow: hidden; word-wrap: break-word;" title="<%: oidTarget.Manufacturer %>">
                            <div><%: oidTarget.Manufacturer %></div>
                        </td>
                        <td style="width: 100px; overflow: hidden; word-wrap: break-word;" title="<%: oidTarget.Model %>">
                            <div><%: oidTarget.Model %></div>
                        </td>
                    </tr>
                <% } %>
            </tbody>
        </table>
        <input type="hidden" id="selectedOidTarget" name="selectedOidTarget"/>
    </form>
<% } else if (!IsPostBack && Request["action"] == "oidinfo") {
       string oidData = Request["data"];
       OidObject oidInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<OidObject>(oidData);
       bool showDetails = MibShowInaccessible || (!string.IsNullOrEmpty(oidInfo.Access) && oidInfo.Access.ToLowerInvariant() != "uninitialized" && oidInfo.Access.ToLowerInvariant() != "notaccessible"); %>

    <table width="330" border="0" cellspacing="0" cellpadding="2" class="oidinfo">
        <tr>
            <td height="64" valign="top" class="stippel">
                <table width="100%" border="0" cellpadding="0" cellspacing="0" style="margin-top: 15px;">
                    <tr>
                        <td width="70" >
                            <img width="64" height="64" src="<%= LS.General.PathPrefix() %>images/oid64.png" vspace="3" hspace="14"/>&nbsp;
                        </td>
                        <td>
                            <table border="0" cellspacing="2" cellpadding="0">
                                <tr>
                                    <td class="lijntje oidinfodata">
                                        <span class="bigt"><%: oidInfo.Names != null && oidInfo.Names.Count > 0 ? oidInfo.Names[0] : oidInfo.Oid %></span>
                                    </td>
                                </tr>
                                <tr>
                                    <td valign="middle" style="word-wrap:break-word; width: 250px; display: block;">
                                        <span style="word-wrap:break-word; width: 250px;"><%: oidInfo.Oid %></span>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <% if (!License.HasAccessToFeatures()) { %> 
                    <div style="margin-bottom: 10px;">
                        <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 8); %>
                    </div>
                <% } else { %>
                    <div class="mcontentpc">
                        <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                            <% if (oidInfo.Names != null && oidInfo.Names.Count > 1) { %>
                                <tr>
                                    <td align="right" valign="top"><strong>Alternate names:</strong>&nbsp;</td>
                                    <td class="stippel oidinfodata">
                                        <span><%: string.Join(", ", oidInfo.Names.GetRange(1, oidInfo.Names.Count - 1)) %></span>
                                    </td>
                                </tr>
                            <% } %>
                            <% if (showDetails) { %>
                                <% if (!string.IsNullOrEmpty(oidInfo.Module)) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>Module:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%: oidInfo.Module %></span>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (!string.IsNullOrEmpty(oidInfo.Usage)) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>Usage:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%: oidInfo.Usage %></span>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (!string.IsNullOrEmpty(oidInfo.Type)) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>Type:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%: oidInfo.Type %></span>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (!string.IsNullOrEmpty(oidInfo.Syntax)) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>Syntax:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%= LS.Strings.ReplaceAll(HttpUtility.HtmlEncode(oidInfo.Syntax.Replace("}", "")), new[] { "{", ", " }, "</br>") %></span>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (!string.IsNullOrEmpty(oidInfo.DisplayHint)) { %>
                                    <tr>
                                        <td align="right" valign="top" style="width: 100px;"><strong>Display-hint:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%: oidInfo.DisplayHint %></span>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (!string.IsNullOrEmpty(oidInfo.Access)) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>Access:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%: oidInfo.Access %></span>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (!string.IsNullOrEmpty(oidInfo.Status)) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>Status:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%: oidInfo.Status %></span>
                                        </td>
                                    </tr>
                                <% } %>
                            <% } %>
                            <% if (oidInfo.Descriptions.Count > 0 && (oidInfo.Descriptions.Count != 1 || !string.IsNullOrEmpty(oidInfo.Descriptions[0]))) { %>
                                <tr>
                                    <td align="right" valign="top"><strong>Description:</strong>&nbsp;</td>
                                    <td class="stippel oidinfodata oiddescription">
                                        <% if (oidInfo.Descriptions.Count > 1) { %>
                                            <ul>
                                                <% foreach (string description in oidInfo.Descriptions) { %>
                                                    <li><%= LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(description, new string[0]) %></li>
                                                <% } %>
                                            </ul>
                                        <% } else { %>
                                            <span><%= LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(oidInfo.Descriptions[0], new string[0]) %></span>
                                        <% } %>
                                    </td>
                                </tr>
                            <% } %>
                            <% if (showDetails) { %>
                                <% if (oidInfo.Asn1Oids != null && oidInfo.Asn1Oids.Count > 0) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>ASN1 OIDs:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <% if (oidInfo.Asn1Oids.Count > 1) { %>
                                                <ul>
                                                    <% foreach (string asn1Oid in oidInfo.Asn1Oids) { %>
                                                        <li><%: asn1Oid %></li>
                                                    <% } %>
                                                </ul>
                                            <% } else { %>
                                                <span><%: oidInfo.Asn1Oids[0] %></span>
                                            <% } %>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (oidInfo.IriOids != null && oidInfo.IriOids.Count > 0) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>IRI OIDs:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <% if (oidInfo.IriOids.Count > 1) { %>
                                                <ul>
                                                    <% foreach (string iriOid in oidInfo.IriOids) { %>
                                                        <li><%: iriOid %></li>
                                                    <% } %>
                                                </ul>
                                            <% } else { %>
                                                <span><%: oidInfo.IriOids[0] %></span>
                                            <% } %>
                                        </td>
                                    </tr>
                                <% } %>
                                <% if (!string.IsNullOrEmpty(oidInfo.IriByOidInfo)) { %>
                                    <tr>
                                        <td align="right" valign="top"><strong>IRI by OID info:</strong>&nbsp;</td>
                                        <td class="stippel oidinfodata">
                                            <span><%: oidInfo.IriByOidInfo %></span>
                                        </td>
                                    </tr>
                                <% } %>
                            <% } %>
                            <% if (oidInfo.Mibs != null && oidInfo.Mibs.Count > 0) { %>
                                <tr>
                                    <td align="right" valign="top"><strong>MIBs:</strong>&nbsp;</td>
                                    <td class="stippel oidinfodata">
                                        <% if (oidInfo.Mibs.Count > 1) { %>
                                            <ul>
                                                <% foreach (string mib in oidInfo.Mibs) { %>
                                                    <li><%: mib %></li>
                                                <% } %>
                                            </ul>
                                        <% } else { %>
                                            <span><%: oidInfo.Mibs[0] %></span>
                                        <% } %>
                                    </td>
                                </tr>
                            <% } %>
                            <tr>
                                <td></td>
                                <td></td>
                                <td><div style="width: 100%"></div></td>
                            </tr>
                        </table>
                    </div>
                <% } %>
            </td>
        </tr>
    </table>
<% } else if (!IsPostBack && Request["action"] == "loadmibsearch") { %>
    <% if (!string.IsNullOrEmpty(ImportOidError)) { %>
        <div style="max-width: 900px; overflow: auto;">
            <span>
                <br/>
                <%: ImportOidError %>
            </span>
        </div>
    <% } else if (MibNodesUpload != null && MibNodesUpload.Count > 0) {
           Response.Write(new LS.Widgets.WidgetBuilder().RenderDisplayPrintItems(MibNodesUpload, 0)); %>
            <br />
    <% } %>
<% } %>
