/*
 * Maps the pool restriction entity onto its table for Entity Framework, as key/value rows with a
 * database-generated identity key, each tied to a pool through a required PoolId.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Citrix;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Utilities;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixPoolRestrictionMap : LsEntityTypeConfiguration<CitrixPoolRestriction>
    {
        public CitrixPoolRestrictionMap() : this(Sysobjects.DEFAULT_SCHEMA)
        {
        }
        public CitrixPoolRestrictionMap(string schema)
        {
            ToTable(Sysobjects.CITRIX_POOL_RESTRICTION, schema);
            HasKey(x => x.RestrictionId);
            Property(x => x.RestrictionId).HasColumnName(Column.RESTRICTION_ID).HasColumnType(GetDbType(DataTypeNames.INT)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Only the PoolId column is mapped; no relationship or cascade rule to a pool entity
            // is configured in this class.
            Property(x => x.PoolId).HasColumnName(Column.POOL_ID).HasColumnType(GetDbType(DataTypeNames.INT)).IsRequired();
            Property(x => x.Key).HasColumnName(Column.KEY).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsRequired().HasMaxLength(150);
            // Unlike Key, Value may be null; both hold at most 150 characters.
            Property(x => x.Value).HasColumnName(Column.VALUE).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsOptional().HasMaxLength(150);
        }
    }
}
