/*
 * Maps numeric security error codes to message text in English or Spanish. Each outer overload
 * first turns either the logged-in user's language id or a raw language id into an ELANG, with
 * Spanish when the id is zero or negative. It then fills any parameter it does not take with an
 * empty string and calls the private switch. The switch groups codes by hundreds: applications,
 * partner and branch lookup, partners, permissions, roles, sub permissions, users, and partner
 * user limits. It inserts up to three caller-supplied values into the text, and a code with no
 * case yields an empty string rather than an exception.
 */
using Melrinex.Common.State;
using Melrinex.Common.Utilities;
using Melrinex.Security.VEM;
using System.Collections.Generic;
using System.Linq;

namespace Melrinex.Security.Dictionary
{
    /// <summary>
    /// Holds no fields, and every member is static. The result depends only on the code, the
    /// language and the parameters passed, so two calls with the same inputs return equal strings.
    /// </summary>
    public class SecurityDictionary
    {
        /// <summary>
        /// Takes three values and the session user. The user object must not be null: reading
        /// ELanguageId on null throws NullReferenceException before any lookup happens.
        /// </summary>
        internal static string GetExceptionByCode(long code, string param1, string param2, string param3, LoggedInUserVem loggedInUserVem)
        {
            // Example: ELanguageId 0 gives Spanish. A positive id is cast to ELANG as is, with no
            // check that it names a defined member. Any result other than English still selects
            // the Spanish text.
            ELANG elan = loggedInUserVem.ELanguageId > 0 ? (ELANG)loggedInUserVem.ELanguageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, param1, param2, param3);
        }
        
