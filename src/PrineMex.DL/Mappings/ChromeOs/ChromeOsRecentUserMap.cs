/*
 * Describes how the recent-user entity is stored: its table, key, column names, database types and
 * text length limits. The parameterless constructor passes a fixed default schema to the other
 * constructor, so both build the same mapping.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ChromeOs;

namespace PrineMex.DL.Mappings.ChromeOs
{
    public class ChromeOsRecentUserMap : LsEntityTypeConfiguration<ChromeOsRecentUser>
    {
        public ChromeOsRecentUserMap() : this("qtpluginLc_d")
        {
        }

        public ChromeOsRecentUserMap(string schema)
        {
            ToTable("[Dk", schema);
            HasKey(x => x.Id);
            // The database generates Id on insert, so new entities leave it unset.
            Property(x => x.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ChromeOsId).HasColumnName("ChromeOsId").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.Email).HasColumnName("Email").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.Type).HasColumnName("Type").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.LastChanged).HasColumnName("LastChanged").HasColumnType(GetDbType("datetime")).IsRequired();
        }
    }
}
