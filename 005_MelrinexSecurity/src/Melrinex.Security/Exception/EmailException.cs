/*
 * An ApplicationException that carries a message and can also carry the inner exception that
 * caused it.
 */
using System;

namespace Melrinex.Security.Exception
{
    public class EmailException : ApplicationException
    {
        public EmailException(string message)
            : base(message)
        { }

        public EmailException(string message, System.Exception inner)
            : base(message, inner)
        { }
    }
}
