/*
 * Application exception that carries a message and optionally an inner exception; it adds no
 * members.
 */
using System;

namespace Melrinex.Common.Exception
{
    public class FriendlyExceptionBase : ApplicationException
    {
        public FriendlyExceptionBase(string message) : base(message)
        {
        }

        public FriendlyExceptionBase(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
