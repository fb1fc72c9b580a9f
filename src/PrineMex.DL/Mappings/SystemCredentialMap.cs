/*
 * Maps the SystemCredential entity onto the tSystemCredential table, giving each property its
 * column name, a column type looked up through GetDbType from a .NET type name, whether it is
 * required or optional, and any length limit. All configuration runs in the constructor, so an
 * instance must be created and registered before the model is built. The parameterless constructor
 * chains to the schema overload with "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SystemCredentialMap : LsEntityTypeConfiguration<SystemCredential>
    {
        /// <summary>
        /// Both constructors share one body, so the default and custom-schema mappings cannot drift
        /// apart.
        /// </summary>
        public SystemCredentialMap() : this("dbo") { }
        public SystemCredentialMap(string schema)
        {
            // The table name is fixed, and only the schema varies between instances.
            ToTable("tSystemCredential", schema);

            // Id is the only key, and its column is an identity, so inserts leave the value to the
            // database rather than to the caller.
            HasKey(t => t.Id);

            // Properties
            Property(t => t.Id)
                .HasColumnName("uSysCredId")
                .HasColumnType(GetDbType("System.Int32"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Name is required and capped at 100 characters, while Username below is optional with
            // a larger cap of 510.
            Property(t => t.Name)
                .HasColumnName("cKeyname")
                .HasColumnType(GetDbType("System.String"))
                .IsRequired()
                .HasMaxLength(100);
            Property(t => t.Username)
                .HasColumnName("cUsername")
                .HasColumnType(GetDbType("System.String"))
                .IsOptional()
                .HasMaxLength(510);
            // Password is required, but Password2 further down is optional; both allow up to 1000
            // characters.
            Property(t => t.Password)
                .HasColumnName("cPassword")
                .HasColumnType(GetDbType("System.String"))
                .IsRequired()
                .HasMaxLength(1000);
            // Both application ids are optional Guid columns, so a credential may carry either,
            // both or neither.
            Property(t => t.AzureApplicationId)
                .HasColumnName("uAzureApplicationId")
                .HasColumnType(GetDbType("System.Guid"))
                .IsOptional();
            Property(t => t.IntuneApplicationId)
                .HasColumnName("uIntuneApplicationId")
                .HasColumnType(GetDbType("System.Guid"))
                .IsOptional();
            // Credtype is a plain required int, and no range of values is enforced by this
            // mapping.
            Property(t => t.Credtype)
                .HasColumnName("iCredtype")
                .HasColumnType(GetDbType("System.Int32"))
                .IsRequired();
            Property(t => t.Blank)
                .HasColumnName("bBlank")
                .HasColumnType(GetDbType("System.Boolean"))
                .IsRequired();
            // The column type comes from the System.Byte lookup, so stored values sit in the byte
            // range of 0 to 255.
            Property(t => t.Flags)
                .HasColumnName("iFlags")
                .HasColumnType(GetDbType("System.Byte"))
                .IsRequired();
            Property(t => t.Password2)
                .HasColumnName("cPassword2")
                .HasColumnType(GetDbType("System.String"))
                .IsOptional()
                .HasMaxLength(1000);
            Property(t => t.IsGlobalKey)
                .HasColumnName("bIsGlobalKey")
                .HasColumnType(GetDbType("System.Boolean"))
                .IsRequired();
            // SshKey and JsonKey use the "System.Text" lookup instead of "System.String"; SshKey
            // is marked as max length, while JsonKey sets no length at all.
            Property(t => t.SshKey)
                .HasColumnName("textSshKey")
                .HasColumnType(GetDbType("System.Text"))
                .IsOptional()
                .IsMaxLength();
            // KeyHash is optional, but KeyHashValid at the end is required, so the mapping does
            // not tie the flag to a hash being present.
            Property(t => t.KeyHash)
                .HasColumnName("iKeyHash")
                .HasColumnType(GetDbType("System.Int32"))
                .IsOptional();
            Property(t => t.ApiURL)
                .HasColumnName("cApiURL")
                .HasColumnType(GetDbType("System.String"))
                .IsOptional()
                .HasMaxLength(150);
            Property(t => t.ApiKey)
                .HasColumnName("cApiKey")
                .HasColumnType(GetDbType("System.String"))
                .IsOptional()
                .HasMaxLength(200);
            Property(t => t.JsonKey)
                .HasColumnName("textJsonKey")
                .HasColumnType(GetDbType("System.Text"))
                .IsOptional();
            // SccmServer sets no maximum length, unlike the neighbouring string columns.
            Property(t => t.SccmServer)
                .HasColumnName("cSccmServer")
                .HasColumnType(GetDbType("System.String"))
                .IsOptional();
            Property(t => t.Context)
                .HasColumnName("cContext")
                .HasColumnType(GetDbType("System.String"))
                .IsOptional()
                .HasMaxLength(100);
            Property(t => t.CloudId)
                .HasColumnName("cCloudId")
                .HasColumnType(GetDbType("System.String"))
                .IsOptional()
                .HasMaxLength(128);
            Property(t => t.KeyHashValid)
                .HasColumnName("bKeyHashValid")
                .HasColumnType(GetDbType("System.Boolean"))
                .IsRequired();

        }
    }
}
