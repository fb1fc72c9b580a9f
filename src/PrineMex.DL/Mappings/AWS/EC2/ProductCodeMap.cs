using System.Data.Entity;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    /// <summary>
    /// Product Code Map
    /// </summary>
    /// <seealso cref="PrineMex.DL.LsEntityTypeConfiguration&lt;PrineMex.Domain.AWS.EC2.ProductCode&gt;" />
    public class ProductCodeMap : LsEntityTypeConfiguration<ProductCode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductCodeMap"/> class.
        /// </summary>
        public ProductCodeMap()
            : this(Schemas.SchemaName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductCodeMap"/> class.
        /// </summary>
        /// <param name="schema">The schema name.</param>
        public ProductCodeMap(string schema)
        {
            this.ToTable("core_productcode", schema);

            this.HasKey(a => a.Id);

            // Unlike the other maps, Id is not marked as an identity column here, so the database
            // is not told to generate it and the value set on the entity is the one written.
            this.Property(a => a.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired();
            // The column is named "awsid" while the property is AwsInstanceId; queries and
            // migrations must use the column name.
            this.Property(a => a.AwsInstanceId).HasColumnName("awsid").HasColumnType(GetDbType("int")).IsRequired();
            this.Property(a => a.ProductCodeId).HasColumnName("productcodeid").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50).IsRequired();
            // Only the type may be null; ProductCodeId is required and capped at 50 characters.
            this.Property(a => a.ProductCodeType).HasColumnName("type").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50).IsOptional();
            this.Property(a => a.LastChanged).HasColumnName("lastchanged").HasColumnType(GetDbType("datetime2")).IsRequired();
        }
    }
}
