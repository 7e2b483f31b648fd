/*
 * Runs one typed command against the live scene: Ejecutar takes the line's first word and hands
 * the rest to Llamar, Escribir or Ver, or drives keys, time and scene loads through Motor and
 * SceneManager. Each helper finds its object through Buscar, which prints the miss itself, so on
 * null the callers just return. Bad numbers, keys or arguments surface as exceptions that the
 * filtered catch in Ejecutar prints with the whole line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A player's taps, typed one a line:
///   llamar OBJETO METODO [ARGUMENTO]   calls a public method of a script on that object (or the
///                                      object's SetActive), as a button's OnClick would (a text, a
///                                      number or an object's name)
///   escribir OBJETO TEXTO              types into an InputField (a Dropdown takes the option's
///                                      number, a Toggle true or false)
///   tecla TECLA                        presses a key for a frame (Escape)
///   esperar SEGUNDOS                   lets that time pass
///   escena N                           loads scene N
///   ver OBJETO                         shows the object's state and text
/// </summary>
public static class Comandos
{
    public static void Ejecutar(string linea)
    {
        // A limit of 2 keeps the rest whole, spaces included: "escribir Campo-Nombre dos palabras"
        // gives the command and "Campo-Nombre dos palabras".
        string[] partes = linea.Trim().Split(new[] { ' ' }, 2);
        string resto = partes.Length > 1 ? partes[1] : string.Empty;
        try
        {
            switch (partes[0])
            {
                // A blank line returns at once, without the Motor.Cuadro call that the other
                // commands make.
                case "":
                    return;
                case "llamar":
                    Llamar(resto);
                    Motor.Cuadro();
                    break;
                case "escribir":
                    Escribir(resto);
                    Motor.Cuadro();
                    break;
                case "tecla":
                    KeyCode tecla = Enum.Parse<KeyCode>(resto.Trim(), true);
                    // The key is down for exactly one Motor.Cuadro call and up again before the
                    // next one.
                    Input.Pulsar(tecla);
                    Motor.Cuadro();
                    Input.Soltar(tecla);
                    Motor.Cuadro();
                    break;
                case "esperar":
                    Motor.Avanzar(float.Parse(resto, CultureInfo.InvariantCulture));
                    break;
                case "escena":
                    SceneManager.LoadScene(int.Parse(resto));
                    Motor.Cuadro();
                    Motor.Cuadro();
                    break;
                case "ver":
                    Ver(resto.Trim());
                    break;
                default:
                    Console.WriteLine("Comando desconocido: " + partes[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            // Only these three types are caught: "tecla Nada" fails in Enum.Parse with
            // ArgumentException, "escena x" with FormatException and "escena 99999999999" with
            // OverflowException; any other exception leaves Ejecutar.
            Console.WriteLine("Comando no válido: " + linea + " (" + e.Message + ")");
        }
    }

    static GameObject Buscar(string nombre)
    {
        GameObject go = Motor.Buscar(nombre);
        if (go == null) Console.WriteLine("No hay ningún objeto llamado " + nombre);
        return go;
    }

    static void Llamar(string texto)
    {
        // At most three parts: the object, the method and an argument that keeps its spaces; with
        // no third part the method must take no parameters.
        string[] partes = texto.Split(new[] { ' ' }, 3);
        if (partes.Length < 2) throw new ArgumentException("falta el método");
        GameObject go = Buscar(partes[0]);
        if (go == null) return;
        string argumento = partes.Length > 2 ? partes[2] : null;
        // The object's scripts, then the object itself (SetActive), as a button's OnClick may call.
        List<object> destinos = new List<object>(go.GetComponents<MonoBehaviour>());
        destinos.Add(go);
        foreach (object script in destinos)
        {
            foreach (MethodInfo metodo in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] parametros = metodo.GetParameters();
                // Matches by name and parameter count only, so among overloads the first one
                // returned wins, whatever its parameter type.
                if (metodo.Name != partes[1] || parametros.Length != (argumento == null ? 0 : 1)) continue;
                object[] valores = argumento == null ? null : new[] { Convertir(argumento, parametros[0].ParameterType) };
                // A null conversion means Convertir or Buscar has already printed the reason, so
                // nothing else is tried.
                if (valores != null && valores[0] == null) return;
                try
                {
                    metodo.Invoke(script, valores);
                }
                catch (TargetInvocationException e)
                {
                    // Exceptions from the called method arrive wrapped; the inner one goes to
                    // Motor.Excepcion, because the catch in Ejecutar does not take
                    // TargetInvocationException.
                    Motor.Excepcion(e.InnerException);
                }
                return;
            }
        }
        // Reached only when neither a script nor the object has a public method with that name and
        // that number of parameters.
        Console.WriteLine(partes[0] + " no tiene el método " + partes[1] + (argumento == null ? " sin argumento" : " con un argumento"));
    }

    /// <summary>
    /// Text, int, float (invariant culture, so "1.5") and bool are parsed directly, and their parse
    /// failures reach the catch in Ejecutar; any other type treats the argument as an object name.
    /// </summary>
    static object Convertir(string argumento, Type tipo)
    {
        if (tipo == typeof(string)) return argumento;
        if (tipo == typeof(int)) return int.Parse(argumento);
        if (tipo == typeof(float)) return float.Parse(argumento, CultureInfo.InvariantCulture);
        if (tipo == typeof(bool)) return bool.Parse(argumento);
        GameObject go = Buscar(argumento);
        if (go == null || tipo == typeof(GameObject)) return go;
        // Searches the object, then its descendants depth first; for example, a Text parameter
        // given "Panel-Player" receives the first Text under that panel.
        object componente = Componentes<Component>(go).Find(c => tipo.IsInstanceOfType(c));
        if (componente == null) Console.WriteLine(argumento + " no tiene " + tipo.Name);
        return componente;
    }

    // The object's components, then its children's.
    static List<T> Componentes<T>(GameObject go) where T : class
    {
        List<T> lista = new List<T>(go.GetComponents<T>());
        for (int i = 0; i < go.transform.childCount; i++) lista.AddRange(Componentes<T>(go.transform.GetChild(i).gameObject));
        return lista;
    }

    static void Escribir(string texto)
    {
        string[] partes = texto.Split(new[] { ' ' }, 2);
        GameObject go = Buscar(partes[0]);
        if (go == null) return;
        // A missing value is empty, so "escribir Campo-Usuario" clears an InputField, but it makes
        // int.Parse fail for a Dropdown.
        string valor = partes.Length > 1 ? partes[1] : string.Empty;
        if (go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = valor;
        else if (go.GetComponent<Dropdown>() != null) go.GetComponent<Dropdown>().value = int.Parse(valor);
        else if (go.GetComponent<Toggle>() != null) go.GetComponent<Toggle>().isOn = bool.Parse(valor);
        else Console.WriteLine(partes[0] + " no es un campo");
    }

    static void Ver(string nombre)
    {
        GameObject go = Buscar(nombre);
        if (go == null) return;
        // Uses activeInHierarchy, so an active object under a hidden panel shows as oculto.
        string estado = nombre + ": " + (go.activeInHierarchy ? "visible" : "oculto");
        foreach (Component c in go.GetComponents<Component>())
        {
            // Each component adds at most one phrase, and because the tests are else-if, a
            // component that matches an earlier type never reaches a later test.
            if (c is Text t) estado += ", texto \"" + t.text + "\"";
            else if (c is InputField campo) estado += ", texto \"" + campo.text + "\"";
            else if (c is Image imagen) estado += ", imagen " + (imagen.sprite == null ? "ninguna" : imagen.sprite.name) + (imagen.enabled ? "" : " (apagada)");
            else if (c is Selectable s && !s.interactable) estado += ", desactivado";
            else if (c is LogroScript logro) estado += logro.EstadoLogro ? ", logro alcanzado" : ", logro bloqueado";
        }
        Console.WriteLine(estado);
    }
}
