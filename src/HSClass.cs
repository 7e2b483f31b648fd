using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace HS
{
    /// <summary>
    /// Shared helpers: the game's texts in its language and the checks of the sign-in form.
    /// </summary>
    public static class HSClass
    {
        /// <summary>
        /// Returns the string of the game's language (PlayerPrefs "idioma": 0 Spanish, 1 Portuguese,
        /// 2 English), or texto when that string is empty.
        /// </summary>
        public static string cambiarIdioma(string texto, string es, string pt, string en)
        {
            return cambiarIdiomaViaVariable(PlayerPrefs.GetInt("idioma"), texto, new string[] { es, pt, en });
        }

        public static string cambiarIdiomaViaVariable(int idioma, string texto, string[] textos)
        {
            return string.IsNullOrEmpty(textos[idioma]) ? texto : textos[idioma];
        }

        /// <summary>
        /// At least 6 characters, a digit, a dot and a capital.
        /// </summary>
        public static bool EsTextoValido(string clave)
        {
            return clave.Length >= 6 && clave.Any(char.IsDigit) && clave.Contains('.') && clave.Any(char.IsUpper);
        }

        public static bool EsEmailValido(string correo)
        {
            return Regex.IsMatch(correo, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
