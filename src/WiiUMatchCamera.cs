/*
 * Destroys its own GameObject when Start runs, after logging a message.
 */
using System;
using UnityEngine;

public class WiiUMatchCamera : MonoBehaviour
{
    [SerializeField]
    private bool disableOnStart = true;

    private void Start()
    {
        Debug.Log("Destroy wii u match camera");
        // Unity defers the actual destruction until after the current update loop.
        UnityEngine.Object.Destroy(gameObject);
    }
}
