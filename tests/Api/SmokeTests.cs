using Xunit;
namespace TELTETEC.Tests.Api
{
    public class SmokeTests
    {
        [Fact]
        public void Passes() { Assert.True(true); }
    }
}
