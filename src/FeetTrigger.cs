using UnityEngine;

public class FeetTrigger : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any tag containing "Spikes" counts, so several spike variants can share this check.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag.Contains("Spikes"))
		{
			GameEngine.instance.hero.HitSpikes();		
		}
	}
}
