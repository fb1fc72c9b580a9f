/*
 * Maps assigned plan records onto the Office365AssignedPlans table in a chosen schema, setting the
 * key, column names, column types, lengths and required or optional status for each mapped
 * property. The parameterless constructor passes the result of GetSchema to the schema
 * constructor, which does all the configuration.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365AssignedPlanMap : LsEntityTypeConfiguration<Office365AssignedPlan>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="Office365AssignedPlanMap"/>
        /// </summary>
        public Office365AssignedPlanMap() : this(GetSchema())
        {
        }
        
        /// <summary>
        /// Initializes a new instance of <see cref="Office365AssignedPlanMap"/>
        /// </summary>
        /// <param name="schema"> Schema name of the orm mapping.</param>
        public Office365AssignedPlanMap(string schema)
        {
            // Table and schema are set together, so the same mapping can target whichever schema
            // the caller passes in.
            ToTable("Office365AssignedPlans", schema);
            
            HasKey(office365AssignedPlan => office365AssignedPlan.Id);
            
            // The key property Id is stored in the column OrganizationUserTableId rather than Id,
            // and the database assigns its value on insert as an identity, so new entities need no
            // Id of their own.
            Property(office365AssignedPlan => office365AssignedPlan.Id)
                .HasColumnName("OrganizationUserTableId")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            Property(office365AssignedPlan => office365AssignedPlan.OrganizationId)
                .HasColumnName("OrganizationId")
                .HasColumnType(GetDbType("int"))
                .IsRequired();
            
            // UserId is the only optional column in this mapping; every other mapped property is
            // required.
            Property(office365AssignedPlan => office365AssignedPlan.UserId)
                .HasColumnName("UserId")
                .HasColumnType(GetDbType("int"))
                .IsOptional();
            
            Property(office365AssignedPlan => office365AssignedPlan.ServicePlanId)
                .HasColumnName("ServicePlanId")
                .HasColumnType(GetDbType("Guid"))
                .IsRequired();
            
            Property(office365AssignedPlan => office365AssignedPlan.Service)
                .HasColumnName("Service")
                .HasColumnType(GetDbType("string"))
                .HasMaxLength(256)
                .IsRequired();
            
            Property(office365AssignedPlan => office365AssignedPlan.CapabilityStatus)
                .HasColumnName("CapabilityStatus")
                .HasColumnType(GetDbType("string"))
                .HasMaxLength(32)
                .IsRequired();
            
            // The property AssignedTimeStamp maps to a column spelled AssignedTimestamp, so the
            // column name and property name differ in case.
            Property(office365AssignedPlan => office365AssignedPlan.AssignedTimeStamp)
                .HasColumnName("AssignedTimestamp")
                .HasColumnType(GetDbType("DateTime"))
                .IsRequired();
        }
    }
}
