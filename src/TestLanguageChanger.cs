using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it does nothing.
/// </summary>
public class TestLanguageChanger : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	}

}
