using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The rows of htblemailtemplates, cached by id.
    /// </summary>
    public static class EmailTemplateController
    {
        internal static object Load()
        {
            return ModelLoader.Load<EmailTemplate>(DB.ExecuteDataset("SELECT * FROM htblemailtemplates ORDER BY name")).ToDictionary(x => x.TemplateID);
        }

        public static Dictionary<int, EmailTemplate> GetClonedCachedEmailTemplates()
        {
            return HelpdeskCache.Clone<EmailTemplate>(CacheItem.EmailTemplates, x => x.Clone());
        }
    }
}
