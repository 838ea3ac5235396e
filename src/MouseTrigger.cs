using UnityEngine;

public class MouseTrigger : MonoBehaviour {

	public Enemy parent;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp () {
		Debug.Log("mouse up");
		// Clicking an enemy passes the hit to the enemy it belongs to.
		parent.HitMouse();
	}
}
