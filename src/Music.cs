using UnityEngine;

/// <summary>
/// Plays one looping clip that survives scene loads.
/// </summary>
public class Music : MonoBehaviour {
	public AudioClip music;
	// Use this for initialization
	void Start () {
		// Keeps this object alive across scenes so the music does not restart.
		DontDestroyOnLoad(gameObject);
		audio.clip=music;
		audio.loop=true;
		audio.Play(); 
	}
	
	// Update is called once per frame
	void Update () {

	}

}
