/*
 * Maps the pool patch entity onto its table for Entity Framework; each row describes one patch for
 * a pool, with name, description, size, version, after-apply guidance and an applied flag. The
 * parameterless constructor passes the default schema to the schema overload, which does all the
 * mapping.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Citrix;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Utilities;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixPoolPatchMap : LsEntityTypeConfiguration<CitrixPoolPatch>
    {
        public CitrixPoolPatchMap() : this(Sysobjects.DEFAULT_SCHEMA)
        {
        }
        public CitrixPoolPatchMap(string schema)
        {
            ToTable(Sysobjects.CITRIX_POOL_PATCH, schema);
            HasKey(x => x.PatchId);
            // PatchId is an identity key, so the database assigns it on insert and a value set on
            // the entity beforehand is not sent.
            Property(x => x.PatchId).HasColumnName(Column.PATCH_ID).HasColumnType(GetDbType(DataTypeNames.INT)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PoolId).HasColumnName(Column.POOL_ID).HasColumnType(GetDbType(DataTypeNames.INT)).IsRequired();
            Property(x => x.Name).HasColumnName(Column.NAME).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsRequired().HasMaxLength(150);
            Property(x => x.Description).HasColumnName(Column.DESCRIPTION).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsRequired().HasMaxLength(150);
            // Size is stored as a 64-bit integer, so sizes above the int range still fit.
            Property(x => x.Size).HasColumnName(Column.SIZE).HasColumnType(GetDbType(DataTypeNames.BIGINT)).IsRequired();
            Property(x => x.Version).HasColumnName(Column.VERSION).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsOptional().HasMaxLength(30);
            Property(x => x.AfterApplyGuidance).HasColumnName(Column.AFTER_APPLY_GUIDANCE).HasColumnType(GetDbType(DataTypeNames.NVARCHAR)).IsOptional().HasMaxLength(150);
            // Applied is optional, so a row can hold true, false or no value at all.
            Property(x => x.Applied).HasColumnName(Column.APPLIED).HasColumnType(GetDbType(DataTypeNames.BIT)).IsOptional();
        }
    }
}
