using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts the play time and sends it to the server.
/// </summary>
public class Cronometro : MonoBehaviour
{
    // True while a send runs.
    public static bool exit_action;
    public float tiempo;

    void Update()
    {
        tiempo += Time.deltaTime;
    }

    /// <summary>
    /// Sends the time, then quits when salir, else goes back to the sign-in scene.
    /// </summary>
    public void SendTime(bool salir)
    {
        StartCoroutine(IEEnviarTiempo(salir));
    }

    IEnumerator IEEnviarTiempo(bool salir)
    {
        exit_action = true;
        var form = new WWWForm();
        form.AddField("iduser", LoginUnity.idUsuario.ToString());
        form.AddField("token", LoginUnity.token);
        form.AddField("tiempo", Mathf.RoundToInt(tiempo).ToString());
        var www = new WWW(URls.urlTiempo, form);
        yield return www;

        exit_action = false;
        if (string.IsNullOrEmpty(www.error))
        {
            tiempo = 0;
        }
        else
        {
            Debug.LogError(www.error);
        }

        if (salir)
        {
            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
}
