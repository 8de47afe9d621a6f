using UnityEngine;

/// <summary>
/// Windows only items will be destroyed on any platform that is not WindowsPlayer or WindowsEditor.
/// This will allow us to completely dispose of items that we don't want in our other builds.
/// This qualifyer can be added to any game object for any scene.
/// </summary>
public class WindowsOnlyItem : MonoBehaviour
{
    private void Awake()
    {
        TryDestroyObject();
    }

    private void TryDestroyObject()
    {
        if (IsAllowedOnPlatform())
        {
            return;
        }

        Destroy(gameObject);
    }

    public bool IsAllowedOnPlatform()
    {
        // Only Windows standalone and the Windows editor keep the object.
        return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor;
    }
}
