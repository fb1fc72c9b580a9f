namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public partial class AdComputerMap
    {
        private const string COLUMN_AD_OBJECT_ID = "AdObjectId";
        private const string COLUMN_ASSET_ID = "AssetId";
        private const string COLUMN_ID = "Id";
        private const string COLUMN_OU = "Ou";
        private const string DB_SCHEMA = "dbo";
        private const string TABLE_COMPUTER = "tblADComputers";
    }
}
