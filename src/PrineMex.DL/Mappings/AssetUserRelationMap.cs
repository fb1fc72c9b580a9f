/*
 * Maps links between assets and users to their table in the given schema: the key, column names,
 * types, length limits and which columns may be null, plus the optional link to an asset. The
 * parameterless constructor supplies the master schema, and the schema constructor does all the
 * mapping. Only Id, Lastchanged and IsLocalUser are required; every other column accepts null.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class AssetUserRelationMap : LsEntityTypeConfiguration<AssetUserRelation>
    {
        public AssetUserRelationMap()
            : this(DbSchemaNames.Master)
        {
        }

        public AssetUserRelationMap(string schema)
        {
            ToTable(DbTableNames.AssetUserRelations, schema);
            HasKey(t => t.Id);

            // Identity means the database generates the key on insert, so new relations are saved
            // without setting Id and Entity Framework reads the generated value back.
            Property(t => t.Id)
                .HasColumnName(DbColumns.AssetUserRelations_Id)
                .IsRequired()
                .HasColumnType(GetDbType(DbDataTypes.Integer))
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.Username)
                .HasColumnName(DbColumns.AssetUserRelations_Username)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(150);

            Property(t => t.Userdomain)
                .HasColumnName(DbColumns.AssetUserRelations_Userdomain)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(150);

            // Optional because a relation need not belong to an asset; the relationship at the end
            // of the constructor uses this column as its foreign key.
            Property(t => t.AssetId)
                .HasColumnName(DbColumns.AssetUserRelations_AssetId)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.Integer));

            Property(t => t.Type)
                .HasColumnName(DbColumns.AssetUserRelations_Type)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.Integer));

            Property(t => t.Comments)
                .HasColumnName(DbColumns.AssetUserRelations_Comments)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(150);

            Property(t => t.Lastchanged)
                .HasColumnName(DbColumns.AssetUserRelations_LastChanged)
                .IsRequired()
                .HasColumnType(GetDbType(DbDataTypes.LongDate));

            // StartDate and EndDate are both optional, so a relation may have an open start, an
            // open end, or neither.
            Property(t => t.StartDate)
                .HasColumnName(DbColumns.AssetUserRelations_StartDate)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.LongDate));

            Property(t => t.EndDate)
                .HasColumnName(DbColumns.AssetUserRelations_EndDate)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.LongDate));

            // The OU column allows 500 characters, more than the 150 given to the other text
            // columns.
            Property(t => t.Ou)
                .HasColumnName(DbColumns.AssetUserRelations_OU)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(500);

            Property(t => t.AdObjectId)
                .HasColumnName(DbColumns.AssetUserRelations_AdObjectId)
                .IsOptional()
                .HasColumnType(GetDbType(DbDataTypes.Integer));

            Property(t => t.IsLocalUser)
                .HasColumnName(DbColumns.AssetUserRelations_IsLocalUser)
                .IsRequired()
                .HasColumnType(GetDbType(DbDataTypes.Boolean));

            // Deleting an asset also deletes its user relations through the cascade; relations
            // whose AssetId is null belong to no asset and are not touched.
            HasOptional(t => t.Asset)
                .WithMany(t => t.AssetUserRelations)
                .HasForeignKey(e => e.AssetId)
                .WillCascadeOnDelete();

        }
    }
}
