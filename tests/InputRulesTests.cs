/*
 * Checks the time and format helpers on fixed values: a range of HHMM times passes only when start
 * precedes end and both are real clock times.
 */
using SynoTec.Util;
using Xunit;

namespace Tests
{
    public class InputRulesTests
    {
        [Fact]
        public void TimeRangeNeedsStartBeforeEndAndValidMinutes()
        {
            Assert.True(InputValidator.ValidateTime(900, 1030));
            Assert.False(InputValidator.ValidateTime(1030, 900));
            // 960 has 60 in its minute digits, so it fails though it precedes 1030.
            Assert.False(InputValidator.ValidateTime(960, 1030));
            Assert.False(InputValidator.ValidateTime(2400, 2430));
        }

        [Fact]
        public void MinutesAndHhmmConvertBothWays()
        {
            // 135 minutes is 2 h 15 min, written 215.
            Assert.Equal(215, InputFormatter.ConvMin2HHMM(135));
            Assert.Equal(135, InputFormatter.ConvHHMM2Min(215));
            Assert.Equal("2024年1月5日", InputFormatter.YmdToString(20240105));
            Assert.Equal("1.5 KB", 1536d.BytesToFormat());
        }
    }
}
