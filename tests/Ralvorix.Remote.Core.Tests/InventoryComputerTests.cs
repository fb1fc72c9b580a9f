using System;
using System.IO;
using Xunit;

namespace Ralvorix.Remote.Core.Tests
{
    public class InventoryComputerTests
    {
        [Fact]
        public void SectionNeedsUpdate_ComparesWithTheStoredSnapshot()
        {
            var section = "T" + Guid.NewGuid().ToString("N");

            Assert.True(InventoryComputer.SectionNeedsUpdate("<A/>", section));
            Assert.False(InventoryComputer.SectionNeedsUpdate("<A/>", section));
            Assert.True(InventoryComputer.SectionNeedsUpdate("<B/>", section));
            Assert.False(InventoryComputer.SectionNeedsUpdate("<B/>", section));
        }

        [Fact]
        public void SectionNeedsUpdate_CorruptSnapshotCountsAsChanged()
        {
            var section = "T" + Guid.NewGuid().ToString("N");
            File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + @"Inventory\" + section + ".db", new byte[] { 1, 2, 3, 4, 5 });

            Assert.True(InventoryComputer.SectionNeedsUpdate("<A/>", section));
        }

        [Fact]
        public void DateToWmiDateEventlog_WritesSignedThreeDigitOffset()
        {
            var date = new DateTime(2024, 1, 31, 23, 59, 58);

            Assert.Equal("20240131235958.000000+060", InventoryComputer.DateToWmiDateEventlog(date, "+60"));
            Assert.Equal("20240131235958.000000-000", InventoryComputer.DateToWmiDateEventlog(date, ""));
            Assert.Equal("20240131235958.000000-300", InventoryComputer.DateToWmiDateEventlog(date, "-300"));
        }
    }
}
