namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public partial class AdDomainOuMap
    {
        private const string COLUMN_AD_DOMAIN_ID = "AdDomainId";
        private const string COLUMN_ID = "Id";
        private const string COLUMN_OU = "Ou";
        private const string DB_SCHEMA = "dbo";
        private const string TABLE_ADDOMAINOU = "AdDomainOu";
    }
}
