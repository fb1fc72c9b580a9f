using System;
using System.Collections.Generic;
using System.Linq;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The categories of note templates (htbltemplatecategories).
    /// </summary>
    public static class TemplateCategoryController
    {
        public static Dictionary<int, TemplateCategory> GetTemplateCategories()
        {
            return ModelLoader.Load<TemplateCategory>(DB.ExecuteDataset("SELECT * FROM htbltemplatecategories ORDER BY name"), "TemplateCategoryID=categoryid").ToDictionary(c => c.TemplateCategoryID);
        }

        public static Dictionary<int, TemplateCategory> GetClonedCachedTemplateCategories()
        {
            return GetTemplateCategories();
        }

        /// <summary>
        /// The categories with the given name (case-insensitive).
        /// </summary>
        public static Dictionary<int, TemplateCategory> GetListFromName(string name)
        {
            return GetTemplateCategories().Where(c => string.Equals(c.Value.Name, name, StringComparison.OrdinalIgnoreCase)).ToDictionary(c => c.Key, c => c.Value);
        }

        /// <summary>
        /// Adds a category and gives its id.
        /// </summary>
        public static int AddTemplateCategory(string name)
        {
            return HelpdeskCache.Insert("INSERT INTO htbltemplatecategories (name) VALUES (@name)", DB.NewDBParameter("@name", name));
        }
    }
}
