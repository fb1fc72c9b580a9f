using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Models;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>
    /// The translations page's requests: the default language (get, change), switching a
    /// language on or off, the texts of a language with their translations (getTranslation),
    /// and a changed translation (the translation table's edit, "Key" and "translation").
    /// The language is named by its code (selectedLanguageCode).
    /// </summary>
    public static class TranslationActions
    {
        private const string DefaultLanguageKey = "LS.DefaultLanguage";

        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            HttpResponse response = page.Response;
            LanguageModel language = TranslationController.GetAllLanguages().Values
                .FirstOrDefault(l => string.Equals(l.Code, request["selectedLanguageCode"], StringComparison.OrdinalIgnoreCase));
            switch (request["action"])
            {
                case "getDefaultLanguage":
                    response.Write(JsonConvert.SerializeObject(page.Application[DefaultLanguageKey] as LanguageModel ?? TranslationController.GetDefaultLanguage()));
                    return;
                case "updateDefaultLanguage":
                    if (language != null && language.Enabled)
                    {
                        page.Application[DefaultLanguageKey] = language;
                    }
                    response.Write(new JsReturnObject { Error = language == null || !language.Enabled, Emsg = language == null ? "Unknown language" : "" }.GetJson());
                    return;
                case "enableLanguage":
                    if (language != null && language.Id != Tr.DefaultLanguage)
                    {
                        language.Enabled = string.Equals(request["languageEnabled"], "true", StringComparison.OrdinalIgnoreCase);
                    }
                    response.Write(new JsReturnObject { Error = language == null, Emsg = language == null ? "Unknown language" : "" }.GetJson());
                    return;
                case "getTranslation":
                    if (language == null)
                    {
                        response.Write(new JsReturnObject { Error = true, Emsg = "Unknown language" }.GetJson());
                        return;
                    }
                    response.Write(JsonConvert.SerializeObject(Tr.GetTranslations(language.Id).OrderBy(t => t.Key, StringComparer.OrdinalIgnoreCase)
                        .Select(t => new { Key = t.Key, Value = t.Key, Translation = t.Value })));
                    return;
            }
            // The edited cell (translation) is not posted by name; its new value comes as "value".
            string translation = request["translation"] ?? request["value"];
            if (language != null && request["Key"] != null && translation != null)
            {
                General.ValidateCsrf();
                var translations = Tr.GetTranslations(language.Id);
                translations[request["Key"]] = translation;
                Tr.SetTranslations(language.Id, translations);
                var result = new JsReturnObject();
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(translation) });
                response.Write(result.GetJson());
            }
        }
    }
}
