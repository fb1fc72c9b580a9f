/*
 * Runs the configuration permission check, then passes the page's sender and event arguments to a
 * shared translation-actions loader.
 */
using System;

public partial class configuration_Translations_TranslationsActions : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.TranslationActions.Load(sender, e);
    }
}
