/*
 * Maps the Asset domain entity onto its database table for Entity Framework 6 code-first. Every
 * table, column and type name is fetched from the shared `yx` lookup by an integer key. Column
 * type names pass through `GetDbType` before reaching `HasColumnType`. The mapping fixes each
 * scalar property's nullability, length or precision and generation mode, then ties four child
 * collections to the asset through required foreign keys. Column types are expressed through a few
 * repeated keys, so properties that share a key share a column type.
 */
namespace PrineMex.DL.Mappings
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using PrineMex.DL;
    using PrineMex.Domain;
    using PrineMex.Utilities.BaseClasses;
    using q = PrineMex.DL.SqlQueries;
    /// <summary>
    /// Inheriting from `LsEntityTypeConfiguration` supplies the `GetDbType` helper used on every
    /// property; all configuration happens in the constructor.
    /// </summary>
    public class AssetMap : LsEntityTypeConfiguration<PrineMex.Domain.Asset>
    {
        /// <summary>
        /// Without an argument, the schema comes from a fixed lookup key and is forwarded to the
        /// schema-taking constructor, so both constructors produce the same mapping apart from the
        /// schema.
        /// </summary>
        public AssetMap() : 
                this(q.yx(544606364))
        {
        }
        
        public AssetMap(string schema)
        {
            // The schema argument is passed with the table name, so one mapping can target the
            // same table under different schemas.
            this.ToTable(q.yx(544614979), schema);
            this.HasKey(a => a.Id);
            // With the Identity option, Entity Framework omits `Id` from inserts and reads back
            // the value the database generates, so a new Asset's `Id` is only meaningful after
            // SaveChanges.
            this.Property(a => a.Id).HasColumnName(q.yx(544606867)).HasColumnType(this.GetDbType(q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // With Entity Framework's default validation, a string longer than its maximum fails
            // on SaveChanges; a 151-character `AssetUnique`, for example, is rejected before any
            // SQL runs.
            this.Property(a => a.AssetUnique).HasColumnName(q.yx(544614995)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(150));
            this.Property(a => a.Domain).HasColumnName(q.yx(544615013)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(150));
            this.Property(a => a.Username).HasColumnName(q.yx(544605596)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(150));
            this.Property(a => a.Userdomain).HasColumnName(q.yx(544605613)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(150));
            this.Property(a => a.FQDN).HasColumnName(q.yx(544615024)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(512));
            // `IsUnicode(false)` requests a non-Unicode column; `IPAddress`, `OScode` and `Mac`
            // are the only properties mapped this way.
            this.Property(a => a.IPAddress).HasColumnName(q.yx(544615037)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().IsUnicode(new System.Nullable<bool>(false)).HasMaxLength(new System.Nullable<int>(100));
            // Precision 18 with scale 0 holds whole numbers of up to 18 digits, at most
            // 999,999,999,999,999,999; the other numeric columns of this kind use the same
            // setting.
            this.Property(a => a.IPNumeric).HasColumnName(q.yx(544615821)).HasColumnType(this.GetDbType(q.yx(544635822))).IsOptional().HasPrecision(((byte)(18)), ((byte)(0)));
            this.Property(a => a.SiteID).HasColumnName(q.yx(544615837)).HasColumnType(this.GetDbType(q.yx(544635822))).IsOptional().HasPrecision(((byte)(18)), ((byte)(0)));
            this.Property(a => a.Scanserver).HasColumnName(q.yx(544615848)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(150));
            this.Property(a => a.OScode).HasColumnName(q.yx(544615867)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().IsUnicode(new System.Nullable<bool>(false)).HasMaxLength(new System.Nullable<int>(20));
            this.Property(a => a.SP).HasColumnName(q.yx(544615878)).HasColumnType(this.GetDbType(q.yx(544635822))).IsOptional().HasPrecision(((byte)(18)), ((byte)(0)));
            this.Property(a => a.Description).HasColumnName(q.yx(544606211)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(500));
            // The lock flags, `Descriptionlock`, `AssetTypeLock` and `AssetNameLock`, share one
            // column-type key with `ManualMAC`.
            this.Property(a => a.Descriptionlock).HasColumnName(q.yx(544615889)).HasColumnType(this.GetDbType(q.yx(544634903))).IsOptional();
            // `Assettype` is required with no length, so it is a non-null value property mapped
            // with the same type key as `Id`.
            this.Property(a => a.Assettype).HasColumnName(q.yx(544615911)).HasColumnType(this.GetDbType(q.yx(544635132))).IsRequired();
            this.Property(a => a.AssetTypeLock).HasColumnName(q.yx(544615927)).HasColumnType(this.GetDbType(q.yx(544634903))).IsOptional();
            // `AssetName` is the only required string column, so saving an asset with a null name
            // fails validation.
            this.Property(a => a.AssetName).HasColumnName(q.yx(544615691)).HasColumnType(this.GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(new System.Nullable<int>(200));
            this.Property(a => a.AssetNameLock).HasColumnName(q.yx(544615707)).HasColumnType(this.GetDbType(q.yx(544634903))).IsOptional();
            this.Property(a => a.Mac).HasColumnName(q.yx(544614969)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().IsUnicode(new System.Nullable<bool>(false)).HasMaxLength(new System.Nullable<int>(20));
            // Every timestamp column, from `Firstseen` through `LastAssetRadarScan`, uses this one
            // type key and, except `LastChanged`, is nullable.
            this.Property(a => a.Firstseen).HasColumnName(q.yx(544615727)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.Lastseen).HasColumnName(q.yx(544615743)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.Lasttried).HasColumnName(q.yx(544615756)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.Lasttriggered).HasColumnName(q.yx(544615772)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastScheduled).HasColumnName(q.yx(544615792)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastActiveScan).HasColumnName(q.yx(544608649)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastIPScan).HasColumnName(q.yx(544615556)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastLsPush).HasColumnName(q.yx(544615575)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastSaved).HasColumnName(q.yx(544615590)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastPerformanceScan).HasColumnName(q.yx(544615606)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.Uptime).HasColumnName(q.yx(544615632)).HasColumnType(this.GetDbType(q.yx(544635822))).IsOptional().HasPrecision(((byte)(18)), ((byte)(0)));
            this.Property(a => a.Memory).HasColumnName(q.yx(544615647)).HasColumnType(this.GetDbType(q.yx(544635822))).IsOptional().HasPrecision(((byte)(18)), ((byte)(0)));
            this.Property(a => a.NrProcessors).HasColumnName(q.yx(544615658)).HasColumnType(this.GetDbType(q.yx(544635822))).IsOptional().HasPrecision(((byte)(18)), ((byte)(0)));
            this.Property(a => a.Processor).HasColumnName(q.yx(544615679)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(255));
            this.Property(a => a.ServiceVersion).HasColumnName(q.yx(544615439)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(50));
            this.Property(a => a.LsPushVersion).HasColumnName(q.yx(544615458)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(50));
            this.Property(a => a.lastWorkgroupScan).HasColumnName(q.yx(544615478)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            // `LocationID` and `ScannedBy` are required and share the integer-style key used by
            // `Id`, while `HostType` with the same key stays optional.
            this.Property(a => a.LocationID).HasColumnName(q.yx(544615502)).HasColumnType(this.GetDbType(q.yx(544635132))).IsRequired();
            this.Property(a => a.ManualMAC).HasColumnName(q.yx(544615521)).HasColumnType(this.GetDbType(q.yx(544634903))).IsRequired();
            // With the Computed option, Entity Framework never writes `LastChanged` on insert or
            // update but re-reads it from the database after each save, so values set in code are
            // discarded.
            this.Property(a => a.LastChanged).HasColumnName(q.yx(544607060)).HasColumnType(this.GetDbType(q.yx(544635709))).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Computed);
            this.Property(a => a.LastLsFallBack).HasColumnName(q.yx(544615537)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.BuildNumber).HasColumnName(q.yx(544616324)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(20));
            this.Property(a => a.Version).HasColumnName(q.yx(544605520)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(20));
            this.Property(a => a.LsAgentVersion).HasColumnName(q.yx(544616342)).HasColumnType(this.GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(50));
            this.Property(a => a.LastLsAgent).HasColumnName(q.yx(544616365)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastSccmScan).HasColumnName(q.yx(544616383)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.LastAssetRadarScan).HasColumnName(q.yx(544616400)).HasColumnType(this.GetDbType(q.yx(544635709))).IsOptional();
            this.Property(a => a.HostType).HasColumnName(q.yx(544616427)).HasColumnType(this.GetDbType(q.yx(544635132))).IsOptional();
            this.Property(a => a.ScannedBy).HasColumnName(q.yx(544616442)).HasColumnType(this.GetDbType(q.yx(544635132))).IsRequired();
            // `GetDbType` is called here without `this`, which resolves to the same inherited
            // helper; calling `HasMaxLength` before `IsOptional` gives the same result as the
            // reverse order.
            this.Property(a => a.CloudId).HasColumnName(q.yx(544610391)).HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(new System.Nullable<int>(128)).IsOptional();
            // Each relationship is one-to-many with no navigation back from the child.
            // `WithRequired` makes the child's foreign key non-nullable, so a child row cannot
            // exist without its asset.
            this.HasMany(a => a.SnmpInfos).WithRequired().HasForeignKey(a => a.AssetID);
            this.HasMany(a => a.AssetMacAddresses).WithRequired().HasForeignKey(a => a.AssetID);
            // The operating-system collection uses a foreign key property spelled `AssetId`,
            // unlike the `AssetID` used by the other three collections; each call must name the
            // property exactly as it is declared on its own child type.
            this.HasMany(a => a.Operatingsystems).WithRequired().HasForeignKey(a => a.AssetId);
            this.HasMany(a => a.AssetCustom).WithRequired().HasForeignKey(a => a.AssetID);
        }
    }
}
