/*
 * Maps a reset-password reason code and a language code to text shown to the user. Both methods
 * switch on language first and treat only the English value specially. Every other language value,
 * unknown ones included, goes to the Spanish texts, and within each language the methods switch on
 * the reason. The first method returns full sentences, the second short labels.
 */
using Melrinex.Common.State;
using Melrinex.Security.Type;

namespace Melrinex.Security.Utilities
{
    public class ConvertEnumToReadableString
    {
        /// <summary>
        /// Returns a full sentence. Any reason outside the four listed gets a generic
        /// account-blocked message rather than an error.
        /// </summary>
        public static string GetSpanishResetPasswordReasonExceptions(long eReason, long eLang)
        {
            switch (eLang)
            {
                case (long)ELANG.English:
                    // Reason and language arrive as long values and are compared with enum members
                    // cast to long, so any number is accepted without validation.
                    switch (eReason)
                    {
                        case (long)EResetPasswordReason.MaxFailedLoginAttempts:
                            return "Your account has been deactivated for security reasons, max wrong attemps was reached, please contact your sistem administrator for more information.";

                        case (long)EResetPasswordReason.NewUser:
                            return "Your password must be changed for security reasons.";

                        case (long)EResetPasswordReason.UserInactivity:
                            return "Your account has been deactivated because you haven't logged in during the past four months.";

                        case (long)EResetPasswordReason.ResetPasswordRequest:
                            return "To continue you must change your password.";

                        default:
                            return "Your account has been blocked, please contact your system administrator for more information.";
                    }

                // Reached for every language other than English, so a language value of, say, 99
                // still yields the Spanish sentence.
                default:
                    switch (eReason)
                    {
                        case (long)EResetPasswordReason.MaxFailedLoginAttempts:
                            return "Por razones de seguridad, Usuario desactivado por límite de intentos, contacte a su administrador para más información";

                        case (long)EResetPasswordReason.NewUser:
                            return "Por razones de seguridad, Es necesario cambiar su contraseña para poder continuar ";

                        case (long)EResetPasswordReason.UserInactivity:
                            return "Debido a la inactividad de tu cuenta por medidas de seguridad se ha deshabilitado tu usuario por lo que deberás restablecer tu contraseña";

                        case (long)EResetPasswordReason.ResetPasswordRequest:
                            return "Antes de continuar es necesario que cambie su contraseña";

                        default:
                            return "Por razones de seguridad, tu usuario ha sido bloqueado, contacte a su adminisrador para mayor información";
                    }
            }
        }

        /// <summary>
        /// Returns a short label for the same reasons. Unlike the sentence method, an unlisted
        /// reason yields an empty string in either language.
        /// </summary>
        public static string GetSpanishResetPasswordReason(long eReason, long eLang)
        {
            switch (eLang)
            {
                case (long)ELANG.English:
                    switch (eReason)
                    {
                        case (long)EResetPasswordReason.MaxFailedLoginAttempts:
                            return "Max failed attempt limit reached";

                        case (long)EResetPasswordReason.NewUser:
                            return "New user";

                        case (long)EResetPasswordReason.UserInactivity:
                            return "User inactivity";

                        case (long)EResetPasswordReason.ResetPasswordRequest:
                            return "Reset password request";

                        default:
                            return "";
                    }

                // Has the same fallback as the sentence method: any language value other than
                // English lands here.
                default:
                    switch (eReason)
                    {
                        case (long)EResetPasswordReason.MaxFailedLoginAttempts:
                            return "Máximo número de intentos alcanzados";

                        case (long)EResetPasswordReason.NewUser:
                            return "Nuevo usuario";

                        case (long)EResetPasswordReason.UserInactivity:
                            return "Inactividad del usuario";

                        case (long)EResetPasswordReason.ResetPasswordRequest:
                            return "Solicitud de Restablecimiento de contraseña";

                        default:
                            return "";
                    }
            }
        }

    }
}
