namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetTypesFieldsConnectionMap: a field that belongs to an asset type.
    /// </summary>
    public class AssetTypesFieldsConnection
    {
        public int Id { get; set; }

        public int AssetTypeId { get; set; }

        public int FieldId { get; set; }

        public virtual Field Field { get; set; }
    }
}
