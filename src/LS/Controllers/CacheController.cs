using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.Caching;
using LS.Enums;

namespace LS.Controllers
{
    /// <summary>
    /// The web console's application cache (HttpRuntime.Cache, one entry per CacheItem). The
    /// licence is read from the database the first time it is asked for.
    /// </summary>
    public static class CacheController
    {
        private static readonly object _loadLock = new object();

        public static dynamic GetFromCache(CacheItem item)
        {
            object value = HttpRuntime.Cache[Key(item)];
            if (value == null && item == CacheItem.License)
            {
                lock (_loadLock)
                {
                    value = HttpRuntime.Cache[Key(item)];
                    if (value == null)
                    {
                        value = License.Load();
                        SetCacheItem(item, value);
                    }
                }
            }
            Func<object> loader;
            if (value == null && Loaders.TryGetValue(item, out loader))
            {
                lock (_loadLock)
                {
                    value = HttpRuntime.Cache[Key(item)];
                    if (value == null)
                    {
                        value = loader();
                        SetCacheItem(item, value);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// The helpdesk tables kept in the cache, read from the database the first time they are
        /// asked for (and again after a change resets them). Several names stand for one table.
        /// </summary>
        private static readonly Dictionary<CacheItem, Func<object>> Loaders = new Dictionary<CacheItem, Func<object>>
        {
            { CacheItem.TicketType, Helpdesk.TicketTypeController.Load },
            { CacheItem.TICKET_TYPE, Helpdesk.TicketTypeController.Load },
            { CacheItem.HelpdeskType, Helpdesk.TicketTypeController.Load },
            { CacheItem.Ticketproperties, Helpdesk.TicketTypeController.Load },
            { CacheItem.HELPDESK_TICKETTYPETRANSLATIONCOLORNAME, Helpdesk.TicketTypeController.Load },
            { CacheItem.TicketState, Helpdesk.StateController.Load },
            { CacheItem.HelpdeskState, Helpdesk.StateController.Load },
            { CacheItem.Ticketstates, Helpdesk.StateController.Load },
            { CacheItem.TicketTeam, Helpdesk.TeamController.Load },
            { CacheItem.HelpdeskTeam, Helpdesk.TeamController.Load },
            { CacheItem.TicketPriority, Helpdesk.PriorityController.Load },
            { CacheItem.Shortcuts, Helpdesk.HDShortcutController.Load },
            { CacheItem.Languages, TranslationController.Load },
            { CacheItem.HelpdeskAgents, Helpdesk.AgentController.Load },
            { CacheItem.HelpdeskClients, Helpdesk.ClientController.Load },
            { CacheItem.HelpdeskSources, Helpdesk.HDSourceController.Load },
            { CacheItem.HelpdeskCustomFields, Helpdesk.HDCustomFieldController.Load },
            { CacheItem.HelpdeskEventTypes, Helpdesk.EventTypeController.Load },
            { CacheItem.KbCategories, Helpdesk.KBCategoryController.Load },
            { CacheItem.KbArticles, Helpdesk.KBArticleController.Load },
            { CacheItem.HelpdeskNews, Helpdesk.NewsController.Load },
            { CacheItem.EmailTemplates, Helpdesk.EmailTemplateController.Load },
            { CacheItem.AutomaticClosingRules, Helpdesk.AutomaticClosingRuleController.Load },
            { CacheItem.WebRoles, WebroleController.Load },
            { CacheItem.Permissions, WebroleController.LoadPermissions },
            { CacheItem.HelpdeskEvents, Helpdesk.EventController.Load },
            { CacheItem.HelpdeskReports, Helpdesk.HDReportController.Load },
            // The licence under its other names (CacheItem.License is read above).
            { CacheItem.CurrentLicense, License.Load },
            { CacheItem.CACHE_LICENSE, License.Load },
            { CacheItem.LicenseInfo, License.Load },
            { CacheItem.LicenseDetails, License.Load },
            { CacheItem.UserLicense, License.Load },
            { CacheItem.licence, License.Load },
            { CacheItem.license, License.Load }
        };

        public static void SetCacheItem(CacheItem item, object value)
        {
            if (value == null)
            {
                HttpRuntime.Cache.Remove(Key(item));
                return;
            }
            HttpRuntime.Cache.Insert(Key(item), value, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
        }

        /// <summary>
        /// One attribute (e.g. Color, Icon, Name) of the entry with the given id in a cached
        /// collection; Name is translated into the language when one is given. Null when the
        /// collection, the entry or the attribute is missing.
        /// </summary>
        public static object GetItemFromCache(CacheItem item, TranslationAttribute attribute, string id, object language = null)
        {
            IDictionary collection = GetFromCache(item) as IDictionary;
            if (collection == null)
            {
                return null;
            }
            object entry = null;
            foreach (DictionaryEntry candidate in collection)
            {
                if (string.Equals(Convert.ToString(candidate.Key), id, StringComparison.OrdinalIgnoreCase))
                {
                    entry = candidate.Value;
                    break;
                }
            }
            if (entry == null)
            {
                return null;
            }
            if (attribute == TranslationAttribute.Name && language != null)
            {
                MethodInfo translate = entry.GetType().GetMethod("GetNameTranslation");
                if (translate != null)
                {
                    ParameterInfo[] parameters = translate.GetParameters();
                    if (parameters.Length == 1)
                    {
                        return translate.Invoke(entry, new[] { Convert.ChangeType(language, parameters[0].ParameterType) });
                    }
                }
            }
            // An entry's background colour (a ticket state's label) is its Color.
            string propertyName = attribute == TranslationAttribute.COLORNAME ? "ColorName" : attribute == TranslationAttribute.BackgroundColor ? "Color" : attribute.ToString();
            PropertyInfo property = entry.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return property == null ? null : property.GetValue(entry, null);
        }

        private static string Key(CacheItem item)
        {
            return "LS.CacheItem." + item;
        }
    }
}
