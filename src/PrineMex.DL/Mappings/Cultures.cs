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
        public const string CN_TERM_ATIZ = "_CN_TERM_ATIZ";
        public const string CN_TERM_EXFA = "_CN_TERM_EXFA";
        public const string CN_TERM_EXFS = "_CN_TERM_EXFS";
        public const string CN_TERM_EXFW = "_CN_TERM_EXFW";
        public const string CN_TERM_EXFX = "_CN_TERM_EXFX";
        public const string CN_TERM_EXGE = "_CN_TERM_EXGE";
        public const string CN_TERM_EXGS = "_CN_TERM_EXGS";
        public const string CN_TERM_EXGT = "_CN_TERM_EXGT";
        public const string CN_TERM_EXGU = "_CN_TERM_EXGU";
        public const string CN_TERM_EXGV = "_CN_TERM_EXGV";
        public const string CN_TERM_EXGW = "_CN_TERM_EXGW";
        public const string CN_TERM_EXHDO = "_CN_TERM_EXHDO";
        public const string CN_TERM_EXHJ = "_CN_TERM_EXHJ";
        public const string CN_TERM_EXHK = "_CN_TERM_EXHK";
        public const string CN_TERM_EXHS = "_CN_TERM_EXHS";
        public const string CN_TERM_EXHU = "_CN_TERM_EXHU";
        public const string CN_TERM_EXHZ = "_CN_TERM_EXHZ";
        public const string CN_TERM_EXPF = "_CN_TERM_EXPF";
        public const string CN_TERM_FAAZ = "_CN_TERM_FAAZ";
        public const string CN_TERM_FCRU = "_CN_TERM_FCRU";
        public const string CN_TERM_SDBO = "dbo";
        public const string CN_TERM_XUVR = "_CN_TERM_XUVR";
        public const string CN_TERM_YFZD = "_CN_TERM_YFZD";
    }
}
