namespace LS.Models
{
    /// <summary>
    /// A page of a long list: its number (from 1), its size and the number of rows in the whole
    /// list.
    /// </summary>
    public class PageInfo
    {
        public PageInfo(int page, int rowsPerPage)
        {
            Page = page;
            RowsPerPage = rowsPerPage;
        }

        public int Page { get; set; }
        public int RowsPerPage { get; set; }
        public int TotalRows { get; set; }
    }
}
