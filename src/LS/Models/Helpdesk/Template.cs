using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A note template (htbltemplates) in its category (htbltemplatecategories).
    /// </summary>
    [Serializable]
    public class Template : TranslatedModel
    {
        public int TemplateID { get; set; }
        public string Message { get; set; }
        public int TemplateCategoryID { get; set; }
        public int TemplateTypeID { get; set; }

        /// <summary>
        /// The template's category (null until the templates are read with their categories).
        /// </summary>
        public TemplateCategory Category { get; set; }

        public Template Clone()
        {
            return (Template)CloneTranslated();
        }
    }
}
