/*
 * Configures how Entity Framework stores AssetError rows: the table, the key, and each column's
 * name, type, nullability and length. The parameterless constructor passes the default
 * Table.Schema to the schema constructor, which does all of the setup. The entity property Teller
 * is the primary key.
 */
using PrineMex.Utilities.BaseClasses;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings
{
    public class AssetErrorMap : LsEntityTypeConfiguration<AssetError>
    {
        public AssetErrorMap()
            : this(Table.Schema)
        {
        }

        public AssetErrorMap(string schema)
        {
            this.ToTable(Table.AssetError, schema);
            // Teller is stored in the Id column and marked as an identity, so the database assigns
            // it on insert and new entities need no value for it.
            this.HasKey(e => e.Teller);
            this.Property(e => e.Teller).HasColumnName(Column.Id).HasColumnType(this.GetDbType(DataType.Int)).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(e => e.AssetId).HasColumnName(Column.AssetId).HasColumnType(this.GetDbType(DataType.Int))
                .IsRequired();
            // The configuration name may be null, and the model allows at most 20 characters.
            this.Property(e => e.CFGname).HasColumnName(Column.Configuration).HasColumnType(this.GetDbType(DataType.NVarcharMax))
                .IsOptional().HasMaxLength(20);
            this.Property(e => e.Errortype).HasColumnName(Column.Type).HasColumnType(this.GetDbType(DataType.Int))
                .IsRequired();
            // The error message is optional and capped at 2000 characters. The error type above is
            // a required int.
            this.Property(e => e.ErrorText).HasColumnName(Column.Message).HasColumnType(this.GetDbType(DataType.NVarcharMax))
                .IsOptional().HasMaxLength(2000);

        }
    }
}
