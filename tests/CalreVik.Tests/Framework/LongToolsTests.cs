/*
 * Checks that LongParseFast reads a 13-digit number exactly and throws FormatException on any
 * non-digit character.
 */
using CalreVik.Framework.Helpers;
using Xunit;

namespace CalreVik.Tests.Framework
{
    public class LongToolsTests
    {
        [Fact]
        public void LongParseFast_reads_digits_and_refuses_anything_else()
        {
            Assert.Equal(1234567890123L, LongTools.LongParseFast("1234567890123"));
            Assert.Throws<FormatException>(() => LongTools.LongParseFast("12a"));
        }
    }
}
