using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's labels.
/// </summary>
[System.Serializable]
public class VariablesTextuales
{
    public Text lbl_monedas, lbl_clienbtes, lbl_crecimiento, lbl_carisma, lbl_tiempo, lbl_cambio, lbl_elimina;
    public Text lbl_nombre_tarjeta, lbl_categoria_pregunta, lbl_titulo_tarjeta, lbl_contenido_tarjeta, lbl_titulo_premio;
    public Text lbl_pregunta;
    public List<Text> lbl_btn_respuestas = new List<Text>();
}

/// <summary>
/// The game scene's numbers: the wheel's speed and result, and the category of the card.
/// </summary>
[System.Serializable]
public class VariablesNumericas
{
    public int Numero_Velocidad_Rotacion;
    public float Numero_Disatancia_Minima;
    public int Numero_posMinima;
    public int Numero_Categoria_Tarjeta;
}

[System.Serializable]
public class Animaciones
{
    public Animator Animacion;
}

[System.Serializable]
public class Efectos
{
    public GameObject Efecto;
}
