/*
 * Maps the SystemConfig entity onto one database table, fixing for each property its column name,
 * database type, whether it is required and, for text columns, its maximum length. Both
 * constructors build the same mapping, because the parameterless one passes Schema.DBO to the
 * schema-taking one. Column types come from GetDbType applied to a DataType value, so the actual
 * type names depend on that inherited helper. The table is keyed by the Config string, which
 * callers supply themselves.
 */
namespace PrineMex.DL.Mappings
{
    using PrineMex.Domain;
    using PrineMex.Domain.Enums;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Class <see cref="SystemConfigMap" />
    /// </summary>
    public class SystemConfigMap : LsEntityTypeConfiguration<SystemConfig>
    {   
        /// <summary>
        /// Delegates to the schema constructor, so both entry points register identical mappings
        /// and differ only in the schema handed to ToTable.
        /// </summary>
        public SystemConfigMap() : this(Schema.DBO)
        {
        }

        /// <summary>
        /// The schema argument only affects ToTable; every column mapping below is the same
        /// whichever schema is chosen.
        /// </summary>
        public SystemConfigMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable(TableName.SYSTEMCONFIG, schema);
            // Config alone forms the primary key, so each row is identified by its config value,
            // and inserting a second row with the same value is a duplicate-key conflict.
            this.HasKey(t => t.Config);
            // DatabaseGeneratedOption.None means the database does not produce the key, so every
            // new SystemConfig must already carry a Config value of at most 50 characters.
            this.Property(t => t.Config).HasColumnName("config").HasColumnType(GetDbType(DataType.Nvarchar)).IsRequired().IsUnicode(false).HasMaxLength(50).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.Licensekey).HasColumnName("licensekey").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().IsUnicode(false).HasMaxLength(2000);
            // Datefrom, and likewise Dateto, Trialdateto and Agentstrialdateto, are mapped as text
            // of at most 8 characters rather than as a date type, so a 9-character value exceeds
            // the declared length.
            this.Property(t => t.Datefrom).HasColumnName("datefrom").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().IsUnicode(false).HasMaxLength(8);
            this.Property(t => t.Dateto).HasColumnName("dateto").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().IsUnicode(false).HasMaxLength(8);
            this.Property(t => t.Wolcommand).HasColumnName("wolcommand").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(500);
            // Bit columns marked IsOptional, such as this one, allow NULL in the column, while
            // those marked IsRequired, such as Firstrun, do not.
            this.Property(t => t.Wolremovepoint).HasColumnName("wolremovepoint").HasColumnType(GetDbType(DataType.Bit)).IsOptional();
            this.Property(t => t.Actionpath).HasColumnName("actionpath").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(400);
            this.Property(t => t.Trialdateto).HasColumnName("trialdateto").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().IsUnicode(false).HasMaxLength(8);
            // Schemaversion is an optional int, so a row may hold no value for it.
            this.Property(t => t.Schemaversion).HasColumnName("schemaversion").HasColumnType(GetDbType(DataType.Int)).IsOptional();
            this.Property(t => t.Trialmode).HasColumnName("trialmode").HasColumnType(GetDbType(DataType.Bit)).IsOptional();
            this.Property(t => t.Firstrun).HasColumnName("firstrun").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            this.Property(t => t.Reportrefresh).HasColumnName("reportrefresh").HasColumnType(GetDbType(DataType.Int)).IsRequired();
            this.Property(t => t.AssetDashboard).HasColumnName("assetdashboard").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            this.Property(t => t.UpdateCheck).HasColumnName("updatecheck").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            // LastUpdateCheck is the only DateTime column in this mapping, and it is required, so
            // every saved row needs a value.
            this.Property(t => t.LastUpdateCheck).HasColumnName("lastupdatecheck").HasColumnType(GetDbType(DataType.DateTime)).IsRequired();
            this.Property(t => t.Qrcodehostname).HasColumnName("qrcodehostname").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(300);
            this.Property(t => t.MassEditInfo).HasColumnName("mass_edit_info").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            this.Property(t => t.RenameWorkgroupCredential).HasColumnName("rename_workgroup_credential").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            this.Property(t => t.Wolport).HasColumnName("wolport").HasColumnType(GetDbType(DataType.Int)).IsRequired();
            // DefaultPackageShare and WebsiteAccess share the largest text limit in this mapping,
            // 4000 characters.
            this.Property(t => t.DefaultPackageShare).HasColumnName("default_package_share").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(4000);
            this.Property(t => t.LatestLspushVersion).HasColumnName("latest_lspush_version").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(20);
            this.Property(t => t.DefaultShareUsername).HasColumnName("default_share_username").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(100);
            this.Property(t => t.DefaultSharePassword).HasColumnName("default_share_password").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(1000);
            this.Property(t => t.AssetState).HasColumnName("asset_state").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(200);
            // DeploymentRunMode, like Agentstrialmode, LanguageUpdate and NegotiatedTerms, is
            // stored as an optional int, while DefaultLanguage, Reportrefresh and Wolport are
            // required ints.
            this.Property(t => t.DeploymentRunMode).HasColumnName("deployment_run_mode").HasColumnType(GetDbType(DataType.Int)).IsOptional();
            this.Property(t => t.DoNotShrinkLogFiles).HasColumnName("do_not_shrink_log_files").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            this.Property(t => t.ForceHttps).HasColumnName("force_https").HasColumnType(GetDbType(DataType.Bit)).IsOptional();
            this.Property(t => t.Showbanner).HasColumnName("showbanner").HasColumnType(GetDbType(DataType.Bit)).IsOptional();
            this.Property(t => t.Banner).HasColumnName("banner").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(100);
            this.Property(t => t.Adminlogin).HasColumnName("adminlogin").HasColumnType(GetDbType(DataType.Bit)).IsOptional();
            this.Property(t => t.Agentstrialmode).HasColumnName("agentstrialmode").HasColumnType(GetDbType(DataType.Int)).IsOptional();
            this.Property(t => t.Agentstrialdateto).HasColumnName("agentstrialdateto").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(8);
            this.Property(t => t.WebsiteAccess).HasColumnName("website_access").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(4000);
            this.Property(t => t.Showrolechanges).HasColumnName("showrolechanges").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            // DefaultShareKeyHash is stored as an optional int column.
            this.Property(t => t.DefaultShareKeyHash).HasColumnName("default_share_key_hash").HasColumnType(GetDbType(DataType.Int)).IsOptional();
            this.Property(t => t.DefaultLanguage).HasColumnName("default_language").HasColumnType(GetDbType(DataType.Int)).IsRequired();
            this.Property(t => t.LanguageUpdate).HasColumnName("language_update").HasColumnType(GetDbType(DataType.Int)).IsOptional();
            // ServerCurrentlyUpdating is optional text capped at 60 characters, so a NULL is
            // allowed here.
            this.Property(t => t.ServerCurrentlyUpdating).HasColumnName("server_currently_updating").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(60);
            this.Property(t => t.RebuildTicketIndex).HasColumnName("rebuild_ticket_index").HasColumnType(GetDbType(DataType.Bit)).IsOptional();
            this.Property(t => t.RebuildKbIndex).HasColumnName("rebuild_kb_index").HasColumnType(GetDbType(DataType.Bit)).IsOptional();
            // UseFileEncryption is a required bit, so a row cannot be saved with NULL in this
            // column.
            this.Property(t => t.UseFileEncryption).HasColumnName("use_file_encryption").HasColumnType(GetDbType(DataType.Bit)).IsRequired();
            this.Property(t => t.LatestLsAgentClientVersion).HasColumnName("latest_lsagent_client_version").HasColumnType(GetDbType(DataType.Nvarchar)).IsOptional().HasMaxLength(20);
            // NegotiatedTerms is the last property mapped; it is an optional int column named
            // negotiated_terms.
            this.Property(t => t.NegotiatedTerms).HasColumnName("negotiated_terms").HasColumnType(GetDbType(DataType.Int)).IsOptional();
        }
    }
}
