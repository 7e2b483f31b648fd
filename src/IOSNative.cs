using UnityEngine;

/// <summary>
/// The device's native toast and alert. One lives across scene loads.
/// </summary>
public class IOSNative : MonoBehaviour
{
    public static IOSNative instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ActivarToasIOS(string mensaje)
    {
        Debug.Log("Toast: " + mensaje);
    }

    public void ActivarAlertIOS(string mensaje)
    {
        Debug.Log("Alerta: " + mensaje);
    }
}
