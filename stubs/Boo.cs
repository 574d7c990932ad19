// Stand-in for Boo's runtime (Boo.Lang), which cannot be had here: the members the scripts call.
namespace Boo.Lang
{
    public class Hash : System.Collections.Hashtable
    {
    }

    public static class Builtins
    {
        public static void print(object message) => System.Console.WriteLine(message);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>A boxed number, int or float, to int.</summary>
        public static int UnboxInt32(object value) => System.Convert.ToInt32(value);
    }
}
