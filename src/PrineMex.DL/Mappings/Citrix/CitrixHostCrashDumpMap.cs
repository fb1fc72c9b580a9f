/*
 * Maps the CitrixHostCrashDump entity onto the Citrix_HostCrashDump table. Each property gets a
 * column name, a column type from GetDbType and a required flag, with DumpId as the key.
 */
using PrineMex.Domain.Citrix;

using System.ComponentModel.DataAnnotations.Schema;


namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixHostCrashDumpMap: LsEntityTypeConfiguration<CitrixHostCrashDump>
    {        
        /// <summary>
        /// With no schema argument, the table is placed in the dbo schema.
        /// </summary>
        public CitrixHostCrashDumpMap() : this("dbo")
        { }

        public CitrixHostCrashDumpMap(string schema)
        {
            ToTable("Citrix_HostCrashDump", schema);
            HasKey<int>(t => t.DumpId);
            // The Identity option makes the database assign Dump_id on insert instead of taking it
            // from the entity.
            Property(c => c.DumpId).HasColumnName("Dump_id").HasColumnType(GetDbType<int>()).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(c => c.HostId).HasColumnName("Host_id").HasColumnType(GetDbType<int>()).IsRequired();
            Property(c => c.Size).HasColumnName("Size").HasColumnType(GetDbType<long>()).IsRequired();
            // Timestamp passes the type name datetime2 directly rather than a CLR type.
            Property(c => c.Timestamp).HasColumnName("Timestamp").HasColumnType(GetDbType("datetime2")).IsRequired();
        }
    }
}
