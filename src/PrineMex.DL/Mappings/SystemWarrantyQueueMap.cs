/*
 * Maps the SystemWarrantyQueue entity to its table for Entity Framework, keyed on the asset id so
 * the queue holds at most one row per asset.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;
namespace PrineMex.DL.Mappings
{
    public class SystemWarrantyQueueMap : LsEntityTypeConfiguration<SystemWarrantyQueue>
    {
        public SystemWarrantyQueueMap() : this("dbo")
        {
        }
        public SystemWarrantyQueueMap(string schema)
        {
            ToTable("SystemWarrantyQueue", schema);
            HasKey(x => x.AssetId);
            // DatabaseGeneratedOption.None means the database assigns no value, so each insert
            // must set AssetId itself.
            Property(x => x.AssetId).HasColumnName("assetid").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.TimeStamp).HasColumnName("timestamp").HasColumnType(GetDbType("datetime")).IsRequired();
            Property(x => x.CloudId).HasColumnName("cloudid").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
        }
    }
}
