/*
 * Checks Util.ParseWeight on scale text framed by '='. Data format 1 reverses the digits, so
 * "05.2100" reads as "0012.50", which is 12.50 kg or 12500 g at weight format 0. Text with no
 * complete frame gives null.
 */
using Cyvalix.WmsWeigh.Properties;
using Xunit;

namespace Cyvalix.WmsWeigh.Tests
{
    public class UtilTests
    {
        [Theory]
        [InlineData("=0012.50=0012.50=00", 0, 0, 12500)]
        [InlineData("=05.2100=05.2100=", 1, 0, 12500)]
        [InlineData("=850=850=", 0, 1, 850)]
        [InlineData("0012.50=00", 0, 0, null)]
        public void ParseWeight_TakesLastCompleteFrame(string data, int dataFormat, int weightFormat, int? grams)
        {
            var setting = new AppSetting { DataFormat = dataFormat, WeightFormat = weightFormat, Separator = '=' };
            Assert.Equal(grams, Util.ParseWeight(data, setting));
        }
    }
}
