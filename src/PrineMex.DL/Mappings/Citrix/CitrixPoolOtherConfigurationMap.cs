/*
 * Maps the pool other-configuration entity onto its table for Entity Framework, as key/value rows
 * tied to a pool id, with a flag that marks custom fields. The constructor sets the table, the
 * primary key and each column's name, type, nullability and length.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Citrix;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Utilities;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixPoolOtherConfigurationMap : LsEntityTypeConfiguration<CitrixPoolOtherConfiguration>
    {
        /// <summary>
        /// Chains to the schema overload with the default schema, so all mapping is done in one
        /// constructor whichever one is called.
        /// </summary>
        public CitrixPoolOtherConfigurationMap() : this(Sysobjects.DEFAULT_SCHEMA)
        {
        }
        public CitrixPoolOtherConfigurationMap(string schema)
        {
            ToTable(Sysobjects.CITRIX_POOL_OTHER_CONFIGURATION, schema);
            HasKey(x => x.ConfigId);
            Property(x => x.ConfigId).HasColumnName(Column.CONFIG_ID).HasColumnType(GetDbType(DataTypeNames.INT)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PoolId).HasColumnName(Column.POOL_ID).HasColumnType(GetDbType(DataTypeNames.INT)).IsRequired();
            // Key is required and Value optional, both capped at 150 characters, which Entity
            // Framework checks when saving.
            Property(x => x.Key).HasColumnName(Column.KEY).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsRequired().HasMaxLength(150);
            Property(x => x.Value).HasColumnName(Column.VALUE).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsOptional().HasMaxLength(150);
            Property(x => x.IsCustomField).HasColumnName(Column.IS_CUSTOM_FIELD).HasColumnType(GetDbType(DataTypeNames.BIT)).IsRequired();
        }
    }
}
