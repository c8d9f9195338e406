/*
 * Defines an ApplicationException subtype for access by a non-system user, with message and
 * message-plus-inner-exception constructors.
 */
using System;

namespace Melrinex.Security.Exception
{
    public class NonSystemUserAccessException : ApplicationException
    {
        public NonSystemUserAccessException(string message)
            : base(message)
        {
        }

        public NonSystemUserAccessException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
