/*
 * Exception type derived from ApplicationException that carries a message and, optionally, the
 * inner exception that caused it.
 */
using System;

namespace Melrinex.Security.Exception
{
    public class PasswordException : System.ApplicationException
    {
        public PasswordException(string message)
            : base(message)
        {

        }

        public PasswordException(string message, System.Exception inner)
            : base(message, inner)
        {

        }
    }
}
