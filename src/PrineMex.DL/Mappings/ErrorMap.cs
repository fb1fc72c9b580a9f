/*
 * Maps Error entities to the Error table, keyed by an int ErrorId, with a required int error type
 * and two optional length-capped strings.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
	public class ErrorMap : LsEntityTypeConfiguration<Error>
	{
		public ErrorMap()
			: this(LsSchemas.dbo)
		{ }

		public ErrorMap(string schema)
		{
			ToTable(LsTableNames.Error, schema);

			// Primary Key
			HasKey(t => t.ErrorId);

			// Properties
			Property(t => t.ErrorId).HasColumnName(LsTableNames.Error + LsColumnNames.ErrorID).HasColumnType(GetDbType(LsTypeNames.Int)).IsRequired();
			Property(t => t.ErrorType).HasColumnName(LsTableNames.Error + LsColumnNames.ErrorType).HasColumnType(GetDbType(LsTypeNames.Int)).IsRequired();
			Property(t => t.Errormsg).HasColumnName(LsTableNames.Error + LsColumnNames.ErrorMsg).HasColumnType(GetDbType(LsTypeNames.String)).HasMaxLength(4000).IsOptional();
			// Scanserver is stored here as a plain string of up to 300 characters, not as the
			// required scan server association that the Echo mappings use.
			Property(t => t.Scanserver).HasColumnName(LsTableNames.Error + LsColumnNames.Scanserver).HasColumnType(GetDbType(LsTypeNames.String)).HasMaxLength(300).IsOptional();
		}
	}
}
