/*
 * Maps the Antivirus entity onto the AntiVirus table using Entity Framework's fluent
 * configuration, setting its key, column names, types, nullability and its required link to an
 * Asset.
 */
using PrineMex.Domain;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace PrineMex.DL.Mappings
{
	public class AntivirusMap : LsEntityTypeConfiguration<Antivirus>
	{
		/// <summary>
		/// Passes "ls" to the schema constructor, so the table is ls.AntiVirus unless a schema is
		/// given.
		/// </summary>
		public AntivirusMap()
			: this("ls")
		{
		}

		public AntivirusMap(string schema)
		{
			base.ToTable("AntiVirus", schema);
			base.HasKey((Antivirus a) => a.Id);
			// Identity generation means inserts leave the key unset and the database assigns it.
			base.Property((Antivirus a) => a.Id).HasColumnName("assetid").IsRequired()
				.HasColumnType(GetDbType("int"))
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			base.Property((Antivirus a) => a.DisplayName).HasColumnName("displayname").IsOptional()
				.HasColumnType(GetDbType("string"))
				.HasMaxLength(300);
			base.Property((Antivirus a) => a.onAccessScanningEnabled).HasColumnName("onaccessscanningenabled").IsOptional()
				.HasColumnType(GetDbType("bool"));
			base.Property((Antivirus a) => a.productUpToDate).HasColumnName("productuptodate").IsOptional()
				.HasColumnType(GetDbType("bool"));
			base.Property((Antivirus a) => a.LastChanged).HasColumnName("lastchanged").IsRequired()
				.HasColumnType(GetDbType("datetime2"));
			base.Property((Antivirus a) => a.ProductState).HasColumnName("productstate").IsOptional()
				.HasColumnType(GetDbType("int"));
			base.Property((Antivirus a) => a.AssetID).HasColumnName("id").IsRequired()
				.HasColumnType(GetDbType("int"));
			// Each row must reference one Asset through AssetID, and each Asset lists its rows in
			// Antiviruses.
			base.HasRequired((Antivirus a) => a.Asset).WithMany((Asset t) => t.Antiviruses)
				.HasForeignKey((Antivirus u) => u.AssetID);
		}
	}
}
