using SKCHelper;
using Xunit;

namespace SKCHelper.Tests
{
    public class ServiceKitParserTests
    {
        [Fact]
        public void ParsesEachFormatAndRebuildsIt()
        {
            var parser = new ServiceKitParser();

            var code973 = Assert.IsType<ServiceKit973Code>(parser.ParseFromString("973123456789011"));
            // The 15 digits split 3 + 9 + 2 + 1: prefix, PNC, ELC and check digit.
            Assert.Equal(new[] { "973", "123456789", "01", "1" }, new[] { code973.Prefix, code973.Pnc, code973.Elc, code973.CheckDigit });

            var code982 = Assert.IsType<ServiceKit982Code>(parser.ParseFromString("9821234567895"));
            // 13 digits: the prefix, a 9-digit ANC and a check digit.
            Assert.Equal("123456789", code982.Anc);

            var alnum = Assert.IsType<ServiceKit982Code>(parser.ParseFromString("982140123456789"));
            Assert.Equal("A12345678", alnum.Anc);
            Assert.Equal("982140123456789", alnum.ToString());

            var unmapped = Assert.IsType<ServiceKit982Code>(parser.ParseFromString("982123456789015"));
            // After the prefix, every digit but the last becomes the ANC (11 here), and ToString
            // gives the input back.
            Assert.Equal("12345678901", unmapped.Anc);
            Assert.Equal("982123456789015", unmapped.ToString());
        }

        [Fact]
        public void UnknownCodeGivesNull()
        {
            // Input matching no format gives null rather than an exception.
            Assert.Null(new ServiceKitParser().ParseFromString("12345"));
        }
    }
}
