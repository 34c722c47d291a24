using Xunit;

namespace AnalysisMD.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void DefaultTimeOuts()
        {
            Assert.Equal(1000, new DBTimeOut().ndbLogWriteTimeOut);
        }
    }
}