        /// <summary>
        /// Takes two values; the third slot is passed as empty. Messages that use param3, such as
        /// 101 and 818, therefore show nothing in that position.
        /// </summary>
        internal static string GetExceptionByCode(long code, string param1, string param2, LoggedInUserVem loggedInUserVem)
        {
            ELANG elan = loggedInUserVem.ELanguageId > 0 ? (ELANG)loggedInUserVem.ELanguageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, param1, param2, string.Empty);
        }

        /// <summary>
        /// The only public overload that takes the user object. It takes one value, which codes
        /// such as 505, 506, 510 to 513, 804 and 820 insert into their text.
        /// </summary>
        public static string GetExceptionByCode(long code, string param1, LoggedInUserVem loggedInUserVem)
        {
            ELANG elan = loggedInUserVem.ELanguageId > 0 ? (ELANG)loggedInUserVem.ELanguageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, param1, string.Empty, string.Empty);
        }
        
        /// <summary>
        /// Takes no values and is meant for fixed messages. For a code whose text expects values,
        /// those places render empty: 108 shows "()" for both partner slots.
        /// </summary>
        internal static string GetExceptionByCode(long code, LoggedInUserVem loggedInUserVem)
        {
            ELANG elan = loggedInUserVem.ELanguageId > 0 ? (ELANG)loggedInUserVem.ELanguageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The languageId overloads mirror the user-object ones for callers that hold only a raw id
        /// and no session user. The same rule applies: languageId -1 or 0 both give Spanish, and a
        /// positive id is cast directly.
        /// </summary>
        internal static string GetExceptionByCode(long code, string param1, string param2, string param3, long languageId)
        {
            ELANG elan = languageId > 0 ? (ELANG)languageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, param1, param2, param3);
        }

        /// <summary>
        /// Two values with a raw language id; param3 is sent as empty, as in the user-object form.
        /// </summary>
        internal static string GetExceptionByCode(long code, string param1, string param2, long languageId)
        {
            ELANG elan = languageId > 0 ? (ELANG)languageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, param1, param2, string.Empty);
        }

        /// <summary>
        /// One value with a raw language id; param2 and param3 are sent as empty, so only param1
        /// can appear in the text.
        /// </summary>
        internal static string GetExceptionByCode(long code, string param1, long languageId)
        {
            ELANG elan = languageId > 0 ? (ELANG)languageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, param1, string.Empty, string.Empty);
        }

        /// <summary>
        /// Public form that needs neither values nor a session user, so it can be called before
        /// anyone has signed in.
        /// </summary>
        public static string GetExceptionByCode(long code, long languageId)
        {
            ELANG elan = languageId > 0 ? (ELANG)languageId : ELANG.Spanish;
            return GetExceptionByCode(code, elan, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Each case returns at once, so the order of cases does not matter and no case falls
        /// through to another. Values are joined with +, and C# treats a null string in + as empty,
        /// so null arguments give blank slots instead of an error.
        /// </summary>
        private static string GetExceptionByCode(long code, ELANG elan, string param1, string param2, string param3)
        {
            switch (code)
            {
                // Uses all three slots: param1 goes inside the parentheses after the partner ID,
                // and param2 and param3 go in the quoted Email hits and Max Hits values. Example:
                // "5", "0", "" gives "(5) ... (Email hits: '0' Max Hits: '')".
                case 101:
                    // The test is elan != English rather than a check for Spanish, so every
                    // non-English value, including undefined cast values, gets the Spanish text.
                    return elan != ELANG.English
                        ? "No se puede registrar una nueva aplicación sin Id del partner principal (" + param1 + ") o sin numero de hits permitidos (Email hits: '" + param2 + "' Max Hits: '" + param3 + "')  verifique sus datos"
                        : "Cannot register a new application without ID from main partner (" + param1 + ") or without number of allowed hits (Email hits: '" + param2 + "' Max Hits: '" + param3 + "')  Verify your data";
                // Codes 102 to 107 are fixed authorization texts for creating, searching and
                // updating applications and for reading their users and partners. None of them
                // inserts a value.
                case 102:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logeado no está autorizado para crear Aplicaciones"
                        : "The logged in user is not authorized to create applications";
                case 103:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logeado no esta autorizado para buscar Aplicaciones"
                        : "The logged in user is not authorized to search applications";
                case 105:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logeado no está autorizado para actualizar Aplicaciones"
                        : "The logged in user is not authorized to update applications";
                case 106:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logeado no está autorizado para consultar usuarios de Aplicaciones"
                        : "The logged in user is not authorized to search application's user";
                case 107:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logeado no está autorizado para consultar Partners de Aplicaciones"
                        : "The logged in user is not authorized to search application's partner";
                // param1 is shown as the current main partner and param2 as the replacement value,
                // in the same order in both languages, so callers must pass them in that order.
                case 108:
                    return elan != ELANG.English
                        ? "El partner principal de la aplicaciòn (" + param1 + ") no puede ser reemplazado por un partner nulo (" + param2 + ") verifique sus datos"
                        : "The application main partner (" + param1 + ") cannot be replaced by null partner (" + param2 + ") verify your data.";
                // 201 and 202 take no values and return fixed not-found text, for a partner and
                // for a branch.
                case 201:
                    return elan != ELANG.English
                        ? "El socio que está buscando no ha sido encontrado."
                        : "The searched partner was not found";
                case 202:
                    return elan != ELANG.English
                        ? "La sucursal que está buscando no ha sido encontrada."
                        : "The searched branch was not found";
                // Codes 301 to 304 are fixed texts about inactive users, unavailable users,
                // duplicate partners and application permissions.
                case 301:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logueado no está activo y por lo consecuente no puede crear nuevos Partners"
                        : "The logged in user is not active so it cannot create new partners";
                case 302:
                    return elan != ELANG.English
                        ? "El usuario que necesita no está disponible para mayor informacion contacte a su Administrador"
                        : "The requested user is not available; please contact your system administrator for more information";
                case 303:
                    return elan != ELANG.English
                        ? "El socio que desea agregar ya existe en la Aplicación"
                        : "The partner you're are trying to add, already exist";
                case 304:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logueado no está autorizado para realizar acciones en las aplicaciones"
                        : "The logged in user is not authorized to perform actions in the applications";
                // param1 fills the parentheses for the rejected name and param2 those for the
                // partner id. Swapping them prints the id where the name belongs.
                case 305:
                    return elan != ELANG.English
                        ? "No puede cambiar el nombre del partner por un valor vacío (" + param1 + ") o no existe el partner con el id (" + param2 + ")"
                        : "You cannot change the partner name for an empty value (" + param1 + ") or there is no partner with the Id (" + param2 + ")";                
                // param1 and param2 are joined with " - " inside one pair of parentheses. Example:
                // "12" and "abc" give "(12 - abc)".
                case 306:
                    return elan != ELANG.English
                        ? "El usuario con id (" + param1 + " - " + param2 + ") no es usuario de sistema"
                        : "The user id: (" + param1 + " - " + param2 + ") is not system user";
                // Fixed text asking for the partner's initial operation date to be set before
                // continuing.
                case 401:
                    return elan != ELANG.English
                        ? "Por favor, para continuar, configure en consola la fecha inicial de operaciones de este partner."
                        : "To continue, please set partner initial operation date on admin console.";
                // Codes 501 to 504 are fixed texts for permission creation, invalid role and list
                // access; 505 is the first in this group to insert a value.
                case 501:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logueado no está autorizado para crear Permisos"
                        : "The logged in user isn't authorized to create permissions";
                case 502:
                    return elan != ELANG.English
                        ? "El rol con el que desea accesar no es válido, contacte a su Administrador"
                        : "The user role you're trying to login, is not valid, please contact your system administrator";
                case 503:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logueado no está autorizado para ver la lista de Permisos"
                        : "The current logged in user is not authorized to see permission list";
                case 504:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logueado no está autorizado para ver la lista de Subpermisos"
                        : "The logged in user isn't authorized to see sub permission list";
                // param1 is placed in parentheses as the user id. An empty param1, as from the
                // no-value overloads, shows "()".
                case 505:
                    return elan != ELANG.English
                        ? "El usuario con id (" + param1 + ") no es System user o no se encuentra activo"
                        : "The user with ID (" + param1 + ") is not System user or it's deactivated";
                // param1 is wrapped in single quotes as the permission id, for example "'42'".
                case 506:
                    return elan != ELANG.English
                        ? "El permiso con id '" + param1 + "' no fue encontrado o no existe"
                        : "The permission with ID: '" + param1 + "' was not found, or doesn't exist";
                case 507:
                    return elan != ELANG.English
                        ? "No cuentas con permisos para eliminar un permiso consulta con tu administrador"
                        : "You haven't got permission yet to delete permissions, please contact to your system administrator";
                case 508:
                    return elan != ELANG.English
                        ? "No cuentas con los permisos necesarios para reactivar un permiso consulta con tu administrador"
                        : "You haven't got permission yet to activate permissions, please contact to your system administrator";
                case 509:
                    return elan != ELANG.English
                        ? "Categoría no encontrada."
                        : "Category was not found";
                // Codes 510 to 513 build the text with string.Format instead of +, with {0} taking
                // param1. A null argument formats as empty, so no exception is thrown. Example:
                // param1 "Sales" gives "Permission 'Sales' isn't configured multi language" in
                // English.
                case 510:
                    return elan != ELANG.English
                        ? string.Format("Permiso '{0}' no ha sido configurado para multi lenguaje", param1)
                        : string.Format("Permission '{0}' isn't configured multi language", param1);
                case 511:
                    return elan != ELANG.English
                        ? string.Format("Categoría '{0}' no ha sido configurado para multi lenguaje", param1)
                        : string.Format("Category '{0}' isn't configured multi language", param1);
                case 512:
                    return elan != ELANG.English
                        ? string.Format("Sub permiso '{0}' no ha sido configurado para multi lenguaje", param1)
                        : string.Format("Sub Permission '{0}' isn't configured multi language", param1);
                case 513:
                    return elan != ELANG.English
                        ? string.Format("Rol '{0}' no ha sido configurado para multi lenguaje", param1)
                        : string.Format("The role '{0}' isn't configured multi language", param1);
                case 601:
                    return elan != ELANG.English
                        ? "El usuario con el que está logueado no tiene permiso para crear un Rol"
                        : "The logged in user isn't authorized to create a user role";
                // param1 fills the first parentheses as the earlier level and param2 the second as
                // the new value. Example: "3" and "" give "(3) ... ()".
                case 602:
                    return elan != ELANG.English
                        ? "No puede cambiar el nivel de rol anterior (" + param1 + ") por un valor nulo (" + param2 + ")"
                        : "You can't chage the role level, previously role (" + param1 + ") to a null value (" + param2 + ")";
                case 603:
                    return elan != ELANG.English
                        ? "El rol con el que desea accesar no es válido, contacte a su Administrador"
                        : "The user role you're trying to sign in it's invalid, please contact to your system administrator";
                case 604:
                    return elan != ELANG.English
                        ? "El role que necesita no está disponible para mayor información contacte a su Administrador"
                        : "The user role is not available please contact to your system administrator for more information";
                case 605:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logueado no está autorizado para ver los roles"
                        : "The logged in user isn't authorized to see user role list";
                // Only param1 is shown, in parentheses at the end of the text.
                case 606:
                    return elan != ELANG.English
                        ? "El nivel de rol no puede ser nulo verifique sus datos (" + param1 + ")"
                        : "The user role level cannot be null, please verify your data (" + param1 + ")";
                // Codes 607 to 610 are fixed texts about invalid roles, role activation rights and
                // users without an assigned role.
                case 607:
                    return elan != ELANG.English
                        ? "El rol proporcionado es incorrecto o no existe, verifique sus datos"
                        : "The input role level is not valid; please verify your data";
                case 608:
                    return elan != ELANG.English
                        ? "No cuentas con permisos para desactivar un rol consulta a tu administrador"
                        : "You haven't got permission to deactivate a user role. Please contact your system administrator";
                case 609:
                    return elan != ELANG.English
                        ? "No cuentas con permisos para activar un rol consulta a tu administrador"
                        : "You haven't got permission to activate a user role. Please contact your system administrator";
                case 610:
                    return elan != ELANG.English
                        ? "El usuario con el que desea ingresar al sistema no tiene un perfil asignado, contacte a su Administrador"
                        : "The user you're trying to access doesn't have an assigned role, please contact your system administrator";
                case 701:
                    return elan != ELANG.English
                        ? "El subPermiso que desea agregar ya existe"
                        : "The sub permission you're trying to create already exist";
                case 702:
                    return elan != ELANG.English
                        ? "El usuario con el que se encuentra logueado no está autorizado para crear Permisos"
                        : "The logged in user isn't authorized to create sub permissions";
                // param1 is placed in parentheses as the sub permission id. The other 7xx codes
                // insert no values.
                case 703:
                    return elan != ELANG.English
                        ? "El sub permiso id (" + param1 + ") no fue encontrado o no existe verifique sus datos"
                        : "The sub permission with ID (" + param1 + ") was not found or doesn't exists, verify input data";
                case 704:
                    return elan != ELANG.English
                        ? "No cuentas con los permisos necesarios para eliminar un subpermiso consulta con tu administrador"
                        : "You don't have permission to delete a sub permission, please contact to your system administrator";
                case 705:
                    return elan != ELANG.English
                        ? "No cuentas con los permisos necesarios para activar un sub permiso"
                        : "You don't have permission to activate a sub permission";
                // Codes 801 to 821 are fixed texts for sign-in, registration and user management,
                // except 804, 818 and 820, which insert values.
                case 801:
                    return elan != ELANG.English
                        ? "El código de verificación es incorrecto, revise su correo o intente de nuevo."
                        : "The verification code it's invalid,please check your email and try again";
                case 802:
                    return elan != ELANG.English
                        ? "El nombre de usuario ya existe, elija otro nombre"
                        : "The user name already exists,  please try another.";
                case 803:
                    return elan != ELANG.English
                        ? "La contraseña no coincide verifique y vuelva a intentarlo"
                        : "The password doesn't match, please verify";
                case 804:
                    // param1 is wrapped in single quotes as the partner shown in the text.
                    return elan != ELANG.English
                        ?  "El socio '" + param1 + "' no ha sido encontrado o se encuentra desactivado."
                        :  "The partner '" + param1 + "' was not found or it's deactivated";
                case 805:
                    return elan != ELANG.English
                        ? "El usuario con el que desea ingresar al sistema no tiene un perfil asignado, contacte a su Administrador"
                        : "The user you're trying to sign in doesn't have a user role, please contact to your system administrator";
                case 806:
                    return elan != ELANG.English
                        ? "El usuario con el que está logeado no se encuentra autorizado para realizar acciones sobre las Applicaciones"
                        : "The logged in user isn't authorized to modify applications";
                case 807:
                    return elan != ELANG.English
                        ? "El usuario deseado no ha sido encontrado o no cuenta con los permisos necesarios para actualizar al usuario"
                        : "The searched user was not found, or has not permission to update user"; 
                case 808:
                    return elan != ELANG.English
                        ? "El usuario no es válido elija otro"
                        : "The user it's invalid, please choose another";
                case 809:
                    return elan != ELANG.English
                        ? "El usuario no pertenece a ésta aplicación, verifique sus datos"
                        : "The user belongs to another application";
                case 810:
                    return elan != ELANG.English
                        ? "El usuario que está buscando no se encuentra"
                        : "User name was not found";
                case 811:
                    return elan != ELANG.English
                        ? "El usuario que necesita no está disponible para mayor información contacte a su Administrador"
                        : "The searched user in not available, please contact your system administrator";
                case 812:
                    return elan != ELANG.English
                        ? "La acción que desea realizar no está permitida, ya que se encuentra logueado a esta aplicación"
                        : "The action you're trying to perform it's not allowed, because it's sign in to current application";
                case 813:
                    return elan != ELANG.English
                        ? "La información del usuario no fué recibida correctamente verifique sus datos"
                        : "The user information was not received correctly, please verify and try again.";
                case 814:
                    return elan != ELANG.English
                        ? "La sucursal en la que se encuentra logueado, está inactiva, favor de cerrar sesión."
                        : "The logged in branch it's deactivated, please sing out";
                case 815:
                    return elan != ELANG.English
                        ? "No es posible crear un usuario con un rol inferior"
                        : "Cannot create user with a lower role level";
                case 816:
                    return elan != ELANG.English
                        ? "No es posible desactivar al usuario con el que está firmado"
                        : "Unable to deactivate logged in user";
                case 817:
                    return elan != ELANG.English
                        ? "No es posible realizar esta acción en otro momento, favor de validar su correo electrónico tomará solo 2 minutos."
                        : "Unable to perform this action in another moment, please verify your email account, it takes less than two minutes";
                // param1 and param2 are joined by a single space inside one pair of quotes, and
                // param3 is quoted separately as the id. Example: "A", "B", "7" give "user 'A B'
                // with Id '7'".
                case 818:
                    return elan != ELANG.English
                        ? "No fue posible localizar el 'UserRoleInApp' del usuario '" + param1 + " " + param2 + "' con Id '" + param3 + "'"
                        : "Unable to locate User role in app from user '" + param1 + " " + param2 + "' with Id '" + param3 + "'";
                case 819:
                    return elan != ELANG.English
                        ? "No tiene permiso para realizar esta acción"
                        : "You don't have permission to perform this action";
                // param1 is the allowed limit shown in parentheses. Example: "10" gives "allowed
                // (10)".
                case 820:
                    return elan != ELANG.English
                        ? "Usted ha alcanzado el máximo de usuarios permitidos (" + param1 + ")"
                        : "You've reached the max allowed users, allowed (" + param1 + ")";
                case 821:
                    return elan != ELANG.English
                        ? "No se puede recuperar su contraseña ya que no se ha confirmado el correo del usuario, si no recuerda su contraseña, por favor contacte a su administrador."
                        : "Cannot reset password because your email address has not been confirmed yet, if you've forgotten your password please contact your system administrator.";
                // The only 9xx case; it is fixed text about changing the number of users per
                // partner.
                case 901:
                    return elan != ELANG.English
                        ? "El usuario con el que está logueado no tiene permiso para modificar el número de usuarios por partner"
                        : "The logged in user isn't authorized to modify the number of user by partner";
            }
            // Any code without a case, such as 104 or 999, ends here. It returns an empty string
            // rather than throwing, in either language.
            return "";
        }

    }
}
