using System;
using Xunit;

namespace Ralvorix.Remote.Core.Tests
{
    public class ScheduleTests
    {
        private static readonly DateTime Start = new DateTime(2024, 1, 1); // a Monday
        private static readonly long Day = TimeSpan.FromDays(1).Ticks;

        [Fact]
        public void Interval_NextSlotSkipsOneWithinTheMargin()
        {
            var schedule = Schedule.CreateSchedule(Start.Ticks, Day);

            Assert.Equal(new DateTime(2024, 1, 4), schedule.getNextSchedule(new DateTime(2024, 1, 3, 10, 0, 0)));
            // A one-day interval has a one-hour margin: a run at 23:30 skips the slot at midnight.
            Assert.Equal(new DateTime(2024, 1, 5), schedule.getNextSchedule(new DateTime(2024, 1, 3, 23, 30, 0)));
        }

        [Fact]
        public void Interval_MissedSlotsCollapseIntoOneCatchUpRun()
        {
            var schedule = Schedule.CreateSchedule(Start.Ticks, Day);

            Assert.Equal(new DateTime(2024, 1, 10), schedule.getNextSchedule(Start, new DateTime(2024, 1, 10, 0, 30, 0)));
        }

        [Fact]
        public void Weekly_RunsOnlyOnSelectedDays()
        {
            var mondays = Schedule.CreateSchedule(Start.Ticks, Day, 0x02);

            Assert.Equal(new DateTime(2024, 1, 8), mondays.getNextSchedule(Start));
        }

        [Fact]
        public void OneTime_IsDoneAfterItRanOrWhenMissedByADay()
        {
            var once = Schedule.CreateSchedule(Start.Ticks, 0);

            Assert.Equal(Start, once.getNextSchedule(Start.AddDays(-1), Start.AddHours(-1)));
            Assert.Equal(0, once.getNextSchedule(Start.Ticks));
            Assert.Equal(0, once.getNextSchedule(Start.Ticks - 1, Start.AddHours(25).Ticks));
        }
    }
}
