/*
 * Entity kinds being logged; their numeric values are what ObjectType stores.
 */
using System;

namespace Melrinex.Logging.Type
{
    public enum EEntitiyType
    {
        Allowance=1,
        User=2
    }
}
