/*
 * Turns an entity type number into a display name in the language picked by a numeric code: 2
 * selects English, and any other code selects Spanish.
 */
using System;

namespace Melrinex.Logging.Utilities
{
    public class ConvertEnumToReadableString
    {
        #region public methods

        public static string GetSpanishEntities(long eEntityType, long eLang)
        {
            switch (eLang)
            {
                case 2:
                    switch (eEntityType)
                    {
                        case (long)Type.EEntitiyType.Allowance:
                            return "Allowances";
                        case (long)Type.EEntitiyType.User:
                            return "Users";
                    }
                    break;
                default:
                    switch (eEntityType)
                    {
                        case (long)Type.EEntitiyType.Allowance:
                            return "Gastos";
                        case (long)Type.EEntitiyType.User:
                            return "Usuarios";
                    }
                    break;
            }
            // Reached when the type matches no member; for example, type 3 with code 1 returns an
            // empty string rather than throwing.
            return "";
        }
        #endregion
    }
}
