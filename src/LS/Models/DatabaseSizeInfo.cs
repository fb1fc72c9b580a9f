namespace LS.Models
{
    /// <summary>
    /// How much of the database's room is used, in MB. Totalsize is the edition's size limit
    /// (0 when the edition has none); Barsize (0-100) and Barcolor draw the usage bar.
    /// </summary>
    public class DatabaseSizeInfo
    {
        public decimal Used { get; set; }
        public decimal Totalsize { get; set; }

        public decimal Free
        {
            get { return Totalsize > Used ? Totalsize - Used : 0; }
        }

        public int Barsize
        {
            get { return Totalsize <= 0 ? 0 : (int)System.Math.Min(100, System.Math.Round(Used * 100 / Totalsize)); }
        }

        public string Barcolor
        {
            get { return Barsize >= 90 ? "red" : Barsize >= 75 ? "orange" : "green"; }
        }
    }
}
