/*
 * Builds a string from pairs of hex digits, one character per pair, so "4142" becomes "AB" and
 * each character stays between 0 and 255.
 */
namespace Melrinex.Common.Utilities
{
    public class UnicodeCreator
    {

        public static string GetStringfromCode(string codeToString)
        {
            var decoded = string.Empty;

            // An odd length makes Substring throw on the last pair, and a non-hex pair makes
            // int.Parse throw FormatException.
            for (var i = 0; i < codeToString.Length; i += 2)
            {
                //get 2 digits to be used to create char
                var hex = codeToString.Substring(i, 2);
                decoded += (char)int.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            }
            return decoded;
        }
    }
}
