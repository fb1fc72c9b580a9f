using System.Data.Entity.ModelConfiguration.Configuration;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Renames the foreign key column of an independent association: the column EF would name
    /// after the navigation (e.g. "Scanserver_Id") is stored as the given column.
    /// </summary>
    public class AssociationKeyMapping
    {
        private readonly ForeignKeyAssociationMappingConfiguration _configuration;
        private readonly string _columnName;

        public AssociationKeyMapping(ForeignKeyAssociationMappingConfiguration configuration, string navigationKeyName, string columnName)
        {
            _configuration = configuration;
            this.NavigationKeyName = navigationKeyName;
            _columnName = columnName;
        }

        /// <summary>
        /// The key name EF gives the association by convention.
        /// </summary>
        public string NavigationKeyName { get; }

        /// <summary>
        /// Maps the navigation's key to the column.
        /// </summary>
        public ForeignKeyAssociationMappingConfiguration IsNavigationKey()
        {
            return _configuration.MapKey(_columnName);
        }
    }
}
