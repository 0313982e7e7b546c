// A stand-in for Boo's runtime, which no registry serves here: only the members the game's scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string text, object value)
        {
            return text + value;
        }

        public static object Coerce(object value, Type type)
        {
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }
}
