using System;
using System.Collections.Generic;
using Melrinex.Common.Exception;

namespace Melrinex.Common.Utilities
{
    /// <summary>
    /// This Class represents a common space where all 
    /// Common methods havbe its root including
    /// validations, non specific conversibles operations, etc.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// This method is the core method that validates the length of a string,
        /// is essentially used to check the max length of the data vs the max length 
        /// defined in the database
        /// </summary>
        /// <param name="inputString">String to Validate</param>
        /// <param name="maxLenght">Max Length in SAT, The Maximun Number of chars</param>
        /// <returns>The same string when its length is allowed</returns>
        /// <exception cref="FriendlyExceptionBase">FriendlyExceptionBase when the string is too long</exception>
        public static string ValidateLength(this string inputString, long maxLenght)
        {
            // Null and empty strings pass unchanged. The exception message embeds the whole
            // rejected input.
            if (!string.IsNullOrEmpty(inputString))
            {
                if (inputString.Length > maxLenght)
                {
                    throw new FriendlyExceptionBase("Longitud máxima excedida para : " + inputString +
                                             ". Máximo permitido: " + maxLenght);
                }
            }

            return inputString;
        }

        /// <summary>
        /// Same check and message as ValidateLength.
        /// </summary>
        public static string ValidateLenght(this string inputString, long maxLenght)
        {
            if (!string.IsNullOrEmpty(inputString))
            {
                if (inputString.Length > maxLenght)
                {
                    throw new FriendlyExceptionBase("Longitud máxima excedida para : " + inputString +
                                             ". Máximo permitido: " + maxLenght);
                }
            }

            return inputString;
        }

        public static string TrunkLength(this string inputString, long maxLenght)
        {
            if (!string.IsNullOrEmpty(inputString))
            {
                if (inputString.Length > maxLenght)
                {
                        // The cast is reached only when Length exceeds maxLenght, so maxLenght
                        // then fits in an int. A negative maxLenght makes Substring throw
                        // ArgumentOutOfRangeException.
                        return inputString.Substring(0, (int)maxLenght);
                }
            }

            return inputString;

        }

        public static string TrunkLenght(this string inputString, long maxLenght)
        {
            if (!string.IsNullOrEmpty(inputString))
            {
                if (inputString.Length > maxLenght)
                {
                    return inputString.Substring(0, (int)maxLenght);
                }
            }

            return inputString;

        }

        /// <summary>
        /// Returns a non null string, otherwise an empty string
        /// </summary>
        /// <param name="stringToValidate">StringToValidate</param>
        /// <returns>This method never returns a null string</returns>
        public static string GetNoNullString(this string stringToValidate)
        {
            if (string.IsNullOrEmpty(stringToValidate))
                return string.Empty;

            return stringToValidate;
        }

        /// <summary>
        /// Returns a non nan double, otherwise throws an exception
        /// </summary>
        /// <param name="doubleToValidate">Double</param>
        /// <returns>The correct double, or an exception If is NAN</returns>
        /// <exception cref="FriendlyExceptionBase">FriendlyExceptionBase when the double is System.NAN</exception>
        public static double GetNoNanDouble(this double doubleToValidate)
        {
            // Only NaN is rejected; positive and negative infinity are returned as they are.
            if (double.IsNaN(doubleToValidate))
                throw new FriendlyExceptionBase(string.Format("El Valor {0} es inválido",doubleToValidate));

            return doubleToValidate;
        }

        /// <summary>
        /// Gets the number of the amount formatted to be send in th xml
        /// </summary>
        /// <param name="doubleToValidate">The number to Convert</param>
        /// <returns>A string Formatted properly for the CFDI</returns>
        public static string ToCurrency(this double doubleToValidate)
        {
            // Uses the current culture's separators and rounds to two places. Under an English
            // culture, 1234.5 gives "$1,234.50" and -3 gives "$-3.00".
            return string.Format("${0}", doubleToValidate.ToString("#,##0.00"));
        }

        /// <summary>
        /// Gets the number of the amount formatted to be send in th xml
        /// </summary>
        /// <param name="doubleToValidate">The number to Convert</param>
        /// <returns>A string Formatted properly for the CFDI</returns>
        /// <exception>Never returns an exception, always returns 0.00text</exception>
        public static string ToCurrency(this string doubleToValidate)
        {
            double value;
            // A failed parse leaves value at 0, so null, empty or unparsable text all give
            // "$0.00".
            double.TryParse(doubleToValidate, out value);
            return string.Format("${0}", value.ToString("#,##0.00"));
        }

        /// <summary>
        /// Validates that 2 doubles match
        /// </summary>
        /// <param name="a">A double</param>        
        /// <param name="b">A double</param>
        /// <param name="difference">Difference allowed 1000th of cents</param>
        /// <returns>True if the match</returns>
        public static bool IsApproximately(double a, double b, double difference)
        {
            var dif = Math.Abs(a - b);
            // Rounding to cents happens before the comparison. With difference 0.001, a gap of
            // 0.004 rounds to 0.00 and matches, while a gap of 0.006 rounds to 0.01 and does not.
            dif = Math.Round(dif, 2);
            if (dif <= difference)
                return true;

            dif = Math.Abs(b - a);
            dif = Math.Round(dif, 2);
            if (dif <= difference) 
                return true;    

            return false;            
        }

        public static string AddDecimalsToDouble(double value, int decimals)
        {
            // ToString follows the current culture and may use exponent notation, so split[1]
            // exists only when the text contains a '.'. When it doesn't, indexing throws and the
            // catch builds the result.
            var split = value.ToString().Split('.');
            try
            {
                // PadRight never shortens: value 3.5 with 2 decimals gives "3.50", but 3.456 with
                // 2 stays "3.456".
                var numdecimals = split[1].PadRight(decimals, '0');
                return split[0] + "." + numdecimals;
            }
            catch (System.Exception)
            {
                // A whole number gets the requested zeros, e.g. 3 with 2 gives "3.00". Any other
                // value without a '.' is returned as its whole text.
                return decimals > 0 && value % 1 == 0 ? split[0] + "." + new string('0', decimals) : split[0];
            }
        }


        /// <summary>
        /// Validates de post information sent by the end user, this limits the lenght of each file and assert important data is provided
        /// </summary>
        public static string ValidateFields(Dictionary<string,string> obligtoryStrings,
            Dictionary<string,string> doubles,Dictionary<string,string> longs)
        {
            
            // Errors are collected rather than thrown, one per line. An empty result means every
            // field passed.
            string error = "";
            foreach(var item in doubles)
            {
                try
                {
                    Convert.ToDouble(item.Value);
                }
                catch (System.Exception)
                {
                    if (error != "")
                        error += "\n";
                    error += "El valor '" + item.Value + "' de la columna " + item.Key + " no es una entrada válida tipo Numérico/decimal";
                    continue;
                }                
            }

            foreach (var item in obligtoryStrings)
            {
                 // Only exactly "" is rejected; null and whitespace-only values pass.
                 if (item.Value == "")
                 {
                     if (error != "")
                         error += "\n";
                     error += "el valor '" + item.Value + "' de la columna " + item.Key + " no es una entrada válida tipo Texto";
                     continue;
                 }
            }

             foreach (var item in longs)
            {
                try
                {
                    // Fractional text such as "1.5" and values outside the long range are
                    // rejected.
                    Convert.ToInt64(item.Value);
                }
                catch (System.Exception)
                {
                    if (error != "")
                        error += "\n";
                    error += "el valor '" + item.Value + "' de la columna " + item.Key + " no es una entrada válida tipo Numérico";
                }                
            }

            return error;
        }

    }
}
