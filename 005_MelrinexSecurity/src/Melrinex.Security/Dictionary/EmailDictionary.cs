/*
 * Turns an email-related message code into user-facing text in Spanish or English. The internal
 * overload picks the language from the logged-in user, and the private overload maps the code.
 */
using System.Collections.Generic;
using Melrinex.Common.Utilities;
using Melrinex.Common.State;
using Melrinex.Security.VEM;

namespace Melrinex.Security.Dictionary
{
    class EmailDictionary
    {
        internal static string GetExceptionByCode(long code, LoggedInUserVem loggedInUserVem)
        {
            // A language id of zero or below falls back to Spanish. English text is returned only
            // when the cast value equals English.
            ELANG elan = loggedInUserVem.ELanguageId > 0 ? (ELANG)loggedInUserVem.ELanguageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        private static string GetExceptionByCode(long code, ELANG elan, string param1, string param2, string param3, string param4)
        {
            switch (code)
            {
                case 101:
                    return elan != ELANG.English
                    ? "No es posible continuar, debe realizar una validación de correo electrónico"
                    : "Unable to continue, you must validate your e-mail address";
            }
            return "";
        }
    }
}
