using System;
using System.IO;
using Xunit;

namespace Ralvorix.Remote.Core.Tests
{
    public class LSFileTests
    {
        [Fact]
        public void GetFiles_ReportsFoundAndMissingFilesWithExpandedPaths()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "12345");
            Environment.SetEnvironmentVariable("RVX_TEST_DIR", dir);
            var config = new ConfigClient { NeedsFullRescan = true };
            config.FileList.Add(new ScanFile { FileName = "%RVX_TEST_DIR%/a.txt" });
            config.FileList.Add(new ScanFile { FileName = "%RVX_TEST_DIR%/missing.txt" });

            var xml = LSFile.GetFiles(config);

            Assert.Contains("<l1>\r\n<Found value=\"1\"/>\r\n<FilePathFull value=\"" + dir + "/a.txt\"/>", xml);
            Assert.Contains("<Filesize value=\"5\"/>", xml);
            Assert.Contains("<l2>\r\n<Found value=\"0\"/>", xml);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void GetFiles_EmptyListGivesNoSection()
        {
            Assert.Equal("", LSFile.GetFiles(new ConfigClient { NeedsFullRescan = true }));
        }
    }
}
