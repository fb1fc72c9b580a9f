namespace LS.Models
{
    /// <summary>
    /// A dashboard tab (tsysWebTabs): a user's own tab, or a global tab every user sees. Helpdesk
    /// tabs are the tabs of the helpdesk dashboard. Sortorder orders the tabs, global tabs first.
    /// </summary>
    public class WebTab
    {
        public int TabID { get; set; }
        public string TabName { get; set; }
        public int UserID { get; set; }
        public bool GlobalTabs { get; set; }
        public bool Helpdesk { get; set; }
        public int Sortorder { get; set; }
        public int TemplateID { get; set; }
    }
}
