namespace LS.Models
{
    /// <summary>
    /// An explanation block a page shows until the user closes it (InfoBlock.aspx, by id).
    /// </summary>
    public class InfoBlock
    {
        public int InfoBlockId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
