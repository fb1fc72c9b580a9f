/*
 * Maps the PowershellDefinition entity to its table for Entity Framework. It names each column and
 * gives its SQL type, nullability and length, and it wires the required asset type and the
 * collection of column definitions.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Powershell;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellDefinitionMap : LsEntityTypeConfiguration<PowershellDefinition>
    {
        /// <summary>
        /// The parameterless form falls back to the dbo schema; callers needing another schema pass
        /// it to the other constructor.
        /// </summary>
        public PowershellDefinitionMap()
            : this("dbo")
        {
        }

        public PowershellDefinitionMap(string schema)
        {
            ToTable("PowershellDefinition", schema);
            HasKey(x => x.PowershellDefinitionId);
            // With the Identity option the database assigns the key on insert, so Entity Framework
            // sends no value for it and reads the new key back.
            Property(x => x.PowershellDefinitionId).HasColumnName("PowershellDefintionID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.AssetTypeId).HasColumnName("AssetTypeID").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.CategoryId).HasColumnName("CategoryID").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.Name).HasColumnName("Name").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(150);
            Property(x => x.Content).HasColumnName("Content").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(4000);
            Property(x => x.Enabled).HasColumnName("Enabled").HasColumnType(GetDbType("bit")).IsRequired();
            Property(x => x.SystemDefault).HasColumnName("SystemDefault").HasColumnType(GetDbType("bit")).IsRequired();
            HasRequired(x => x.AssetType);
            // Each column definition must reference its parent definition through
            // PowershellDefinitionId, and no navigation property on the column definition leads
            // back to it.
            HasMany(x => x.PowershellColumnDefinitions).WithRequired().HasForeignKey(x => x.PowershellDefinitionId);
        }
    }
}
