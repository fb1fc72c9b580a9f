/*
 * Runs the configuration permission check first, then fills a public field with all languages,
 * keyed by integer, from the translation controller.
 */
using System;
using System.Collections.Generic;
using LS.Models;

public partial class configuration_Translations_Default : LS.NoViewStatePage
{
    public Dictionary<int, LanguageModel> Languages;

	protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);

        Languages = LS.Controllers.TranslationController.GetAllLanguages();
    }
}
