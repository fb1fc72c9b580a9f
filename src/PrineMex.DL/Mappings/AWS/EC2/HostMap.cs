/*
 * Maps the EC2 Host entity onto a relational table for Entity Framework's fluent configuration,
 * with each property given a column name and a database type from GetDbType. The key is a
 * database-generated integer. Hardware and capacity columns are nullable, while HostID and
 * LastChanged are required. Instances link back to a Host through an optional foreign key.
 */
using PrineMex.Domain.AWS.EC2;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class HostMap : LsEntityTypeConfiguration<Host>
    {
        /// <summary>
        /// Delegates to the schema constructor with "ec2", so the table is ec2.Host unless a caller
        /// supplies another schema.
        /// </summary>
        public HostMap() : this("ec2")
        {

        }
        public HostMap(string schema)
        {
            ToTable("Host", schema);
            // The surrogate Id is the key, and Identity makes the database assign it on insert, so
            // new Host objects leave Id unset.
            HasKey(x => x.Id);

            Property(x => x.Id)
            .HasColumnName("Id")
            .HasColumnType(GetDbType(nameof(Int32)))
            .IsRequired()
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // HostID holds a separate string identifier from Id. It is NOT NULL and capped at 50
            // characters.
            Property(x => x.HostId)
            .HasColumnName("HostID")
            .HasColumnType(GetDbType(nameof(String)))
            .HasMaxLength(50)
            .IsRequired();

            Property(x => x.AutoPlacement)
            .HasColumnName("AutoPlacement")
            .HasColumnType(GetDbType(nameof(Boolean)))
            .IsOptional();

            Property(x => x.AvailabilityZone)
            .HasColumnName("AvailabilityZone")
            .HasColumnType(GetDbType(nameof(String)))
            .HasMaxLength(50)
            .IsOptional();

            Property(x => x.AvailableVCpus)
            .HasColumnName("AvailableVCpus")
            .HasColumnType(GetDbType(nameof(Int32)))
            .IsOptional();

            Property(x => x.Cores)
            .HasColumnName("Cores")
            .HasColumnType(GetDbType(nameof(Int32)))
            .IsOptional();

            Property(x => x.InstanceType)
            .HasColumnName("InstanceType")
            .HasColumnType(GetDbType(nameof(String)))
            .HasMaxLength(50)
            .IsOptional();

            Property(x => x.Sockets)
            .HasColumnName("Sockets")
            .HasColumnType(GetDbType(nameof(Int32)))
            .IsOptional();

            Property(x => x.TotalVCpus)
            .HasColumnName("TotalVCpus")
            .HasColumnType(GetDbType(nameof(Int32)))
            .IsOptional();

            Property(x => x.ReleaseTime)
            .HasColumnName("ReleaseTime")
            .HasColumnType(GetDbType(nameof(DateTime)))
            .IsOptional();

            Property(x => x.AvailableCapacity)
            .HasColumnName("AvailableCapacity")
            .HasColumnType(GetDbType(nameof(Int32)))
            .IsOptional();

            Property(x => x.TotalCapacity)
            .HasColumnName("TotalCapacity")
            .HasColumnType(GetDbType(nameof(Int32)))
            .IsOptional();

            Property(x => x.State)
            .HasColumnName("State")
            .HasColumnType(GetDbType(nameof(String)))
            .HasMaxLength(50)
            .IsOptional();

            // Unlike the nullable hardware and capacity columns above, LastChanged must be set
            // before every save.
            Property(x => x.LastChanged)
            .HasColumnName("LastChanged")
            .HasColumnType(GetDbType(nameof(DateTime)))
            .IsRequired();

            // The foreign key is each Instance's HostId, which points at Host's key Id rather than
            // the HostID string column. A null HostId leaves the instance without a host.
            HasMany(s => s.Instances)
                .WithOptional()
                .HasForeignKey(x => x.HostId);
        }
    }
}
