using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game from the start, as the example runs it: the engine stand-in reset, the example's scene
/// builders registered, the server stand-in on a free loopback port with the account "ana" (guest
/// password 1234, 25 Merlines), and the sign-in scene loaded.
/// </summary>
public sealed class Partida : IDisposable
{
    public readonly Servidor Servidor;
    public readonly Servidor.Cuenta Ana;

    public Partida()
    {
        Consola.Silencio = true;
        Motor.Reiniciar();
        LoginUnity.idUsuario = 0;
        LoginUnity.token = LoginUnity.rolUsuario = LoginUnity.usuario = LoginUnity.contraseña = null;
        CloudMethods.ROLUSUARIO = null;
        UIHandler.codesponsor = null;
        Cronometro.exit_action = false;
        QuizScript.StaticPreguntaMultiple = new System.Collections.Generic.List<QuizListScript>();
        QuizScript.StaticPreguntaFoV = new System.Collections.Generic.List<QuizListFalsoVerdadero>();
        UnityEngine.Random.InitState(7);

        TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
        libre.Start();
        int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
        libre.Stop();
        Servidor = new Servidor(puerto);
        Ana = Servidor.AgregarCuenta("ana", "1234", 25);
        Servidor.Iniciar();
        WWW.origenLocal = "http://127.0.0.1:" + puerto;

        Escenas.Registrar();
        Motor.CargarEscena(0);
        Motor.Cuadro();
        Motor.Cuadro();
    }

    public void Dispose()
    {
        Servidor.Detener();
    }

    public static void C(string comando) { Comandos.Ejecutar(comando); }

    public static void Esperar(float segundos) { Motor.Avanzar(segundos); }

    public static T Objeto<T>(string nombre) where T : class { return Motor.Buscar(nombre).GetComponent<T>(); }

    public static string Texto(string nombre) { return Objeto<Text>(nombre).text; }

    public static bool Visible(string nombre) { return Motor.Buscar(nombre).activeInHierarchy; }

    public static bool Dijo(string linea) { return Consola.Historial.Contains(linea); }

    public static DatosNumericos Datos { get { return DatosScripts.instance.DatosUsuarioNumericos; } }

    /// <summary>
    /// Signs in as the guest "ana" through the sign-in scene, which opens the home scene.
    /// </summary>
    public void EntrarHome()
    {
        C("llamar CloudMethods SetRol invitado");
        C("llamar CloudMethods CheckExistingUser ana");
        Esperar(0.2f);
        Assert.Equal(1, Motor.escenaActual);
    }

    /// <summary>
    /// Signs in as the member "ana" through the role choice, with the member pair saved as the
    /// game's member sign-in would save it.
    /// </summary>
    public void EntrarComoMiembro()
    {
        PlayerPrefs.SetString("usuario", "ana");
        PlayerPrefs.SetString("contraseña", "1234");
        C("llamar CloudMethods btn_rol_usuario miembro");
        Esperar(0.2f);
        Assert.Equal(1, Motor.escenaActual);
    }

    public GameManager EntrarJuego()
    {
        EntrarHome();
        C("escena 2");
        return UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    /// <summary>
    /// Seeds the engine's Random so that its next draws meet the condition.
    /// </summary>
    public static void Sembrar(Func<System.Random, bool> condicion)
    {
        int semilla = 0;
        while (!condicion(new System.Random(semilla))) semilla++;
        UnityEngine.Random.InitState(semilla);
    }
}
