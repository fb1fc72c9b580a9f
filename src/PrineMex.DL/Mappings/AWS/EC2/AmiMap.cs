/*
 * Configures how Entity Framework stores the Ami domain class: the table and schema, the primary
 * key, and for each mapped property its column name, SQL type, maximum length and whether it may
 * be null. The parameterless constructor only forwards "dbo" to the schema constructor, so all
 * mapping rules live in one place. Column types are resolved by passing SqlConstants type keys to
 * GetDbType rather than being written as literal SQL type names.
 */
using System.Data.Entity;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    /// <summary>
    /// Provides the mapping configuration for the Ami entity.
    /// </summary>
    public class AmiMap : LsEntityTypeConfiguration<Ami>
    {
        /// <summary>
        /// Used when no schema is given, so the table resolves to dbo.Ami.
        /// </summary>
        public AmiMap()
            : this("dbo")
        {
        }

        /// <summary>
        /// The schema argument only changes which schema holds the Ami table; the column mappings
        /// below are the same for every schema.
        /// </summary>
        public AmiMap(string schema)
        {
            ToTable("Ami", schema);
            // Id is the sole key, so a row's identity in the context rests on this one column.
            HasKey(c => c.Id);
            // Identity means the database assigns Id on insert and Entity Framework reads the
            // value back, so a value set in code before saving is not what ends up stored.
            Property(c => c.Id).HasColumnName("ID")
                               .HasColumnType(GetDbType(SqlConstants.Types.Numeric))
                               .IsRequired()
                               .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema
                                   .DatabaseGeneratedOption.Identity);
            // ImageId is the only column besides Id marked required, so a row cannot be saved
            // without it; all other columns accept null.
            Property(c => c.ImageId).HasColumnName("ImageID")
                                    .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                    .HasMaxLength(50)
                                    .IsRequired();
            // Text columns use one of two widths: 50 characters for short codes and identifiers
            // like this one, and 255 for free-form values such as Description, ImageLocation, Name
            // and StateReason.
            Property(c => c.Architecture).HasColumnName("Architecture")
                                         .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                         .HasMaxLength(50)
                                         .IsOptional();
            // Stored with the Date type key, so the column type comes from whatever GetDbType maps
            // that key to.
            Property(c => c.CreationDate).HasColumnName("CreationDate")
                                         .HasColumnType(GetDbType(SqlConstants.Types.Date))
                                         .IsOptional();
            Property(c => c.Description).HasColumnName("Description")
                                        .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                        .HasMaxLength(255)
                                        .IsOptional();
            // Boolean flags use the Bool type key and take no length limit.
            Property(c => c.EnaSupport).HasColumnName("EnaSupport")
                                       .HasColumnType(GetDbType(SqlConstants.Types.Bool))
                                       .IsOptional();
            Property(c => c.ImageLocation).HasColumnName("ImageLocation")
                                          .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                          .HasMaxLength(255)
                                          .IsOptional();
            Property(c => c.ImageOwnerAlias).HasColumnName("ImageOwnerAlias")
                                            .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                            .HasMaxLength(50)
                                            .IsOptional();
            Property(c => c.ImageType).HasColumnName("ImageType")
                                      .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                      .HasMaxLength(50)
                                      .IsOptional();
            Property(c => c.Name).HasColumnName("Name")
                                 .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                 .HasMaxLength(255)
                                 .IsOptional();
            // Column names must match the table exactly; this one is written "OwnerId", while the
            // image column is "ImageID".
            Property(c => c.OwnerId).HasColumnName("OwnerId")
                                    .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                    .HasMaxLength(50)
                                    .IsOptional();
            // Like EnaSupport, a Bool column left nullable.
            Property(c => c.Public).HasColumnName("Public")
                                   .HasColumnType(GetDbType(SqlConstants.Types.Bool))
                                   .IsOptional();
            Property(c => c.State).HasColumnName("State")
                                  .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                  .HasMaxLength(50)
                                  .IsOptional();
            // One of the 255-character columns, wider than the State code it sits beside.
            Property(c => c.StateReason).HasColumnName("StateReason")
                                        .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                        .HasMaxLength(255)
                                        .IsOptional();
            Property(c => c.Platform).HasColumnName("Platform")
                                     .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                     .HasMaxLength(50)
                                     .IsOptional();
            Property(c => c.Hypervisor).HasColumnName("Hypervisor")
                                       .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                       .HasMaxLength(50)
                                       .IsOptional();
            Property(c => c.RootDeviceName).HasColumnName("RootDeviceName")
                                           .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                           .HasMaxLength(50)
                                           .IsOptional();
            Property(c => c.RootDeviceType).HasColumnName("RootDeviceType")
                                           .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                           .HasMaxLength(50)
                                           .IsOptional();
            Property(c => c.SriovNetSupport).HasColumnName("SriovNetSupport")
                                           .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                           .HasMaxLength(50)
                                           .IsOptional();
            // Last mapped column; any Ami property not configured here is still mapped by Entity
            // Framework's defaults unless ignored elsewhere.
            Property(c => c.VirtualizationType).HasColumnName("VirtualizationType")
                                               .HasColumnType(GetDbType(SqlConstants.Types.Text))
                                               .HasMaxLength(50)
                                               .IsOptional();
        }
    }
}
