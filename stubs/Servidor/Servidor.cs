// Stand-in for the game's server: a small HTTP program on 127.0.0.1 with its accounts in memory.
// Start: Servidor <puerto> [<usuario> <contraseña> <merlines>]...
// Every address takes a form post under /juegos/ and replies with plain text. Registration is
// never accepted: the voucher check stays in force and no stand-in passes it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

public class Servidor
{
    public class Cuenta
    {
        public int Id;
        public string Usuario, Contraseña, Token, Datos = string.Empty;
        public float Merlines;
        public int Tiempo;
    }

    static readonly string[] Paises = { "CO", "Colombia", "MX", "México", "PE", "Perú", "EC", "Ecuador", "BR", "Brasil" };

    readonly HttpListener escucha = new HttpListener();
    readonly List<Cuenta> cuentas = new List<Cuenta>();
    // The accounts that a device holds, by "idjuego|idcelular".
    readonly Dictionary<string, Cuenta> dispositivos = new Dictionary<string, Cuenta>();
    public readonly List<string> Sugerencias = new List<string>();

    public Servidor(int puerto)
    {
        escucha.Prefixes.Add("http://127.0.0.1:" + puerto + "/juegos/");
    }

    public static void Main(string[] args)
    {
        Servidor servidor = new Servidor(int.Parse(args[0]));
        for (int i = 1; i + 2 < args.Length; i += 3)
        {
            servidor.AgregarCuenta(args[i], args[i + 1], float.Parse(args[i + 2], CultureInfo.InvariantCulture));
        }
        servidor.Iniciar();
        Console.WriteLine("[servidor] escuchando en 127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public Cuenta AgregarCuenta(string usuario, string contraseña, float merlines)
    {
        lock (cuentas)
        {
            Cuenta cuenta = new Cuenta { Id = cuentas.Count + 1, Usuario = usuario, Contraseña = contraseña, Merlines = merlines };
            cuentas.Add(cuenta);
            return cuenta;
        }
    }

    public Cuenta BuscarCuenta(string usuario)
    {
        lock (cuentas) return cuentas.Find(c => c.Usuario == usuario);
    }

    public void Iniciar()
    {
        escucha.Start();
        new Thread(() =>
        {
            while (escucha.IsListening)
            {
                HttpListenerContext contexto;
                try { contexto = escucha.GetContext(); }
                catch (Exception) { return; }
                Atender(contexto);
            }
        }) { IsBackground = true }.Start();
    }

    public void Detener()
    {
        escucha.Stop();
        escucha.Close();
    }

    void Atender(HttpListenerContext contexto)
    {
        string cuerpo = new StreamReader(contexto.Request.InputStream, Encoding.UTF8).ReadToEnd();
        NameValueCollection campos = HttpUtility.ParseQueryString(cuerpo);
        string direccion = contexto.Request.Url.AbsolutePath.Substring("/juegos/".Length);
        string respuesta;
        lock (cuentas) respuesta = Responder(direccion, campos);
        if (respuesta == null) contexto.Response.StatusCode = 404;
        byte[] bytes = Encoding.UTF8.GetBytes(respuesta ?? "No encontrado");
        contexto.Response.ContentType = "text/plain; charset=utf-8";
        contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
        contexto.Response.Close();
    }

    string Responder(string direccion, NameValueCollection f)
    {
        Cuenta sesion = cuentas.Find(c => c.Id.ToString() == f["iduser"] && c.Token != null && c.Token == f["token"]);
        switch (direccion)
        {
            case "paises.php":
                return string.Concat(Paises.Select(p => p + "*"));
            case "registro.php":
                return Registrar(f);
            case "verificarusuario.php":
                Cuenta existente = cuentas.Find(c => c.Usuario == f["id"]);
                if (existente == null) return "noexiste";
                dispositivos[f["idjuego"] + "|" + f["imei"]] = existente;
                return existente.Id.ToString();
            case "login.php":
                Cuenta cuenta = cuentas.Find(c => c.Usuario == f["usuario"] && c.Contraseña == f["contraseña"]);
                if (cuenta == null) return "Usuario o contraseña incorrectos";
                cuenta.Token = Guid.NewGuid().ToString("N");
                return cuenta.Id + "*" + cuenta.Token;
            case "cargardatos.php":
                if (sesion == null) return "Sesion no valida";
                return sesion.Merlines.ToString(CultureInfo.InvariantCulture) + "*" + sesion.Datos;
            case "guardardatos.php":
                if (sesion == null) return "Sesion no valida";
                sesion.Datos = f["datos"] ?? string.Empty;
                return "Datos guardados";
            case "merlines.php":
                if (sesion == null || !float.TryParse(f["merlines"], NumberStyles.Float, CultureInfo.InvariantCulture, out float merlines)) return "Sesion no valida";
                sesion.Merlines = merlines;
                return "Merlines guardados";
            case "tiempo.php":
                if (sesion == null || !int.TryParse(f["tiempo"], out int tiempo)) return "Sesion no valida";
                sesion.Tiempo += tiempo;
                Console.WriteLine("[servidor] tiempo de " + sesion.Usuario + ": " + sesion.Tiempo + " s");
                return "Tiempo guardado";
            case "factory.php":
                return Sugerir(sesion, f);
            default:
                return null;
        }
    }

    string Registrar(NameValueCollection f)
    {
        if (string.IsNullOrEmpty(f["nombre"])) return "Datos no validos 1";
        if (string.IsNullOrEmpty(f["apellido"])) return "Datos no validos 2";
        // The country goes as its code, alone or followed by "-" and its name.
        string codigo = (f["pais"] ?? string.Empty).Split('-')[0];
        if (Array.IndexOf(Paises, codigo) % 2 != 0) return "Datos no validos 3";
        if (string.IsNullOrEmpty(f["usuario"])) return "Datos no validos 4";
        if (!Regex.IsMatch(f["correo"] ?? string.Empty, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return "Datos no validos 5";
        if (dispositivos.ContainsKey(f["idjuego"] + "|" + f["idcelular"])) return "ya se encuentra registrado el idjuego y el idcelular";
        if (cuentas.Exists(c => c.Usuario == f["usuario"])) return "El usuario o el correo que digito ya existen";
        // The voucher check: a sponsor code is never a valid voucher here.
        if (!string.IsNullOrEmpty(f["sponsor"])) return "Datos no validos 11";
        return "para poder registrarse debe digitar un pin y un key de juegos";
    }

    string Sugerir(Cuenta sesion, NameValueCollection f)
    {
        string tipo = f["type"];
        string[] necesarios = tipo == "Multiple" ? new[] { "question", "options", "answer", "why" }
            : tipo == "Falso o Verdadero" ? new[] { "question", "answer", "why" }
            : tipo == "bug" ? new[] { "why" } : null;
        if (sesion == null || necesarios == null || necesarios.Any(c => string.IsNullOrEmpty(f[c]))) return "Error al enviar el correo";
        string texto = tipo + " de " + sesion.Usuario + " (" + f["role"] + "), categoría " + f["category"] + ": " + f["question"] + " | " + f["options"] + " | " + f["answer"] + " | " + f["why"];
        Sugerencias.Add(texto);
        Console.WriteLine("[servidor] " + texto);
        return "El correo se envió";
    }
}
