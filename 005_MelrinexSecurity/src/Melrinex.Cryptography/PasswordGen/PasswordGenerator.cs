/*
 * Builds random passwords by mapping each byte from a cryptographic random generator onto a fixed
 * set of characters. The Language enum ties its single member to an ELANG value.
 */
using System.Security.Cryptography;
using Melrinex.Common.State;

namespace Melrinex.Cryptography.PasswordGen
{
    public enum Language
    {
        Español = (int)ELANG.Spanish
    }

    public static class PasswordGenerator
    {
        /// <summary>
        /// This set has 57 characters and leaves out l, I, O, 0 and 1.
        /// </summary>
        private const string PasswordChars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        public static string CreateRandomPassword(int passwordLength)
        {
            var randomBytes = new byte[passwordLength];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            var chars = new char[passwordLength];
            for (int i = 0; i < passwordLength; i++)
            {
                // For example, byte 200 gives 200 % 57 = 29, which is the character 'E'.
                chars[i] = PasswordChars[randomBytes[i] % PasswordChars.Length];
            }
            return new string(chars);
        }
    }
}
