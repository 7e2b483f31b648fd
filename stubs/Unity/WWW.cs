// Stand-in for Unity's WWW and WWWForm: real HTTP form posts. The setting SOLRENIA_ORIGEN (an
// environment variable, or WWW.origenLocal) points the game's origin https://solrenia.example
// at the server stand-in on this machine, e.g. http://127.0.0.1:5080. The request is made when
// the WWW is created, so the coroutine that yields it resumes with the reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder cuerpo = new StringBuilder();

        public void AddField(string campo, string valor)
        {
            if (cuerpo.Length > 0) cuerpo.Append('&');
            cuerpo.Append(Uri.EscapeDataString(campo)).Append('=').Append(Uri.EscapeDataString(valor ?? string.Empty));
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(cuerpo.ToString()); } }
    }

    public class WWW
    {
        public const string Origen = "https://solrenia.example";
        public static string origenLocal = Environment.GetEnvironmentVariable("SOLRENIA_ORIGEN");
        static readonly HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }

        public WWW(string url, WWWForm formulario) : this(url, formulario.data, formulario.headers)
        {
        }

        public WWW(string url, byte[] datos, Dictionary<string, string> cabeceras)
        {
            if (!string.IsNullOrEmpty(origenLocal) && url.StartsWith(Origen)) url = origenLocal.TrimEnd('/') + url.Substring(Origen.Length);
            try
            {
                HttpRequestMessage pedido = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(datos) };
                foreach (KeyValuePair<string, string> cabecera in cabeceras)
                {
                    if (!pedido.Headers.TryAddWithoutValidation(cabecera.Key, cabecera.Value)) pedido.Content.Headers.TryAddWithoutValidation(cabecera.Key, cabecera.Value);
                }
                using (HttpResponseMessage respuesta = cliente.Send(pedido))
                using (StreamReader lector = new StreamReader(respuesta.Content.ReadAsStream(), Encoding.UTF8))
                {
                    text = lector.ReadToEnd();
                    if (!respuesta.IsSuccessStatusCode) error = (int)respuesta.StatusCode + " " + respuesta.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    // HomeScripts imports this namespace; nothing of it is called.
    internal static class Espacio
    {
    }
}
