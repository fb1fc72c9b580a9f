/*
 * Maps IpExclude rows, which hold an IP address and a server name plus an optional comment,
 * exclusion reason id and cloud id. Unlike AssetTypeExcludeMap, this map configures no
 * relationship, so AssetExclusionReasonId is set up here only as a nullable int column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class IpExcludeMap : LsEntityTypeConfiguration<IpExclude>
    {
        public IpExcludeMap()
            : this(Table.Schema)
        {
        }

        public IpExcludeMap(string schema)
        {
            this.ToTable(Table.IpExclude, schema);
            this.HasKey(e => e.Id);
            this.Property(e => e.Id).HasColumnName(Column.Id).IsRequired()
                .HasColumnType(this.GetDbType(DataType.Int))
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The IP address is required. It uses the bounded NVarchar type with a limit of 50
            // characters, which is long enough for the 45-character maximum of an IPv6 address in
            // text form.
            this.Property(e => e.IpAddress).HasColumnName(Column.IpAddress).IsRequired()
                .HasColumnType(this.GetDbType(DataType.NVarchar)).HasMaxLength(50);
            this.Property(e => e.Comment).HasColumnName(Column.Comment).IsOptional()
                .HasColumnType(this.GetDbType(DataType.NVarcharMax)).HasMaxLength(150);
            // The server name is required and limited to 60 characters, the same as in
            // AssetTypeExcludeMap.
            this.Property(e => e.ServerName).HasColumnName(Column.ServerName).IsRequired()
                .HasColumnType(this.GetDbType(DataType.NVarcharMax)).HasMaxLength(60);
            this.Property(e => e.AssetExclusionReasonId)
                .HasColumnName(Column.AssetExclusionReasonId)
                .IsOptional()
                .HasColumnType(this.GetDbType(DataType.Int));
            // The cloud id is optional, with the same 128-character limit used for asset type
            // exclusions.
            this.Property(e => e.CloudId).HasColumnName(Column.CloudId)
                .IsOptional()
                .HasColumnType(this.GetDbType(DataType.NVarcharMax)).HasMaxLength(128);
        }
    }
}
