/*
 * Signs the player in: RolUsuario stores the role, falls back to saved PlayerPrefs credentials
 * when the static usuario is empty, and starts IELogin, which posts them and expects "id*token".
 * On success it keeps the id and token in statics that the forms of DatosScripts and Cronometro
 * send, waits for the user data to load and opens scene 1. A bad answer or a network error shows
 * an alert instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Signs the player in with a role: "miembro" uses the saved member pair, any other role the saved
/// guest pair, unless the credentials were just set (as after a registration).
/// </summary>
public class LoginUnity : MonoBehaviour
{
    public static int idUsuario;
    public static string token;
    public static string rolUsuario;
    public static string usuario;
    public static string contraseña;
    public static int idJuego = 1;

    public void RolUsuario(string rol)
    {
        rolUsuario = rol;
        PlayerPrefs.SetString("rol", rol);

        string _usuario = usuario;
        string _contraseña = contraseña;
        if (string.IsNullOrEmpty(_usuario))
        {
            bool miembro = "miembro".Equals(rol);
            _usuario = PlayerPrefs.GetString(miembro ? "usuario" : "invitado");
            _contraseña = PlayerPrefs.GetString(miembro ? "contraseña" : "contraseñaInv");
        }
        StartCoroutine(IELogin(_usuario, _contraseña));
    }

    IEnumerator IELogin(string _usuario, string _contraseña)
    {
        var logForm = new WWWForm();
        logForm.AddField("usuario", _usuario);
        logForm.AddField("contraseña", _contraseña);
        var www = new WWW(URls.urlLogin, logForm);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // A good login answers "id*token".
            string[] datos = www.text.Trim().Split('*');
            // If the split does not give two parts, TryParse never runs and idUsuario keeps its
            // old value, which is why the failure branch sets it to 0.
            if (datos.Length == 2 && int.TryParse(datos[0], out idUsuario))
            {
                token = datos[1];
                // Waits for the whole data load; IECargarDatosUsuario only logs or toasts its own
                // failures, so scene 1 loads even when the load fails.
                yield return DatosScripts.instance.IECargarDatosUsuario(_usuario);
                SceneManager.LoadScene(1);
            }
            else
            {
                idUsuario = 0;
                Debug.LogError(www.text);
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Usuario o contraseña incorrectos", "Usuário ou senha incorretos", "Wrong user or password"));
            }
        }
        else
        {
            Debug.LogError("Ha ocurrido un error durante la conexion al servidor");
            IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Imposible conectarse al servidor", "Não é possível conectar ao servidor", "Unable to connect to the server"));
        }
    }
}
