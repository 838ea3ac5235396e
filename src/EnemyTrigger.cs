using UnityEngine;

/// <summary>
/// Child trigger that forwards ball hits to its enemy.
/// </summary>
public class EnemyTrigger : MonoBehaviour {
	public Enemy parent;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// parent must be set in the inspector; the ball kill type is decided there.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll && coll.gameObject.tag=="Ball")
		{
			parent.HitBall();
		}

	}
	void OnMouseUp()
	{
		Debug.Log ("mous up");
	}
}
