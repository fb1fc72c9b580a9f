using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LS.Enums;
using LS.Extensions;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// The languages the console's texts can be shown in (one for each value of Enums.Language).
    /// </summary>
    public static class TranslationController
    {
        internal static object Load()
        {
            return Enum.GetValues(typeof(Enums.Language)).Cast<Enums.Language>().ToDictionary(l => (int)l, l => new LanguageModel { Id = (int)l, Name = l.GetDescription(), EnglishName = l.ToString(), Code = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.EnglishName == l.ToString()).Select(c => c.TwoLetterISOLanguageName).FirstOrDefault(), Enabled = true });
        }

        public static Dictionary<int, LanguageModel> GetAllLanguages()
        {
            return new Dictionary<int, LanguageModel>((Dictionary<int, LanguageModel>)(object)CacheController.GetFromCache(CacheItem.Languages));
        }

        /// <summary>
        /// The language the texts are written in (English).
        /// </summary>
        public static LanguageModel GetDefaultLanguage()
        {
            return GetAllLanguages()[Tr.DefaultLanguage];
        }
    }
}
