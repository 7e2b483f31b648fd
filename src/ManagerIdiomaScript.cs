using UnityEngine;

public class ManagerIdiomaScript : MonoBehaviour
{
    public int IDIOMAJUEGO;

    void Awake()
    {
        // A missing "idioma" key reads as 0.
        IDIOMAJUEGO = PlayerPrefs.GetInt("idioma");
    }
}
