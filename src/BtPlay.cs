using UnityEngine;

public class BtPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires only if this object has a collider; the scene "Level0" must be in the build settings.
	/// </summary>
	void OnMouseUp() {
		Application.LoadLevel("Level0");
	}
}
