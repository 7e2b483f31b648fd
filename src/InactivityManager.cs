using UnityEngine;

/// <summary>
/// HomeScripts finds and destroys it on sign-out; nothing of it is called.
/// </summary>
public class InactivityManager : MonoBehaviour
{
}
