/*
 * Turns a numeric message code and the logged-in user's language into message text, with Spanish
 * and English versions for codes 101 to 103.
 */
using Melrinex.Common.State;
using Melrinex.Security.VEM;

namespace Melrinex.Security.Dictionary
{    
    internal class PasswordDictionary
    {
        internal static string GetExceptionByCode(long code, LoggedInUserVem loggedInUserVem)
        {
            // A language id of zero or less falls back to Spanish; for example, ELanguageId 0 with
            // code 102 yields the Spanish change-password message.
            ELANG userlanguage = loggedInUserVem.ELanguageId > 0 ? (ELANG)loggedInUserVem.ELanguageId : ELANG.Spanish;
            return GetExceptionByCode(code, userlanguage);
        }

        private static string GetExceptionByCode(long code, ELANG elan)
        {
            // Codes other than 101, 102 and 103 fall through to an empty string rather than
            // throwing.
            switch (code)
            {
                case 101:
                    switch (elan)
                    {
                        case ELANG.Spanish:
                            return "La contraseña no coincide verifique y vuelva a intentarlo";
                        // Every language other than Spanish gets the English text.
                        default:
                            return "The passonf doesn't match, verify and try again";
                    }
                case 102:
                    switch (elan)
                    {
                        case ELANG.Spanish:
                            return "El usuario debe cambiar su contraseña antes de continuar.";
                        default:
                            return "The user must change his password before continue";
                    }
                    case 103:
                    switch (elan)
                    {
                        case ELANG.Spanish:
                            return "El usuario que necesita no está disponible para mayor información contacte a su Administrador.";
                        default:
                            return "The user is not available, cantact to your system administrator for more information.";
                    }
            }
            return "";
        }
    }
}
