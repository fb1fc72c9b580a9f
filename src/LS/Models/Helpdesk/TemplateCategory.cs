using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A category of note templates (htbltemplatecategories).
    /// </summary>
    [Serializable]
    public class TemplateCategory : CachedModel
    {
        public int TemplateCategoryID { get; set; }
        public string Name { get; set; }

        public int TemplateCatergoryID
        {
            get { return TemplateCategoryID; }
            set { TemplateCategoryID = value; }
        }

        public TemplateCategory Clone()
        {
            return (TemplateCategory)CloneModel();
        }
    }
}
