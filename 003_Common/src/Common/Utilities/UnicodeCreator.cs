namespace Melrinex.Common.Utilities
{
    public class UnicodeCreator
    {

        public static string GetStringfromCode(string codeToString)
        {
            var codeString = codeToString;
            var htmlDecode = string.Empty;

            for (var i = 0; i < codeString.Length; i += 2)
            {
                //get 2 digits to be used to create char
                var hex = codeString.Substring(i, 2);
                htmlDecode += (char)int.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            }
            return htmlDecode;
        }
    }
}
