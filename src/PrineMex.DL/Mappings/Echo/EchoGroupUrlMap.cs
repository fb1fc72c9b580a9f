/*
 * Maps EchoGroupUrl entities to the EchoGroupUrl table, with each column named by joining a table
 * name constant and a column name constant, and requires every row to reference one scan server.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.Echo;

namespace PrineMex.DL.Mappings.Echo
{
    public class EchoGroupUrlMap : LsEntityTypeConfiguration<EchoGroupUrl>
    {
        public EchoGroupUrlMap()
            : this(LsSchemas.dbo)
        { }

        public EchoGroupUrlMap(string schema)
        {
            ToTable(LsTableNames.EchoGroupUrl, schema);

            HasKey(t => t.Id);

            Property(t => t.Id).HasColumnName(LsTableNames.EchoGroupUrl + LsColumnNames.Id).HasColumnType(GetDbType(LsTypeNames.Guid)).IsRequired();
            // This foreign key column uses the EchoGroup table prefix rather than EchoGroupUrl, so
            // it is named after the parent group's id column.
            Property(t => t.EchoGroupId).HasColumnName(LsTableNames.EchoGroup + LsColumnNames.Id).HasColumnType(GetDbType(LsTypeNames.Guid)).IsRequired();
            Property(t => t.SortOrder).HasColumnName(LsTableNames.EchoGroupUrl + LsColumnNames.SortOrder).HasColumnType(GetDbType(LsTypeNames.Int)).IsRequired();
            HasRequired(t => t.ScanServer).WithMany().Map(m => m.MapAssociation("Scanserver_Id", "URN_Server_ID").IsNavigationKey());
        }
    }
}
