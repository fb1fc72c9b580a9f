/*
 * Maps AmqDefinition onto the AMQDefinitions table through fluent configuration, giving each
 * property a lowercase column name, a type from GetDbType given a DbType name, and its required
 * state and length limit.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Privacy;

namespace PrineMex.DL.Mappings.Privacy
{
    public class AMQDefinitionMap : LsEntityTypeConfiguration<AmqDefinition>
    {
        /// <summary>
        /// Without an argument the map targets the Analytics schema; the other constructor lets the
        /// caller choose it.
        /// </summary>
        public AMQDefinitionMap()
            : this(DatabaseSchemas.Analytics)
        { }

        public AMQDefinitionMap(string schema)
        {
            ToTable("AMQDefinitions", schema);

            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType(DbType.Guid.ToString())).IsRequired();
            Property(x => x.Description).HasColumnName("description").HasColumnType(GetDbType(DbType.String.ToString())).IsOptional().HasMaxLength(1000);
            Property(x => x.PrerequisiteSql).HasColumnName("prerequisitesql").HasColumnType(GetDbType(DbType.String.ToString())).IsOptional().HasMaxLength(4000);
            Property(x => x.Sql).HasColumnName("sql").HasColumnType(GetDbType(DbType.String.ToString())).IsRequired().HasMaxLength(4000);
            Property(x => x.Title).HasColumnName("title").HasColumnType(GetDbType(DbType.String.ToString())).IsOptional().HasMaxLength(255);
            Property(x => x.LastUpdateDate).HasColumnName("lastupdatedate").HasColumnType(GetDbType(DbType.DateTime.ToString())).IsRequired();
            // The Data column type depends on the database: string on SQL Server, binary
            // elsewhere, with no length limit in either case.
            if (DB.Instance.IsSqlServer)
                Property(x => x.Data).HasColumnName("data").HasColumnType(GetDbType(DbType.String.ToString())).IsOptional().IsMaxLength();
            else
                Property(x => x.Data).HasColumnName("data").HasColumnType(GetDbType(DbType.Binary.ToString())).IsOptional().IsMaxLength();
            // CrudAction has no column, so it is never read from or written to the table.
            Ignore(x => x.CrudAction);
        }
    }
}
