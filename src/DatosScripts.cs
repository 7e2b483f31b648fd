using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Holds the player's data across scene loads (one only) and keeps it on the server: it is loaded
/// after a good login and sent again after each change.
/// </summary>
public class DatosScripts : MonoBehaviour
{
    public static DatosScripts instance;

    public DatosTextuales DatosUsuatioTextuales = new DatosTextuales();
    public DatosNumericos DatosUsuarioNumericos = new DatosNumericos();

    // Both records travel in one XML document.
    static readonly XmlSerializer serializador = new XmlSerializer(typeof(object[]), new[] { typeof(DatosTextuales), typeof(DatosNumericos) });

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Correct answers of a category over its total questions, times 100.
    /// </summary>
    public float FuncionCalculoPorcentajeCategoria(float total, float correctas)
    {
        return correctas / total * 100;
    }

    public void FuncionEnviarDadosUsuario()
    {
        StringWriter xml = new StringWriter();
        serializador.Serialize(xml, new object[] { DatosUsuatioTextuales, DatosUsuarioNumericos });
        WWWForm form = FuncionFormularioUsuario();
        form.AddField("datos", xml.ToString());
        StartCoroutine(IEEnviar(URls.urlGuardarDatos, form));
    }

    public void FuncionEnviarMerlines(float merlines)
    {
        WWWForm form = FuncionFormularioUsuario();
        form.AddField("merlines", merlines.ToString(CultureInfo.InvariantCulture));
        StartCoroutine(IEEnviar(URls.urlMerlines, form));
    }

    WWWForm FuncionFormularioUsuario()
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", LoginUnity.idUsuario.ToString());
        form.AddField("token", LoginUnity.token);
        return form;
    }

    IEnumerator IEEnviar(string url, WWWForm form)
    {
        var www = new WWW(url, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
        }
    }

    /// <summary>
    /// The server replies with the Merlines balance and the saved data ("merlines*datos"); a new
    /// account has no data yet and starts at zeros, named after its user name.
    /// </summary>
    public IEnumerator IECargarDatosUsuario(string usuario)
    {
        var www = new WWW(URls.urlCargarDatos, FuncionFormularioUsuario());
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string[] datos = www.text.Trim().Split(new char[] { '*' }, 2);
            if (datos.Length == 2)
            {
                if (string.IsNullOrEmpty(datos[1]))
                {
                    DatosUsuatioTextuales = new DatosTextuales { NombreUsuario = usuario, datosLogros = new string[0] };
                    DatosUsuarioNumericos = new DatosNumericos();
                }
                else
                {
                    object[] guardados = (object[])serializador.Deserialize(new StringReader(datos[1]));
                    DatosUsuatioTextuales = (DatosTextuales)guardados[0];
                    DatosUsuarioNumericos = (DatosNumericos)guardados[1];
                }
                DatosUsuarioNumericos.CantidadMerlines = float.Parse(datos[0], CultureInfo.InvariantCulture);
            }
            else
            {
                Debug.LogError(www.text);
            }
        }
        else
        {
            Debug.LogError(www.error);
            IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma(string.Empty, "Imposible conectarse al servidor", "Não é possível conectar ao servidor", "Unable to connect to the server"));
        }
    }
}
