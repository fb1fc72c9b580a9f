namespace LS.Models.Helpdesk
{
    /// <summary>
    /// The values of a note template to add or change (TemplateController.AddTemplate,
    /// SetTemplateCategory).
    /// </summary>
    public class Templates
    {
        public int TemplateID { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public int TemplateCategoryID { get; set; }
        public int TemplateTypeID { get; set; }
    }
}
