// A small replacement for the Boo.Lang runtime, which no registry serves: only the two members
// that the game's scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's string + int: the number's text appended to the string.
        public static string op_Addition(string lhs, int rhs)
        {
            return lhs + rhs;
        }

        // A value already of the type is returned as it is; any other is converted to it.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
            {
                return value;
            }
            return Convert.ChangeType(value, toType);
        }
    }
}
