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
            Assert.Equal("?", StringUtil.GetString(StringUtil.GetBytes("ж")));
        }

        [Fact]
        public void LetterChecksJudgeTheLastCharacter()
        {
            Assert.True(StringUtil.IsLetterRu("abcд"));
            Assert.False(StringUtil.IsLetterRu("дa"));
            Assert.True(StringUtil.IsLetterEn("дa"));
            Assert.False(StringUtil.IsLetterEn("a1"));
        }
    }
}
