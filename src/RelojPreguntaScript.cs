/*
 * Runs a countdown for each question. A coroutine lowers the static seconds once a second, shrinks
 * the time bar and sets the text that Update copies into the label every frame. When the seconds
 * reach zero the loop ends and the GameManager is given the wrong-answer text with a time-over
 * title and toast. A time help, while any are owned, refills the seconds before they run out, and
 * reinicioTiempo puts the bar and seconds back to full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RelojPreguntaScript : MonoBehaviour
{
    public Transform Barra_Tiempo;
    public Text lbl_tiempo;
    public int MaxTiempo;//tiempo maximo 
    public string Tiempo; //tiempo que se muestra en el label
    public bool Swiche;//activa la corrutina
    /// <summary>
    /// Static, so every instance of this script reads and writes the same count.
    /// </summary>
    public static int segundos;
    public Text Respuestamala;
    private GameManager GM;
    private DatosScripts DS;

    // Use this for initialization
    void Start()
    {
      
        GM = FindObjectOfType<GameManager>();
        DS = FindObjectOfType<DatosScripts>();
    }

    // Update is called once per frame
    void Update()
    {
        lbl_tiempo.text = Tiempo + "''";
    }

    public void BotonInicioTiempo()
    {
        Swiche = true;
        StartCoroutine(IETiempo());
        
    }

    public void reinicioTiempo()
    {
        Barra_Tiempo.localScale = Vector3.one;
        segundos = MaxTiempo;
        // The running loop stops here, so a restart within the second leaves a single countdown.
        StopAllCoroutines();
        Swiche = false;
      
    }
    public void agregarTiempo()
    {
        if (DS != null)
        {
            if (DS.DatosUsuarioNumericos.CantidadAyudaTiempo > 0)
            {
                // The refill works only while time remains, so a countdown that has already
                // expired is never restarted from here.
                if (segundos > 0)
                {
                    segundos = MaxTiempo;
                    DS.DatosUsuarioNumericos.CantidadAyudaTiempo--;
                    DatosScripts.instance.FuncionEnviarDadosUsuario();
                    
                }
            }
            else
            {
                IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("","No tienes esta ayuda.","","You do not have this help."));
            }
        }
        // Runs after every attempt, whether or not a help was used, so the displayed numbers match
        // the new count.
        GM.funcionasignardatos();
    }
    IEnumerator IETiempo()
    {
        print("corutne ok");
        segundos = MaxTiempo;
        while (Swiche)
        {
            // The float cast keeps the ratio fractional: with MaxTiempo 20 and 10 seconds left the
            // bar is half width, where integer division would give 0.
            Barra_Tiempo.localScale = new Vector3((float)segundos / MaxTiempo, 1, 1);
            yield return new WaitForSeconds(1f);
            segundos--;
            // Only the exact value zero ends the loop, and it is checked once for each one-second
            // tick.
            if (segundos == 0)
            {
                Swiche = false;
                if (GM!=null)
                {
                    GM.Respuesta(Respuestamala);
                    GM.Texto.lbl_titulo_tarjeta.text = HS.HSClass.cambiarIdioma("", "Fin del Tiempo","","End of time");
                    IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "Se Acabó el tiempo.", "", "Time is over."));
                }
          
            }
            // The format pads to two digits, so 5 seconds shows as "05" and then gets the quote
            // marks added in Update.
            Tiempo = string.Format("{0:00}", segundos);
            
        }
      
    }

    void RelojManager()
    {

        // Derives the seconds from time since the scene loaded, rounded up and taken modulo 60;
        // for example, MaxTiempo 30 and 12.4 seconds elapsed gives ceil(17.6) = 18.
        segundos = Mathf.CeilToInt(MaxTiempo - Time.timeSinceLevelLoad) % 60;
        Barra_Tiempo.localScale = new Vector3((float)segundos / MaxTiempo, 1, 1);
        if (segundos == 0)
        {
            Swiche = false;
            if (GM != null)
            {
                GM.Respuesta(Respuestamala);
                IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "Se Acabó el tiempo.", "", "Time is over."));
            }
              
        }

        Tiempo = string.Format("{0:00}", segundos);
    }
}
