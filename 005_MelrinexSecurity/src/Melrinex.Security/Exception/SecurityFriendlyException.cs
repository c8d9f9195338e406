/*
 * Exception derived from FriendlyExceptionBase in the common library; both constructors pass the
 * message and the optional inner exception straight to that base.
 */
using System;
using Melrinex.Common.Exception;

namespace Melrinex.Security.Exception
{
    public class SecurityFriendlyException : FriendlyExceptionBase
    {
        public SecurityFriendlyException(string message) : base(message)
        {

        }

        public SecurityFriendlyException(string message, System.Exception inner)
            : base(message, inner)
        {

        }
    }
}
