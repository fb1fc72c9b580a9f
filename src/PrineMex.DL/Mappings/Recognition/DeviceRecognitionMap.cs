/*
 * Maps the DeviceRecognition entity to a table of the same name, one column per property, through
 * the fluent calls of the LsEntityTypeConfiguration base. The parameterless constructor passes
 * "dbo", and the other overload takes any schema. All mapping happens in that overload, so the
 * table, key and columns are fixed once an instance exists.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.Recognition;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.DL.Mappings.Recognition
{
    public class DeviceRecognitionMap : LsEntityTypeConfiguration<DeviceRecognition>
    {
        /// <summary>
        /// Defaults the schema to dbo; column setup runs only in the chained overload.
        /// </summary>
        public DeviceRecognitionMap() : this("dbo")
        {
        }

        public DeviceRecognitionMap(string schema)
        {
            ToTable("DeviceRecognition", schema);

            // Id is the only key and the database assigns it as an identity, so inserts should
            // leave it unset.
            HasKey(a => a.Id);
            Property(s => s.Id).
                HasColumnName("id").
                IsRequired().
                HasColumnType("int").
                HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // MacAddress is required and capped at 20 characters; a value over 20 characters
            // exceeds the declared column length.
            Property(s => s.MacAddress).
                HasColumnName("macAddress").
                IsRequired().
                HasColumnType("nvarchar").
                HasMaxLength(20);

            Property(s => s.RecognitionDate).
                HasColumnName("recognitionDate").
                IsRequired().
                HasColumnType("datetime");

            // Rank is declared optional, unlike the required id, MAC address, date and type
            // columns.
            Property(s => s.Rank).
                HasColumnName("rank").
                IsOptional().
                HasColumnType("int");

            // Each text column from here to the end is optional nvarchar of at most 64 characters,
            // except that Type below is a required number.
            Property(s => s.RecogType).
                HasColumnName("recogType").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            Property(s =>  s.MacVendor).
                HasColumnName("macVendor").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            Property(s => s.Model).
                HasColumnName("model").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            Property(s => s.OsName).
                HasColumnName("osName").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            Property(s => s.OsBuild).
                HasColumnName("osBuild").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            Property(s => s.OsVersion).
                HasColumnName("osVersion").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            Property(s => s.Brand).
                HasColumnName("brand").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            // Type is required and, unlike the other columns here, gets its SQL type from
            // GetDbType on int rather than from a literal type name.
            Property(s => s.Type).
                HasColumnName("type").
                IsRequired().
                HasColumnType(typeof(int).GetDbType());

            Property(s => s.TypeName).
                HasColumnName("typeName").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);

            Property(s => s.TypeGroupName).
                HasColumnName("typeGroupName").
                IsOptional().
                HasColumnType("nvarchar").
                HasMaxLength(64);
        }
    }
}
