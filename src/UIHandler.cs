using UnityEngine;

public class UIHandler : MonoBehaviour
{
    // The sponsor code that an invitation brings.
    public static string codesponsor;
}
