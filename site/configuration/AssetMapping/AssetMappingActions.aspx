<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_AssetMapping_AssetMappingActions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<% if (Action == "adddevice") { %>
<form id="frmAddDevice" class="frmConfigPopup" autocomplete="off">
    <label style="width: 110px;">Snmp OID:</label>
    <input type="text" name="oid" class="required stylish" style="width: 240px;" maxlength="250" />
    <br class="clear" />
    <label style="width: 110px;">Type:</label>
    <select name="itemtype" class="stylish" style="width: 246px;">
    <% foreach (System.Data.DataRow type in AssetTypes.Rows) { %>
        <option value="<%: type["AssetType"] %>"><%: type["AssetTypename"] %></option>
    <% } %>
    </select>
    <br class="clear" />
    <label style="width: 110px;">Model:</label>
    <input type="text" name="model" class="stylish" style="width: 240px;" />
    <br class="clear" />
</form>
<% } else if (Action == "addassettype") { %>
<form id="frmAddAssetType" class="frmConfigPopup" autocomplete="off">
    <label style="width: 110px;">Name:</label>
    <input type="text" name="AssetTypename" class="required stylish" style="width: 240px;" maxlength="100" />
    <br class="clear" />
    <label style="width: 110px;">Icon 10x10:</label>
    <input type="text" name="AssetTypeIcon10" class="stylish" style="width: 240px;" maxlength="250" />
    <br class="clear" />
    <label style="width: 110px;">Icon 16x16:</label>
    <input type="text" name="AssetTypeIcon16" class="stylish" style="width: 240px;" maxlength="250" />
    <br class="clear" />
    <label style="width: 110px;">Icon 48x48:</label>
    <input type="text" name="AssetTypeIcon48" class="stylish" style="width: 240px;" maxlength="250" />
    <br class="clear" />
</form>
<% } %>
