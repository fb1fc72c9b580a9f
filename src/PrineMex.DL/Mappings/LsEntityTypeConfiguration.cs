using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings
{
    public partial class LsEntityTypeConfiguration<TEntityType> : EntityTypeConfiguration<TEntityType>
        where TEntityType : class
    {
        /// <summary>
        /// Turns the type name a map passes in into the SQL Server column type; a name that
        /// stands for no known type gives null, so the column keeps the default type for its
        /// property.
        /// </summary>
        protected string GetDbType(string input)
        {
            return StoreTypeOf(input);
        }
    }
}
