using System.Globalization;
using System.Threading;
using Veldedex.Tools;
using Xunit;

namespace CFP.Tests.Tools
{
    public class DataFormatTests
    {
        /// <summary>
        /// Worked scales: 12345.6 / 10^4 gives 1.23万, and -250000000 / 10^8 gives -2.50亿. Empty
        /// input, "NaN" and an unknown field give "--"; unparseable text gives "NaN".
        /// </summary>
        [Theory]
        [InlineData("10000", "MarketValue", "10,000.00元")]
        [InlineData("12345.6", "totalcost", "1.23万元")]
        [InlineData("-250000000", "realearn", "-2.50亿元")]
        [InlineData("30000", "share", "3.00万份")]
        [InlineData("1.23456", "navchange", "1.2346元")]
        [InlineData("", "nav", "--")]
        [InlineData("abc", "nav", "NaN")]
        [InlineData("NaN", "floatearn", "--")]
        [InlineData("100", "unknown", "--")]
        public void FormatsByFieldWithUnitAndScale(string original, string field, string expected)
        {
            // Keeps the comma and dot in the expected strings independent of the machine's
            // culture. The thread culture is not restored afterwards.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal(expected, DataFormat.getFormattedValue(original, field));
        }
    }
}
