using UnityEngine;

/// <summary>
/// Hides its sprite at start so it can be placed in the editor but stay invisible in play.
/// </summary>
public class Dummy : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
		GetComponent<SpriteRenderer>().enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
