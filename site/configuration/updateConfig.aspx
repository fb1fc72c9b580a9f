<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    // The licence page's "Automatically check for updates once a week." box (action=update, value=true|false): the
    // setting tsysconfig.updatecheck that the main master reads for its weekly update check.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageAssets);
    bool value;
    if (Request["action"] == "update" && bool.TryParse(Request["value"], out value))
    {
        LS.DB.ExecuteNonQuery("UPDATE tsysconfig SET updatecheck = @value", LS.DB.NewDBParameter("@value", value));
    } %>
