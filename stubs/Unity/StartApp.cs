// Stand-in for the StartApp ad SDK, an ad service: it says what it was asked; no ad is shown, so
// the back key is never taken by an ad.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() { Consola.Escribir("StartApp: loadAd (no se muestra ningún anuncio)"); }

        public static bool onBackPressed(string nombre)
        {
            Consola.Escribir("StartApp: onBackPressed(" + nombre + ")");
            return false;
        }
    }
}
