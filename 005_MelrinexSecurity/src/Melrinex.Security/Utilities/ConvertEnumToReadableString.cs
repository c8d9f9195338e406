namespace Melrinex.Security.Utilities
{
    public class ConvertEnumToReadableString
    {
        public static string GetSpanishResetPasswordReasonExceptions(long eReason, long eLang)
        {
            switch (eLang)
            {
                case (2):
                    switch (eReason)
                    {
                        case 1:
                            return "Your account has been deactivated for security reasons, max wrong attemps was reached, please contact your sistem administrator for more information.";

                        case 2:
                            return "Your password must be changed for security reasons.";

                        case 3:
                            return "Your account has been deactivated because you haven't logged in during the past four months.";

                        case 4:
                            return "To continue you must change your password.";

                        default:
                            return "Your account has been blocked, please contact your system administrator for more information.";
                    }

                default:
                    switch (eReason)
                    {
                        case 1:
                            return "Por razones de seguridad, Usuario desactivado por límite de intentos, contacte a su administrador para más información";

                        case 2:
                            return "Por razones de seguridad, Es necesario cambiar su contraseña para poder continuar ";

                        case 3:
                            return "Debido a la inactividad de tu cuenta por medidas de seguridad se ha deshabilitado tu usuario por lo que deberás restablecer tu contraseña";

                        case 4:
                            return "Antes de continuar es necesario que cambie su contraseña";

                        default:
                            return "Por razones de seguridad, tu usuario ha sido bloqueado, contacte a su adminisrador para mayor información";
                    }
            }
        }

        public static string GetSpanishResetPasswordReason(long eReason, long eLang)
        {
            switch (eLang)
            {
                case (2):
                    switch (eReason)
                    {
                        case 1:
                            return "Max failed attempt limit reached";

                        case 2:
                            return "New user";

                        case 3:
                            return "User inactivity";

                        case 4:
                            return "Reset password request";

                        default:
                            return "";
                    }

                default:
                    switch (eReason)
                    {
                        case 1:
                            return "Máximo número de intentos alcanzados";

                        case 2:
                            return "Nuevo usuario";

                        case 3:
                            return "Inactividad del usuario";

                        case 4:
                            return "Solicitud de Restablecimiento de contraseña";

                        default:
                            return "";
                    }
            }
        }

    }
}
