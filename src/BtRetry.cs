using UnityEngine;

/// <summary>
/// Restarts through the game engine when clicked.
/// </summary>
public class BtRetry : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// OnMouseUp fires on release even if the pointer has left the collider.
	/// </summary>
	void OnMouseUp()
	{
		Debug.Log ("mouse down");
		GameEngine.instance.Retry();
	}
}
