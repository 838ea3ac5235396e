using UnityEngine;

/// <summary>
/// Damps the ball each frame by coefSlowDown; values below 1 slow it down.
/// </summary>
public class Ball : MonoBehaviour {
	public float coefSlowDown;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Applied per frame, so the damping rate depends on frame rate: 0.99 at 60 fps leaves
		// about 55% of the speed after one second.
		rigidbody2D.velocity=new Vector2(rigidbody2D.velocity.x*coefSlowDown,rigidbody2D.velocity.y*coefSlowDown);
	}
}
