using System.Data.Entity.ModelConfiguration.Configuration;

namespace PrineMex.DL.Mappings
{
    public static class ForeignKeyAssociationMappingExtensions
    {
        /// <summary>
        /// Starts mapping the association key named navigationKeyName by convention to columnName.
        /// </summary>
        public static AssociationKeyMapping MapAssociation(this ForeignKeyAssociationMappingConfiguration configuration, string navigationKeyName, string columnName)
        {
            return new AssociationKeyMapping(configuration, navigationKeyName, columnName);
        }
    }
}
