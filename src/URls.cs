/// <summary>
/// Addresses of the game's server.
/// </summary>
public static class URls
{
    /// <summary>
    /// Not readonly: these can be reassigned at run time, and LoginUnity reads urlLogin when each
    /// login starts.
    /// </summary>
    public static string urlCargarPaises = "https://solrenia.example/juegos/paises.php";
    public static string urlRegistroCliente = "https://solrenia.example/juegos/registro.php";
    public static string urlCheckUser = "https://solrenia.example/juegos/verificarusuario.php";
    public static string urlLogin = "https://solrenia.example/juegos/login.php";
    public static string urlCargarDatos = "https://solrenia.example/juegos/cargardatos.php";
    public static string urlGuardarDatos = "https://solrenia.example/juegos/guardardatos.php";
    public static string urlMerlines = "https://solrenia.example/juegos/merlines.php";
    public static string urlTiempo = "https://solrenia.example/juegos/tiempo.php";
}
