/*
 * Reacts to the hero's trigger touching the door, keys, guns and ground, forwarding each to
 * GameEngine or the hero and removing picked-up items.
 */
using UnityEngine;

public class HeroTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("HeroTrigger");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll) {
		// The door is ignored until the key is held.
		if(coll.gameObject.tag=="Door" && GameEngine.instance.hasKey){
			GameEngine.instance.HitDoor();
			GameEngine.instance.hero.HitDoor();
		}

		if(coll.gameObject.tag=="Key"){
			GameEngine.instance.GetKey();
			Destroy(coll.gameObject);
			Camera.main.audio.clip = GameEngine.instance.hero.sdKey;
			Camera.main.audio.Play();
		}

		if(coll.gameObject.tag=="Gun"){
			GameEngine.instance.GetGun();
			Destroy(coll.gameObject);
		}

		
		if(coll.gameObject.tag=="ground"){
			GameEngine.instance.hero.grounded = true;
		}
		
	
	}
}
