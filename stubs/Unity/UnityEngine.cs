// Stand-in for the Unity engine (UnityEngine): only the members that src/, example/ and tests/
// call. Objects and components, active state through parents, transforms that turn about z,
// PlayerPrefs, Input, Random and the device's effects written to the console. The frame loop,
// coroutines and scenes are in Motor.cs, the web requests in WWW.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string nombre;
        internal bool destruido;

        public virtual string name { get { return nombre; } set { nombre = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = ReferenceEquals(a, null) || a.destruido;
            bool bNulo = ReferenceEquals(b, null) || b.destruido;
            if (aNulo || bNulo) return aNulo && bNulo;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object otro) { return otro is Object o ? this == o : base.Equals(otro); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static GameObject Instantiate(GameObject original, Vector3 posicion, Quaternion rotacion)
        {
            GameObject copia = Clonar(original, null);
            copia.transform.position = posicion;
            return copia;
        }

        static GameObject Clonar(GameObject origen, Transform padre)
        {
            GameObject copia = new GameObject(origen.name + (padre == null ? "(Clone)" : ""));
            copia.activo = origen.activo;
            copia.transform.SetParent(padre);
            copia.transform.localPosition = origen.transform.localPosition;
            copia.transform.localScale = origen.transform.localScale;
            foreach (Component c in origen.componentes)
            {
                if (c is Transform) continue;
                Component nuevo = (Component)c.MemberwiseClone();
                nuevo.gameObject = copia;
                copia.componentes.Add(nuevo);
                if (nuevo is MonoBehaviour m) m.despierto = m.iniciado = false;
            }
            foreach (Transform hijo in origen.transform.hijos.ToArray())
            {
                Clonar(hijo.gameObject, copia.transform);
            }
            return copia;
        }

        public static void Destroy(Object objeto)
        {
            if (objeto == null) return;
            if (objeto is GameObject go)
            {
                foreach (Transform hijo in go.transform.hijos.ToArray()) Destroy(hijo.gameObject);
                foreach (Component c in go.componentes) c.destruido = true;
            }
            objeto.destruido = true;
        }

        public static void DontDestroyOnLoad(Object objeto)
        {
            GameObject go = objeto is Component c ? c.gameObject : objeto as GameObject;
            go.transform.raiz.gameObject.persistente = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectOfType(typeof(T)) as T;
        }

        public static Object FindObjectOfType(Type tipo)
        {
            foreach (GameObject go in Motor.objetos)
            {
                if (go.destruido || !go.activeInHierarchy) continue;
                if (tipo.IsInstanceOfType(go)) return go;
                foreach (Component c in go.componentes)
                {
                    if (!c.destruido && tipo.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool activo = true;
        internal bool persistente;
        public Transform transform { get; private set; }

        public GameObject(string nombre)
        {
            name = nombre;
            transform = AddComponent<Transform>();
            Motor.objetos.Add(this);
        }

        public bool activeSelf { get { return activo; } }

        public bool activeInHierarchy
        {
            get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool valor) { activo = valor; }

        public T AddComponent<T>() where T : Component, new()
        {
            T componente = new T();
            componente.gameObject = this;
            Serializacion.Iniciar(componente);
            componentes.Add(componente);
            return componente;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type tipo)
        {
            return componentes.Find(c => !c.destruido && tipo.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>() where T : class
        {
            return componentes.FindAll(c => !c.destruido && c is T).ConvertAll(c => c as T).ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T propio = GetComponent<T>();
            if (propio != null) return propio;
            foreach (Transform hijo in transform.hijos)
            {
                T encontrado = hijo.gameObject.GetComponentInChildren<T>();
                if (encontrado != null) return encontrado;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto, iniciado;

        public Coroutine StartCoroutine(IEnumerator rutina) { return Motor.IniciarCoroutina(this, rutina); }

        // As in Unity, a coroutine stopped from inside itself runs on to its next yield.
        public void StopAllCoroutines() { Motor.PararCoroutinas(this); }

        public static void print(object mensaje) { Debug.Log(mensaje); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> hijos = new List<Transform>();
        Transform padre;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        // Rotation about z, in degrees, relative to the parent.
        public float anguloLocal;

        public Transform parent { get { return padre; } set { SetParent(value); } }

        internal Transform raiz { get { return padre == null ? this : padre.raiz; } }

        public void SetParent(Transform nuevo)
        {
            if (padre != null) padre.hijos.Remove(this);
            padre = nuevo;
            if (padre != null) padre.hijos.Add(this);
        }

        public int childCount { get { return hijos.Count; } }

        public Transform GetChild(int indice) { return hijos[indice]; }

        public float anguloZ { get { return anguloLocal + (padre == null ? 0 : padre.anguloZ); } }

        public Vector3 position
        {
            get { return padre == null ? localPosition : padre.position + Vector3.RotarZ(localPosition, padre.anguloZ); }
            set { localPosition = padre == null ? value : Vector3.RotarZ(value - padre.position, -padre.anguloZ); }
        }

        public void Rotate(Vector3 angulos) { anguloLocal += angulos.z; }

        public void Rotate(float x, float y, float z) { anguloLocal += z; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(float f, Vector3 v) { return new Vector3(f * v.x, f * v.y, f * v.z); }
        public static Vector3 operator *(Vector3 v, float f) { return f * v; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        internal static Vector3 RotarZ(Vector3 v, float grados)
        {
            double r = grados * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    // Art is not here: a sprite is blank and has only its name.
    public class Sprite : Object
    {
        public Sprite(string nombre) { name = nombre; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        static System.Random generador = new System.Random();

        public static void InitState(int semilla) { generador = new System.Random(semilla); }

        // The maximum is excluded, as in Unity.
        public static int Range(int minimo, int maximo) { return maximo <= minimo ? minimo : generador.Next(minimo, maximo); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get { return (float)(Motor.reloj - Motor.inicioEscena); } }
    }

    public static class Debug
    {
        public static void Log(object mensaje) { Consola.Escribir(Convert.ToString(mensaje)); }
        public static void LogWarning(object mensaje) { Consola.Escribir("Aviso: " + mensaje); }
        public static void LogError(object mensaje) { Consola.Escribir("Error: " + mensaje); }
    }

    // The console of this stand-in: what a device, a renderer or the editor would show.
    public static class Consola
    {
        public static readonly List<string> Historial = new List<string>();
        public static bool Silencio;

        public static void Escribir(string linea)
        {
            lock (Historial) Historial.Add(linea);
            if (!Silencio) Console.WriteLine(linea);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

        public static string GetString(string clave) { return valores.TryGetValue(clave, out object v) ? v as string ?? string.Empty : string.Empty; }
        public static int GetInt(string clave) { return valores.TryGetValue(clave, out object v) && v is int i ? i : 0; }
        public static void SetString(string clave, string valor) { valores[clave] = valor ?? string.Empty; }
        public static void SetInt(string clave, int valor) { valores[clave] = valor; }
        public static void DeleteAll() { valores.Clear(); }
    }

    public enum KeyCode
    {
        None, Escape, Return, Space
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pulsadas = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> soltadas = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode tecla) { return pulsadas.Contains(tecla); }
        public static bool GetKeyUp(KeyCode tecla) { return soltadas.Contains(tecla); }

        // What the host feeds: a key held down, then let go.
        public static void Pulsar(KeyCode tecla) { pulsadas.Add(tecla); }
        public static void Soltar(KeyCode tecla) { if (pulsadas.Remove(tecla)) soltadas.Add(tecla); }
        internal static void FinCuadro() { soltadas.Clear(); }
    }

    public static class Application
    {
        public static string version { get { return "1.0"; } }
        public static bool cerrada { get; private set; }

        public static void Quit()
        {
            cerrada = true;
            Consola.Escribir("Application.Quit: el juego se cierra");
        }

        public static void OpenURL(string url) { Consola.Escribir("Abrir URL: " + url); }

        internal static void Reiniciar() { cerrada = false; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "dispositivo-" + Environment.MachineName.ToLowerInvariant(); } }
    }

    public static class Handheld
    {
        public static void Vibrate() { Consola.Escribir("Vibración"); }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { Consola.Escribir("Sonido: " + name); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parametros = new Dictionary<string, object>();

        public void SetInteger(string nombre, int valor) { parametros[nombre] = valor; }
        public void SetBool(string nombre, bool valor) { parametros[nombre] = valor; }
        public bool GetBool(string nombre) { return parametros.TryGetValue(nombre, out object v) && (bool)v; }
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 1;
    }

    // What Unity's serializer does to a component's fields before Awake: strings, lists, arrays
    // and [Serializable] class fields start non-null.
    static class Serializacion
    {
        internal static void Iniciar(object objeto)
        {
            foreach (FieldInfo campo in objeto.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!campo.IsPublic && !campo.IsDefined(typeof(SerializeField), false)) continue;
                if (campo.GetValue(objeto) != null) continue;
                Type tipo = campo.FieldType;
                if (tipo == typeof(string)) campo.SetValue(objeto, string.Empty);
                else if (tipo.IsArray) campo.SetValue(objeto, Array.CreateInstance(tipo.GetElementType(), 0));
                else if (tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(List<>)) campo.SetValue(objeto, Activator.CreateInstance(tipo));
                else if (tipo.IsClass && tipo.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(tipo) && tipo.GetConstructor(Type.EmptyTypes) != null)
                {
                    object valor = Activator.CreateInstance(tipo);
                    Iniciar(valor);
                    campo.SetValue(objeto, valor);
                }
            }
        }
    }
}
