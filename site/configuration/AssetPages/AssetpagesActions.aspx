<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_AssetPages_AssetpagesActions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<% if (Action == "addassetstate") { %>
<form id="frmAssetState" class="frmConfigPopup" autocomplete="off">
    <label style="width: 110px;">State name:</label>
    <input type="text" name="Statename" class="required stylish" style="width: 240px;" maxlength="100" />
    <br class="clear" />
</form>
<% } else if (Action == "addassetaction") { %>
<form id="frmAssetAction" class="frmConfigPopup" autocomplete="off">
    <label style="width: 110px;">Description:</label>
    <input type="text" name="Description" class="required stylish" style="width: 240px;" />
    <br class="clear" />
    <label style="width: 110px;">Action:</label>
    <input type="text" name="Action" class="stylish specialsigns" style="width: 240px;" />
    <br class="clear" />
    <label style="width: 110px;">Icon:</label>
    <select name="Icon" class="stylish"><% foreach (string icon in Icons) { %><option value="<%: icon %>"><%: icon %></option><% } %></select>
    <br class="clear" />
    <label style="width: 110px;">Sortorder:</label>
    <input type="text" name="Sortorder" class="required digits stylish" style="width: 40px;" value="1" />
    <br class="clear" />
    <label style="width: 110px;">&nbsp;</label>
    <input type="checkbox" name="enabled" id="actenabled" checked="checked" /><label for="actenabled">Enabled</label>
    <input type="checkbox" name="confirmation" id="actconfirmation" /><label for="actconfirmation">Confirmation</label>
    <input type="checkbox" name="advanced" id="actadvanced" /><label for="actadvanced">Advanced</label>
    <input type="checkbox" name="ishyperlink" id="actishyperlink" /><label for="actishyperlink">Hyperlink</label>
    <br class="clear" />
</form>
<% } else if (Action == "addtsysassetlinks") { %>
<form id="frmAssetLink" class="frmConfigPopup" autocomplete="off">
    <label style="width: 110px;">Vendor:</label>
    <input type="text" name="Vendor" class="required stylish" style="width: 240px;" />
    <br class="clear" />
    <label style="width: 110px;">Assetlink:</label>
    <input type="text" name="Assetlink" class="stylish specialsigns" style="width: 240px;" />
    <br class="clear" />
</form>
<% } %>
