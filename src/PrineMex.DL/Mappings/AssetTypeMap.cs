/*
 * Maps asset types to their table in the given schema: the key, column names, database types and
 * length limits, plus the one-to-many link to their field connections. The parameterless
 * constructor only supplies the master schema to the schema constructor, which does all the
 * mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class AssetTypeMap : LsEntityTypeConfiguration<AssetType>
    {
        public AssetTypeMap()
            : this(DbSchemaNames.Master)
        {
        }

        public AssetTypeMap(string schema)
        {
            ToTable(DbTableNames.MasterAssetTypes, schema);
            HasKey(t => t.Id);

            // With DatabaseGeneratedOption.None the database supplies no key, so each new asset
            // type needs its Id set before it is saved.
            Property(t => t.Id)
                .HasColumnName(DbColumns.M_AssetTypes_Id)
                .HasColumnType(GetDbType(DbDataTypes.Integer))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(t => t.AssetTypename)
                .HasColumnName(DbColumns.M_AssetTypes_Assettypename)
                .HasColumnType(GetDbType(DbDataTypes.String))
                .IsRequired()
                .HasMaxLength(100);

            // Unlike the name, the three icon columns have no IsRequired and may stay empty.
            Property(t => t.AssetTypeIcon10)
                .HasColumnName(DbColumns.M_AssetTypes_AssetTypeIcon10)
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(250);

            Property(t => t.AssetTypeIcon16)
                .HasColumnName(DbColumns.M_AssetTypes_AssetTypeIcon16)
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(250);

            Property(t => t.AssetTypeIcon48)
                .HasColumnName(DbColumns.M_AssetTypes_AssetTypeIcon48)
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(250);

            Property(t => t.LastChanged)
                .HasColumnName(DbColumns.M_AssetTypes_LastChanged)
                .HasColumnType(GetDbType(DbDataTypes.LongDate))
                .IsRequired();

            // Each field connection must carry an AssetTypeId; no navigation back to the asset
            // type is configured on the connection side.
            HasMany(t => t.AssetTypesFieldsConnections).WithRequired().HasForeignKey(t => t.AssetTypeId);
        }
    }
}
