using UnityEngine;

/// <summary>
/// Moves the layer by a fraction of the camera position so it scrolls slower or faster than the
/// scene.
/// </summary>
public class BackgroundParallax : MonoBehaviour {
	public float coefParallax;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		Vector3 v2=new Vector3();
		Vector3 v=Camera.main.transform.position;
		v2=new Vector3(v.x,Camera.main.transform.position.y,transform.position.z);
		// The scale also multiplies z, so a coefParallax other than 1 moves the layer in depth
		// too.
		transform.position=v2*coefParallax;
	}
}
