/*
 * Tells Entity Framework how the cloud prerequisites check entity is stored in table
 * tLecCloudPrerequisitesCheck: its key, its column names, its store types and its NOT NULL and
 * length rules.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;
using PrineMex.Domain.Lec;

namespace PrineMex.DL.Mappings.Lec
{
    public class CloudPrerequisitiesCheckMap : LsEntityTypeConfiguration<CloudPrerequisitesCheck>
    {
        /// <summary>
        /// Chains to the schema overload with dbo, so the parameterless form is the same as passing
        /// dbo.
        /// </summary>
        public CloudPrerequisitiesCheckMap()
            : this("dbo")
        { }

        public CloudPrerequisitiesCheckMap(string schema)
        {
            ToTable("tLecCloudPrerequisitesCheck", schema);
            HasKey(e => e.CloudPrerequisitesCheckId);
            // With Identity, the database assigns the key on insert and Entity Framework reads it
            // back, so a key set before saving is not written.
            Property(e => e.CloudPrerequisitesCheckId).HasColumnName("LecCloudPrerequisitesCheckId").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int)))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(e => e.ServerName).HasColumnName("ServerName").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).IsRequired().HasMaxLength(60);
            Property(e => e.HasServiceTls1Dot2).HasColumnName("HasServiceTls1Dot2").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int)))).IsRequired();
            Property(e => e.HasServiceInternetAccess).HasColumnName("HasServiceInternetAccess").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int)))).IsRequired();
        }
    }
}
