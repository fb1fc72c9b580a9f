/*
 * Configures how Entity Framework 6 stores the scale-set entity in one table. It sets the column
 * name, database type, nullability and length limit of each scalar, maps the nested disk-image
 * fields and fixes the key. The parameterless constructor forwards a fixed schema to the schema
 * constructor, which does all the mapping. Relationships to the child collections and the owning
 * asset are declared last, and Zones is left out of the model.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain;
using System.Data.Entity.ModelConfiguration.Configuration;

namespace PrineMex.DL.Mappings.Azure
{
    public class VirtualMachineScaleSetMap : LsEntityTypeConfiguration<VirtualMachineScaleSet>
    {
        /// <summary>
        /// Chains to the schema constructor, so both constructors produce the same mapping and
        /// differ only in schema.
        /// </summary>
        public VirtualMachineScaleSetMap() : this(q.yx(544606364))
        {
        }
        public VirtualMachineScaleSetMap(string schema)
        {
            // The table name and key come first, so every property configured below belongs to
            // this table in the given schema.
            ToTable(q.yx(544619082), schema);
            HasKey(t => t.Id);
            // Id is generated by the database on insert, so new rows are added with Id unset and
            // EF reads the assigned value back after saving.
            Property(t => t.Id).HasColumnName(q.yx(544612679)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.AssetId).HasColumnName(q.yx(544607417)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired();
            Property(t => t.ResourceGroupId).HasColumnName(q.yx(544613347)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired();
            // IsRequired makes the column NOT NULL. A value longer than 500 characters can't be
            // stored, so callers must keep Azure ids within that limit.
            Property(t => t.AzureId).HasColumnName(q.yx(544613372)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(500);
            Property(t => t.Name).HasColumnName(q.yx(544606302)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(255);
            // IsOptional allows null, so this and the following optional columns may stay empty
            // for partially scanned sets.
            Property(t => t.Region).HasColumnName(q.yx(544606918)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(50);
            Property(t => t.Sku).HasColumnName(q.yx(544619121)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            // Tags are kept as a single text column capped at 2000 characters rather than as a
            // separate table.
            Property(t => t.TagsInternal).HasColumnName(q.yx(544613130)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(2000);
            Property(t => t.ProvisioningState).HasColumnName(q.yx(544613143)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(50);
            Property(t => t.ComputerNamePrefix).HasColumnName(q.yx(544619131)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(50);
            Property(t => t.OsType).HasColumnName(q.yx(544612959)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(50);
            Property(t => t.UpgradeModel).HasColumnName(q.yx(544619922)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(50);
            Property(t => t.BootDiagnosticsStorageUri).HasColumnName(q.yx(544613167)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);

            Property(t => t.ZonesInternal).HasColumnName(q.yx(544613412)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            // These paths reach into DiskImage, so its four members become optional columns of
            // this same table rather than a separate table.
            Property(t => t.DiskImage.Offer).HasColumnName(q.yx(544612985)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            Property(t => t.DiskImage.Publisher).HasColumnName(q.yx(544613772)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            Property(t => t.DiskImage.Sku).HasColumnName(q.yx(544613799)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            Property(t => t.DiskImage.Version).HasColumnName(q.yx(544613816)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(25);
            // Capacity takes the same column type argument as Id, AssetId and ResourceGroupId.
            Property(t => t.Capacity).HasColumnName(q.yx(544619943)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired();
            // All seven flags are required and share one column type argument, so every row must
            // supply each of them explicitly.
            Property(t => t.IsManagedDiskEnabled).HasColumnName(q.yx(544613228)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(t => t.OverProvisionEnabled).HasColumnName(q.yx(544619956)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(t => t.IsManagedServiceIdentityEnabled).HasColumnName(q.yx(544613001)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(t => t.IsAcceleratedNetworkingEnabled).HasColumnName(q.yx(544614075)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(t => t.IsBootDiagnosticsEnabled).HasColumnName(q.yx(544613199)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(t => t.IsIpForwardingEnabled).HasColumnName(q.yx(544614110)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(t => t.IsSinglePlacementGroupEnabled).HasColumnName(q.yx(544619985)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            // Each collection is configured from this side only, and no inverse navigation or
            // foreign key is named here.
            HasMany(t => t.DataDisks);
            HasMany(t => t.Extensions);
            HasMany(t => t.Instances);
            HasMany(t => t.NetworkInterfaces);
            // A required Asset means a scale-set row can't be saved without its owning asset.
            HasRequired(t => t.Asset);
            // Zones gets no column; only ZonesInternal, mapped above, is persisted.
            Ignore(t => t.Zones);
        }
    }
}
