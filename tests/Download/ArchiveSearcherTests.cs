using System;
using TELTETEC.Common;
using Xunit;

namespace TELTETEC.Tests.Download
{
    public class ArchiveSearcherTests
    {
        [Fact]
        public void GetStatus_ReadsTheSitesAnswer_AndRefusesAnyOther()
        {
            ArchiveSearchStatus s = ArchiveSearcher.GetStatus(new object[] { true, 3, 1234L, "App_Data" });
            Assert.True(s.Completed);
            Assert.Equal(3, s.FilesFound);
            Assert.Equal(1234L, s.BytesFound);
            Assert.Equal("App_Data", s.CurrentPath);

            Assert.Throws<ArgumentException>(() => ArchiveSearcher.GetStatus("not a status"));
            Assert.Throws<ArgumentException>(() => ArchiveSearcher.GetStatus(new object[] { true }));
        }
    }
}
