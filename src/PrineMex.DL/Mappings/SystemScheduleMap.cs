/*
 * Maps SystemSchedule onto the System_Schedule table for Entity Framework, with column types
 * resolved by name through GetDbType in the base class. The parameterless constructor uses the dbo
 * schema, and the other accepts any schema name.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SystemScheduleMap : LsEntityTypeConfiguration<SystemSchedule>
    {
        public SystemScheduleMap()
            : this("dbo")
        {
        }

        public SystemScheduleMap(string schema)
        {
            ToTable(@"System_Schedule", schema);
            // ScheduleId is an identity column, so the database assigns it on insert, and a value
            // set beforehand is not sent.
            HasKey(x => x.ScheduleId);

            // Properties
            Property(x => x.ScheduleId).HasColumnName("ScheduleID").HasColumnType(GetDbType("Int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ScheduleName).HasColumnName("ScheduleName").HasColumnType(GetDbType("Text")).IsRequired().HasMaxLength(50);
            Property(x => x.StartTime).HasColumnName("StartTime").HasColumnType(GetDbType("Date")).IsRequired();
            // Interval, WeekDays and MonthDays are optional and may be null, while StartTime,
            // ScheduleName and ExecutionMode must be set.
            Property(x => x.Interval).HasColumnName("Interval").HasColumnType(GetDbType("Long Integer")).IsOptional();
            Property(x => x.WeekDays).HasColumnName("WeekDays").HasColumnType(GetDbType("Byte")).IsOptional();
            Property(x => x.MonthDays).HasColumnName("MonthDays").HasColumnType(GetDbType("Int")).IsOptional();
            Property(x => x.ExecutionMode).HasColumnName("ExecutionMode").HasColumnType(GetDbType("Text")).IsRequired().HasMaxLength(50);
        }
    }
}
