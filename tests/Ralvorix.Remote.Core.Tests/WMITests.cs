using System;
using Xunit;

namespace Ralvorix.Remote.Core.Tests
{
    public class WMITests
    {
        [Fact]
        public void WMIDateToDate_ParsesAndClampsToSqlRange()
        {
            Assert.Equal(new DateTime(2016, 3, 15, 12, 30, 0), WMI.WMIDateToDate("20160315123000.000000+060"));
            Assert.Equal(new DateTime(1753, 1, 1), WMI.WMIDateToDate("17000101000000.000000+000"));
            Assert.Equal(new DateTime(1753, 1, 1), WMI.WMIDateToDate("********000000.000000+000"));
        }

        [Fact]
        public void SqlServerVersion_TellsR2FromItsBaseRelease()
        {
            Assert.Equal("SQL Server 2008 R2", WMI.sqlServerVersion("10.50.1600.1"));
            Assert.Equal("SQL Server 2008", WMI.sqlServerVersion("10.0.1600.22"));
            Assert.Null(WMI.sqlServerVersion("15.0.2000.5"));
        }
    }
}
