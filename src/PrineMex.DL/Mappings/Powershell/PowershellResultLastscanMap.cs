/*
 * Maps PowershellResultLastscan to its table in the given schema, or in dbo by default. The table
 * has a database-generated key and columns tying a scan record to an asset and a definition.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Powershell;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellResultLastscanMap : LsEntityTypeConfiguration<PowershellResultLastscan>
    {
        public PowershellResultLastscanMap()
            : this("dbo")
        {
        }

        public PowershellResultLastscanMap(string schema)
        {
            ToTable("PowershellResultLastscan", schema);
            HasKey(x => x.LastscanId);
            Property(x => x.LastscanId).HasColumnName("LastscanID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PowershellDefinitionId).HasColumnName("PowershellDefintionID").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.AssetId).HasColumnName("AssetID").HasColumnType(GetDbType("int")).IsRequired();
            // Scantime is stored as a SQL float, so the property holds a double-precision number.
            Property(x => x.Scantime).HasColumnName("Scantime").HasColumnType(GetDbType("float")).IsRequired();
            // Because Lasttime is Computed, Entity Framework never writes it and reads it back
            // from the database after each insert or update, so a value set in code is not saved.
            Property(x => x.Lasttime).HasColumnName("Lasttime").HasColumnType(GetDbType("smalldatetime")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
        }
    }
}
