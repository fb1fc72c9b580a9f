using System;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain
{
    /// <summary>
    /// When a scanning target with a schedule is due.
    /// </summary>
    public static class ScanningTargetExtensions
    {
        /// <summary>
        /// An enabled target is due when it is flagged to scan now, or by its schedule: a recurring
        /// schedule every Waittime minutes (hours unless Minutes is set) after the last scan; a
        /// weekly one on the enabled days (Day1 is Sunday) once that day's time has passed since
        /// the last scan.
        /// </summary>
        public static bool IsScanNow(this ScanningTarget<ScanSchedule> target)
        {
            return IsScanNow(target, DateTime.Now);
        }

        public static bool IsScanNow(this ScanningTarget<ScanSchedule> target, DateTime now)
        {
            if (!target.Enabled)
            {
                return false;
            }

            if (target.ScanNow)
            {
                return true;
            }

            ScanSchedule schedule = target.ScanSchedule;
            if (schedule == null)
            {
                return false;
            }

            if (schedule.Recurring)
            {
                TimeSpan interval = schedule.Minutes ? TimeSpan.FromMinutes(schedule.Waittime) : TimeSpan.FromHours(schedule.Waittime);
                return target.LastScanned == null || target.LastScanned.Value + interval <= now;
            }

            bool[] days = { schedule.Day1, schedule.Day2, schedule.Day3, schedule.Day4, schedule.Day5, schedule.Day6, schedule.Day7 };
            DateTime[] times = { schedule.Day1Time, schedule.Day2Time, schedule.Day3Time, schedule.Day4Time, schedule.Day5Time, schedule.Day6Time, schedule.Day7Time };
            int day = (int)now.DayOfWeek;
            if (!days[day])
            {
                return false;
            }

            DateTime due = now.Date + times[day].TimeOfDay;
            return due <= now && (target.LastScanned == null || target.LastScanned.Value < due);
        }
    }
}
