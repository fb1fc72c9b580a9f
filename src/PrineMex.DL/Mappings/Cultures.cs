namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps. The CN_NUM_ entries name SQL Server column types; the values of the
    /// CN_TERM_ table, column and type names are not in the tree, so each is a marker made from
    /// its name (a type marker leaves the column its default type, see GetDbType).
    /// </summary>
    public static class Cultures
    {
        public const string CN_NUM_BIGINT = "bigint";
        public const string CN_NUM_BIT = "bit";
        public const string CN_NUM_INT = "int";
        public const string CN_TERM_ATIZ = "#CN_TERM_ATIZ";
        public const string CN_TERM_EXFA = "#CN_TERM_EXFA";
        public const string CN_TERM_EXFS = "#CN_TERM_EXFS";
        public const string CN_TERM_EXFW = "#CN_TERM_EXFW";
        public const string CN_TERM_EXFX = "#CN_TERM_EXFX";
        public const string CN_TERM_EXGE = "#CN_TERM_EXGE";
        public const string CN_TERM_EXGS = "#CN_TERM_EXGS";
        public const string CN_TERM_EXGT = "#CN_TERM_EXGT";
        public const string CN_TERM_EXGU = "#CN_TERM_EXGU";
        public const string CN_TERM_EXGV = "#CN_TERM_EXGV";
        public const string CN_TERM_EXGW = "#CN_TERM_EXGW";
        public const string CN_TERM_EXHDO = "#CN_TERM_EXHDO";
        public const string CN_TERM_EXHJ = "#CN_TERM_EXHJ";
        public const string CN_TERM_EXHK = "#CN_TERM_EXHK";
        public const string CN_TERM_EXHS = "#CN_TERM_EXHS";
        public const string CN_TERM_EXHU = "#CN_TERM_EXHU";
        public const string CN_TERM_EXHZ = "#CN_TERM_EXHZ";
        public const string CN_TERM_EXPF = "#CN_TERM_EXPF";
        public const string CN_TERM_FAAZ = "#CN_TERM_FAAZ";
        public const string CN_TERM_FCRU = "#CN_TERM_FCRU";
        public const string CN_TERM_SDBO = "dbo";
        public const string CN_TERM_XUVR = "#CN_TERM_XUVR";
        public const string CN_TERM_YFZD = "#CN_TERM_YFZD";
    }
}
