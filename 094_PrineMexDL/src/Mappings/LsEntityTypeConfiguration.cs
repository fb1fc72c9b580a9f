using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings
{
    public class LsEntityTypeConfiguration<TEntityType> : EntityTypeConfiguration<TEntityType>
        where TEntityType : class
    {
        /// <summary>
        /// Returns the input unchanged, so every map's column type is exactly the resource type
        /// name it passes in.
        /// </summary>
        protected string GetDbType(string input)
        {
            string output = input;

            return output;
        }
    }
}
