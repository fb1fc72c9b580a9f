/*
 * Maps EchoAsset entities to the "EchoAssets" table, in "dbo" unless a schema is passed. It sets
 * the GUID key, the required status, group and timestamp columns, and the optional text, deletion
 * and asset-number columns. It also declares an optional link to an Asset.
 */
#region
using PrineMex.Domain.Echo;
#endregion

namespace PrineMex.DL.Mappings.Echo
{
    public class EchoAssetMap : LsEntityTypeConfiguration<EchoAsset>
    {
        public EchoAssetMap() : this("dbo") { }

        public EchoAssetMap(string schema)
        {
            ToTable("EchoAssets", schema);
            HasKey(w => w.Id);

            // The key is a GUID stored in the column "ID".
            Property(w => w.Id)
                .HasColumnName("ID")
                .HasColumnType(GetDbType(DbTypes.Uniqueidentifier))
                .IsRequired();

            Property(w => w.Status)
                .HasColumnName("Status")
                .HasColumnType(GetDbType(DbTypes.Int))
                .IsRequired();

            // ComputerUnique is nullable text capped at 500 characters.
            Property(w => w.ComputerUnique)
                .HasColumnName("ComputerUnique")
                .HasColumnType(GetDbType(DbTypes.Text))
                .IsOptional()
                .HasMaxLength(500);

            Property(w => w.Created)
                .HasColumnName("Created")
                .HasColumnType(GetDbType(DbTypes.Datetime))
                .IsRequired();

            Property(w => w.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType(GetDbType(DbTypes.Datetime))
                .IsRequired();

            // The property name differs from its column, which is "Deleted".
            Property(w => w.DeletedDate)
                .HasColumnName("Deleted")
                .HasColumnType(GetDbType(DbTypes.Datetime))
                .IsOptional();

            // The property is stored as "GroupID", the same column name that EchoGroupMap gives to
            // a group's key. It is required, so every row carries a group GUID.
            Property(w => w.EchoGroupID)
                .HasColumnName("GroupID")
                .HasColumnType(GetDbType(DbTypes.Uniqueidentifier))
                .IsRequired();

            Property(w => w.AssetID)
                .HasColumnName("AssetID")
                .HasColumnType(GetDbType(DbTypes.Int))
                .IsOptional();

            // Asset is optional, so an echo asset row may exist without one.
            HasOptional(w => w.Asset);
        }
    }
}
