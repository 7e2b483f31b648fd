// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: it says what it was asked.
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void LogOut() { Consola.Escribir("Facebook: LogOut"); }
    }
}
