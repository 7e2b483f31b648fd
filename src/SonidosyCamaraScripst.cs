/*
 * Keeps a list of named audio sources that other scripts find at runtime and play by their
 * position in the list, plus a call that vibrates a handheld device.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Sonidos
{

    public string Nombre;
    public AudioSource Audio;
}
public class SonidosyCamaraScripst : MonoBehaviour
{
  
    public List<Sonidos> AudiosGame = new List<Sonidos>();
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void FuncionTocarSonido(int ID_SONIDO)
    {
        // The index must exist in AudiosGame; a list entry with no audio source assigned is
        // skipped silently.
        if (AudiosGame[ID_SONIDO].Audio!=null)
        {
            AudiosGame[ID_SONIDO].Audio.Play();
        }
    }

    public void FuncionAsignarVibracion()
    {
        Handheld.Vibrate();
        
    }
}
