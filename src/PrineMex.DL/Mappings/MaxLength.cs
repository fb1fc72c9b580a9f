namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class MaxLength
    {
        public const int Fifty = 50;
        public const int Hundered = 100;
        public const int Twenty = 20;
        public const int TwoHundredAndFiftyFive = 255;
    }
}
