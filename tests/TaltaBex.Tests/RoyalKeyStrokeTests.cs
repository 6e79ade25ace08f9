/*
 * Checks how RoyalKeyStroke reads a raw key-sequence value. Braced names become press, hold,
 * release or wait strokes with a key or a duration. Unknown or malformed values, and any value
 * when parsing is turned off, stay String strokes with key None, and RawValue is always kept as
 * given.
 */
using TaltaBex.Utils;
using Xunit;
using static TaltaBex.Utils.RoyalKeyStroke;

namespace TaltaBex.Tests
{
    public class RoyalKeyStrokeTests
    {
        /// <summary>
        /// "{RELEASE:WIN}" maps to LeftWinOrCmd, and plain text or an unknown name gives a String
        /// stroke with no key.
        /// </summary>
        [Theory]
        [InlineData("{ENTER}", KeyStrokeTypes.Press, KeyStrokeKeys.Enter)]
        [InlineData("{HOLD:SHIFT}", KeyStrokeTypes.Hold, KeyStrokeKeys.Shift)]
        [InlineData("{RELEASE:WIN}", KeyStrokeTypes.Release, KeyStrokeKeys.LeftWinOrCmd)]
        [InlineData("hello", KeyStrokeTypes.String, KeyStrokeKeys.None)]
        [InlineData("{NOSUCHKEY}", KeyStrokeTypes.String, KeyStrokeKeys.None)]
        public void RawValueBecomesStrokeTypeAndKey(string rawValue, KeyStrokeTypes type, KeyStrokeKeys key)
        {
            var stroke = new RoyalKeyStroke(rawValue);

            Assert.Equal(type, stroke.StrokeType);
            Assert.Equal(key, stroke.Key);
            Assert.Equal(rawValue, stroke.RawValue);
        }

        [Fact]
        public void WaitTakesItsDuration()
        {
            var stroke = new RoyalKeyStroke("{WAIT:250}");

            Assert.Equal(KeyStrokeTypes.Wait, stroke.StrokeType);
            Assert.Equal(250, stroke.WaitDuration);
        }

        [Theory]
        [InlineData("{WAIT:soon}")]
        [InlineData("{HOLD:F1}")]
        public void MalformedValueStaysText(string rawValue)
        {
            Assert.Equal(KeyStrokeTypes.String, new RoyalKeyStroke(rawValue).StrokeType);
        }

        [Fact]
        public void UnparsedValueIsTypedAsText()
        {
            // With parsing off, even a valid "{ENTER}" is treated as text.
            var stroke = new RoyalKeyStroke("{ENTER}", parseRawValue: false);

            Assert.Equal(KeyStrokeTypes.String, stroke.StrokeType);
            Assert.Equal(KeyStrokeKeys.None, stroke.Key);
        }
    }
}
