using UnityEngine;

/// <summary>
/// User saving proxy object. Passes needed saves off to static manager.
/// </summary>
public class PS3UserSavingProxy : MonoBehaviour 
{

}
