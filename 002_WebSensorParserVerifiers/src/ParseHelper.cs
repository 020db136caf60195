/*
 * The number parsers use the invariant culture, so a decimal comma never counts; the string check
 * tests length before pattern, so an overlong value reports a length error even when the pattern
 * would fail too.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// Conversions of message text. Each throws a ParseException naming the field on bad input.
    /// </summary>
    public static class ParseHelper
    {
        public static int StringToInt(string input, string name)
        {
            // Integer style allows surrounding white space and a leading sign but no separators: "
            // -12 " gives -12, while "1,000" or a value beyond the range of int fails.
            if (!int.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result))
                throw new ParseException("Bad integer in '" + name + "': " + input);
            return result;
        }

        public static double StringToDouble(string input, string name)
        {
            // Float style adds a decimal point and an exponent: "2.5e1" gives 25, while "2,5"
            // fails.
            if (!double.TryParse(input, NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
                throw new ParseException("Bad number in '" + name + "': " + input);
            return result;
        }

        /// <summary>
        /// "0" or "1", white space around it allowed.
        /// </summary>
        public static bool String01ToBool(string input, string name)
        {
            return String01ToBoolStrict(input.Trim(), name);
        }

        /// <summary>
        /// Exactly "0" or "1".
        /// </summary>
        public static bool String01ToBoolStrict(string input, string name)
        {
            // Only a single character passes the length check, so "01" fails on length and "x" on
            // the pattern.
            return String(input, name, 1, 1, "^[01]$") == "1";
        }

        public static string String(string input, string name, int minLen, int maxLen, string regex)
        {
            if (input.Length < minLen || input.Length > maxLen)
                throw new ParseException("Bad length of '" + name + "': " + input);
            if (!Regex.IsMatch(input, regex))
                throw new ParseException("Bad value of '" + name + "': " + input);
            return input;
        }

        public static void CheckString(string input, string name, int minLen, int maxLen, string regex)
        {
            String(input, name, minLen, maxLen, regex);
        }
    }
}
