using System;
using UnityEngine;

/// <summary>
/// The game's start: registers the scenes, loads the sign-in scene and reads a player's taps from
/// standard input, one command a line (see Comandos), until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Escenas.Registrar();
        Motor.CargarEscena(0);
        Motor.Cuadro();
        Motor.Cuadro();
        string linea;
        while (!Application.cerrada && (linea = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + linea);
            Comandos.Ejecutar(linea);
        }
    }
}
