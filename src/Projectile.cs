/*
 * A projectile that moves and spins horizontally, destroys itself after half a second, and on
 * contact vanishes on ground or hits an Enemy.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public bool isRight;
	public float velocity;
	public float speedRotation;
	// Use this for initialization
	void Start () {
		LeanTween.delayedCall(gameObject, 0.5f, removeMe);
	}

	/// <summary>
	/// Cancels the pending removal call when a hit destroys it earlier.
	/// </summary>
	void OnDestroy(){
		LeanTween.cancel(gameObject);
	}

	void removeMe(){
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {
		// Velocity is reapplied every frame, so vertical speed is reset to zero each time.
		if(isRight){
			rigidbody2D.velocity = new Vector2(velocity, 0);
			transform.Rotate(0, 0, speedRotation);
		}else{
			rigidbody2D.velocity = new Vector2(-velocity, 0);
			transform.Rotate(0, 0, speedRotation);
		}
		
	}

	void OnTriggerEnter2D(Collider2D coll) {
		Debug.Log(coll+" "+coll.gameObject.tag+" "+GameEngine.instance );
		if(coll.gameObject.tag=="ground"){
			Destroy(gameObject);
		}else if(coll && coll.gameObject.tag.Contains("Enemy") && coll.gameObject.GetComponent<Enemy>()){
			coll.gameObject.GetComponent<Enemy>().HitProjectile();
			Destroy(gameObject);
		}
	}
}
