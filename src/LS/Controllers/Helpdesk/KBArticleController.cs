using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The knowledge base articles (htblknowledgebase) with their translations
    /// (htblknowledgebaseLang), cached by id.
    /// </summary>
    public static class KBArticleController
    {
        internal static object Load()
        {
            Dictionary<int, KBCategory> categories = HelpdeskCache.Get<KBCategory>(CacheItem.KbCategories);
            DataTable data = DB.ExecuteDataset("SELECT * FROM htblknowledgebase ORDER BY position, name");
            Dictionary<int, KBArticle> articles = ModelLoader.Load<KBArticle>(data, "KBArticleID=kbid").ToDictionary(a => a.KBArticleID);
            foreach (DataRow row in data.Rows)
            {
                KBCategory category;
                if (data.Columns.Contains("kbcategoryid") && row["kbcategoryid"] != DBNull.Value && categories.TryGetValue(Convert.ToInt32(row["kbcategoryid"]), out category))
                {
                    articles[Convert.ToInt32(row["kbid"])].Category = category;
                }
            }
            foreach (DataRow row in DB.ExecuteDataset("SELECT kbid, [language], name, message FROM htblknowledgebaseLang").Rows)
            {
                KBArticle article;
                if (articles.TryGetValue(Convert.ToInt32(row["kbid"]), out article))
                {
                    var language = (Enums.Language)Convert.ToInt32(row["language"]);
                    article.NameTranslations[language] = Convert.ToString(row["name"]);
                    article.MessageTranslations[language] = Convert.ToString(row["message"]);
                }
            }
            foreach (KBArticle article in articles.Values.Where(a => a.Category == null))
            {
                article.Category = new KBCategory();
            }
            return articles;
        }

        public static Dictionary<int, KBArticle> GetClonedCachedArticles()
        {
            return HelpdeskCache.Clone<KBArticle>(CacheItem.KbArticles, a => a.Clone());
        }

        /// <summary>
        /// A copy of the article; null when there is none.
        /// </summary>
        public static KBArticle GetCachedArticle(int articleId)
        {
            return HelpdeskCache.GetOne<KBArticle>(CacheItem.KbArticles, articleId, a => a.Clone());
        }
    }
}
