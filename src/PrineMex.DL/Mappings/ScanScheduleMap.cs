/*
 * Maps the ScanSchedule entity onto the ScanSchedules table, giving each property its stored
 * column name, a column type and a required flag. The parameterless constructor chains to the
 * schema constructor, so every mapping is set up in one body and only the schema changes. Column
 * types go through GetDbType instead of being written as literal type names.
 */
using PrineMex.Domain.ScanSchedules;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings
{
    public class ScanScheduleMap : LsEntityTypeConfiguration<ScanSchedule>
    {
        /// <summary>
        /// Takes the schema from CultureExtension.CurrentCultureSchemaName, so the table's schema
        /// depends on that value at the moment the map is built.
        /// </summary>
        public ScanScheduleMap()
            : this(CultureExtension.CurrentCultureSchemaName)
        {
        }

        public ScanScheduleMap(string schema)
        {
            ToTable("ScanSchedules", schema);

            HasKey(h => h.Id);

            // Id is the key, and the database fills it as an identity, so a value set in code is
            // not sent on insert.
            Property(e => e.Id)
                .HasColumnName("ScanScheduleId")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
                
            // Each of the seven day flags pairs with a time column below by number. For example,
            // Day3 is stored in ScheduledDay3 and Day3Time in ScheduledDay3Time.
            Property(e => e.Day1)
                .HasColumnName("ScheduledDay1")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            Property(e => e.Day2)
                .HasColumnName("ScheduledDay2")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            Property(e => e.Day3)
                .HasColumnName("ScheduledDay3")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            Property(e => e.Day4)
                .HasColumnName("ScheduledDay4")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            Property(e => e.Day5)
                .HasColumnName("ScheduledDay5")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            Property(e => e.Day6)
                .HasColumnName("ScheduledDay6")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            Property(e => e.Day7)
                .HasColumnName("ScheduledDay7")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            // Every time column is required, so a row needs a time for each day even when that
            // day's flag is off.
            Property(e => e.Day1Time)
                .HasColumnName("ScheduledDay1Time")
                .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            Property(e => e.Day2Time)
                .HasColumnName("ScheduledDay2Time")
                 .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            Property(e => e.Day3Time)
                .HasColumnName("ScheduledDay3Time")
                 .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            Property(e => e.Day4Time)
                .HasColumnName("ScheduledDay4Time")
                 .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            Property(e => e.Day5Time)
                .HasColumnName("ScheduledDay5Time")
                 .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            Property(e => e.Day6Time)
                .HasColumnName("ScheduledDay6Time")
                 .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            Property(e => e.Day7Time)
                .HasColumnName("ScheduledDay7Time")
                 .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            // Recurring is stored under the column name Scheduled, so raw queries against the
            // table must use that name and not the property name.
            Property(e => e.Recurring)
                .HasColumnName("Scheduled")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            // Minutes is stored in the ScheduledTimer column with the bit type passed to
            // GetDbType.
            Property(e => e.Minutes)
                .HasColumnName("ScheduledTimer")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();
           
            // Waittime is stored in MinimalWaitTime as a required int column.
            Property(e => e.Waittime)
                .HasColumnName("MinimalWaitTime")
                 .HasColumnType(GetDbType("int"))
                .IsRequired();


        }
    }
}
