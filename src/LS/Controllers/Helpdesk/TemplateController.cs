using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The note templates (htbltemplates).
    /// </summary>
    public static class TemplateController
    {
        public static Dictionary<int, Template> GetTemplates()
        {
            Dictionary<int, TemplateCategory> categories = TemplateCategoryController.GetTemplateCategories();
            Dictionary<int, Template> templates = ModelLoader.Load<Template>(DB.ExecuteDataset("SELECT * FROM htbltemplates ORDER BY name"), "Message=text", "TemplateCategoryID=categoryid").ToDictionary(t => t.TemplateID);
            foreach (Template template in templates.Values)
            {
                TemplateCategory category;
                template.Category = categories.TryGetValue(template.TemplateCategoryID, out category) ? category : new TemplateCategory { TemplateCategoryID = template.TemplateCategoryID, Name = "" };
            }
            return templates;
        }

        public static Dictionary<int, Template> GetCachedTemplates()
        {
            return GetTemplates();
        }

        /// <summary>
        /// Adds a template and gives its id.
        /// </summary>
        public static string AddTemplate(Templates template)
        {
            int id = HelpdeskCache.Insert("INSERT INTO htbltemplates (name, text, categoryid, templatetypeid) VALUES (@name, @text, @categoryid, @templatetypeid)",
                DB.NewDBParameter("@name", template.Name), DB.NewDBParameter("@text", template.Message ?? ""), DB.NewDBParameter("@categoryid", template.TemplateCategoryID),
                DB.NewDBParameter("@templatetypeid", template.TemplateTypeID));
            return id.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetTemplateCategory(Templates template)
        {
            DB.ExecuteNonQuery("UPDATE htbltemplates SET categoryid = @categoryid WHERE templateid = @templateid", DB.NewDBParameter("@categoryid", template.TemplateCategoryID), DB.NewDBParameter("@templateid", template.TemplateID));
        }
    }
}
