using UnityEngine;

/// <summary>
/// The one T in the scene, or a new one on a new object when there is none.
/// </summary>
public class SingletonBase<T> : MonoBehaviour where T : SingletonBase<T>
{
	public static T Instance
	{
		get { return FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>(); }
	}
}
