/*
 * Tilts a button image 7 degrees clockwise and plays sound 0 while a 2D collider is inside this
 * trigger, then tilts it back when the collider leaves.
 */
using UnityEngine;

public class RuletaScripts : MonoBehaviour
{

    SonidosyCamaraScripst SC;
    public Transform imagenboton;

    void OnTriggerEnter2D(Collider2D collider)
    {
        SC = FindObjectOfType<SonidosyCamaraScripst>();
        if (SC != null)
        {
            SC.FuncionTocarSonido(0);
        }

        imagenboton.Rotate(0, 0, -7f);


       }

    void OnTriggerExit2D(Collider2D collider)
    {
        imagenboton.Rotate(0, 0, 7f);
    }
}
