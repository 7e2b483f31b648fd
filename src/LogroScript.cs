using UnityEngine;

/// <summary>
/// One achievement of the table; the lock shows while it is not reached.
/// </summary>
public class LogroScript : MonoBehaviour
{
    public bool EstadoLogro;
    public GameObject Candado;

    public void FuncionVerificacionLogro()
    {
        Candado.SetActive(!EstadoLogro);
    }
}
