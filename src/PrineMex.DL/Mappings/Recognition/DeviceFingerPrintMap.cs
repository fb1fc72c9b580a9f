/*
 * Maps the DeviceFingerPrint entity onto the device_fingerprint table for Entity Framework, naming
 * each column, its database type through GetDbType and whether it is required. The parameterless
 * constructor passes the Recognition schema name to the constructor that does the mapping.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

using PrineMex.Domain.Recognition;


namespace PrineMex.DL.Mappings.Recognition
{
    public class DeviceFingerPrintMap : LsEntityTypeConfiguration<DeviceFingerPrint>
    {
        public DeviceFingerPrintMap()
            : this(LsDBSchemaNames.Recognition)
        {
        }

        public DeviceFingerPrintMap(string schema)
        {
            this.ToTable("device_fingerprint", schema);
            // Id is the key, and the Identity option means the database assigns its value on
            // insert.
            this.HasKey(t => t.Id);

            Property(t => t.Id)
                .HasColumnName("id")
                .IsRequired()
                .HasColumnType(GetDbType("int"))
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // The mac column is char, and the max length of 20 caps the stored value.
            Property(t => t.MacAddress)
                .HasColumnName("mac")
                .IsRequired()
                .HasColumnType(GetDbType("char"))
                .HasMaxLength(20);

            Property(t => t.Protocol)
                .HasColumnName("protocol")
                .IsRequired()
                .HasColumnType(GetDbType("int"));


            Property(t => t.MessageType)
                .HasColumnName("message_type")
                .IsRequired()
                .HasColumnType(GetDbType("int"));

            // IsMaxLength removes any length limit on the data column.
            Property(t => t.DataInternal)
                .HasColumnName("data")
                .HasColumnType(GetDbType("char"))
                .IsRequired()
                .IsMaxLength();

            // Data gets no column, so only the value held in DataInternal is saved and loaded.
            Ignore(t => t.Data);

            Property(t => t.IsDirty)
                .HasColumnName("isdirty")
                .HasColumnType(GetDbType("bool"))
                .IsRequired();

            Property(t => t.LastChanged)
                .HasColumnName("lastchanged")
                .HasColumnType(GetDbType("datetime"))
                .IsRequired();
        }
    }
}
