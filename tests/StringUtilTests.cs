/*
 * Checks StringUtil's ASCII byte conversion and its checks for a single Russian or English letter.
 */
using taltaLor.Core.Util;
using Xunit;

namespace Tests
{
    public class StringUtilTests
    {
        [Fact]
        public void BytesRoundTripInAscii()
        {
            Assert.Equal(new byte[] { 97, 98, 99 }, StringUtil.GetBytes("abc"));
            Assert.Equal("abc", StringUtil.GetString(StringUtil.GetBytes("abc")));
            // A non-ASCII letter is encoded as ?, so it does not survive the round trip.
            Assert.Equal("?", StringUtil.GetString(StringUtil.GetBytes("ж")));
        }

        [Fact]
        public void LetterChecksAcceptOneLetterOfEitherCase()
        {
            Assert.True(StringUtil.IsLetterRu("Ё"));
            // A string of more than one character fails even when every character is a letter.
            Assert.False(StringUtil.IsLetterRu("abcд"));
            Assert.True(StringUtil.IsLetterEn("Q"));
            Assert.False(StringUtil.IsLetterEn("дa"));
        }
    }
}
