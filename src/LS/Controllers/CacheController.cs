using System;
using System.Collections;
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
            return value;
        }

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
        public static object GetItemFromCache(CacheItem item, TranslationAttribute attribute, string id, object language)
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
            string propertyName = attribute == TranslationAttribute.COLORNAME ? "ColorName" : attribute.ToString();
            PropertyInfo property = entry.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return property == null ? null : property.GetValue(entry, null);
        }

        private static string Key(CacheItem item)
        {
            return "LS.CacheItem." + item;
        }
    }
}
