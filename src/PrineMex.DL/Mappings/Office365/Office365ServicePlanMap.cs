/*
 * Maps the Office365ServicePlan entity onto the OFFICE365_SERVICEPLAN table for Entity Framework,
 * setting its key, column names, types, lengths and nullability. Each column type is resolved
 * through GetDbType from a DbType value.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Configuration.Properties.Primitive;
using System.Linq.Expressions;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365ServicePlanMap : LsEntityTypeConfiguration<Office365ServicePlan>
    {
        /// <summary>
        /// Chains to the schema constructor so the table defaults to the "dbo" schema.
        /// </summary>
        public Office365ServicePlanMap() : this("dbo") { }

        /// <summary>
        /// Passing a schema places the same table mapping under that schema instead.
        /// </summary>
        public Office365ServicePlanMap(string schema)
        {
            this.ToTable("OFFICE365_SERVICEPLAN", schema);

            //primary key
            this.HasKey(e => e.Id);

            //Properties
            this.Property(t => t.Id).HasColumnName("ITEMID").HasColumnType(GetDbType(DbType.Integer)).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.LicenseId).HasColumnName("LICENSEID").HasColumnType(GetDbType(DbType.Integer))
                .IsRequired();

            // ServicePlanId is a required Guid column, kept apart from the database-generated
            // integer key ITEMID.
            this.Property(t => t.ServicePlanId).HasColumnName("SERVICEPLANID").HasColumnType(GetDbType(DbType.Guid))
                .IsRequired();

            this.Property(t => t.ServicePlanName).HasColumnName("SERVICEPLANNAME").HasColumnType(GetDbType(DbType.VarChar))
                .HasMaxLength(50).IsOptional();

            this.Property(t => t.ProvisioningStatus).HasColumnName("PROVISIONINGSTATUS").HasColumnType(GetDbType(DbType.VarChar))
                .HasMaxLength(50).IsOptional();

            // AppliesTo allows at most 32 characters, against 50 for the other text columns.
            this.Property(t => t.AppliesTo).HasColumnName("APPLIESTO").HasColumnType(GetDbType(DbType.VarChar))
                .HasMaxLength(32).IsOptional();

        }
    }
}
