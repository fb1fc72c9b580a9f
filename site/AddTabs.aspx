<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<script runat="server">
    // The dashboard's "Add New Tab" dialog (StandardDialog loads it with isLoad=true and posts its form here): the
    // posted tab is added by WidgetHandler.AddTabs, whose answer, the new tab's id, the dialog opens.
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewReports);
        if (Request.HttpMethod == "POST")
        {
            LS.WS.WidgetHandler.AddTabs(Context);
            Response.End();
        }
    }
</script>
<form id="frmaddtab" action="post">
    <div>
        <label for="tabname">Tab name:</label>
        <input type="text" id="tabname" name="tabname" class="required" maxlength="255" required="required" />
    </div>
</form>
