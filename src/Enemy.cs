/*
 * A patrolling enemy that may carry a key and dies only to the kind of hit the shared Singleton
 * allows. Awake spawns the key with its collider off, and Update keeps the key on the enemy while
 * pushing the body in the chosen direction. Trigger zones tagged GoLeft or GoRight flip that
 * direction. Each Hit method asks CanKillEnemy about its kill type; on success it records the type
 * with SetKillType and calls Die, otherwise it plays the error sound.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public bool hasKey=false;
	public GameObject keyClass;
	private GameObject key;
	public float speed=0;
	private Vector2 velocity;
	public AudioClip sdHit;
	public AudioClip sdError;
	
	// Use this for initialization
	void Awake () 
	{
		if (hasKey) 
		{
			key=(GameObject) Instantiate(keyClass);
			key.GetComponent<BoxCollider2D>().enabled=false;
		}
	}
	// Use this for initialization
	void Start () 
	{
		// A nonzero speed starts the enemy moving right. A zero speed takes GoLeft, which sets a
		// zero velocity, and Update then adds no force.
		if (speed!=0) 
		{
			GoRight();
		}
		else 
		{
			GoLeft ();
		}
		// Tags Enemy1, Enemy2 and Enemy3 tint the material cyan, green and red; any other tag
		// keeps its colour.
		if (this.tag=="Enemy1")
			this.gameObject.renderer.material.color=Color.cyan;
		else if (this.tag=="Enemy2")
			this.gameObject.renderer.material.color=Color.green;
		else if (this.tag=="Enemy3")
			this.gameObject.renderer.material.color=Color.red;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (key) 
		{
			key.transform.position=transform.position;
		}
		if (speed!=0 && rigidbody2D)
		{
				rigidbody2D.AddForce(velocity);
		}
	}
	public void GoLeft()
	{
		Debug.Log ("go left");
		// Only the magnitude of speed counts, so a speed of -3 still moves left at 3 here and
		// right at 3 in GoRight.
		velocity=new Vector2(-Mathf.Abs(speed),0);
		rigidbody2D.velocity=velocity;
	}


	public void GoRight()
	{
		Debug.Log ("go left");
		velocity=new Vector2(Mathf.Abs(speed),0);
		rigidbody2D.velocity=velocity;
	}

	public void HitJump()
	{
	Debug.Log("Enemy: HitJump " + this.tag);
		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag) +" "+ Singleton.KillType.jump);
		// A successful stomp bounces the hero. A refused one also damages the hero through
		// HitEnemy, unlike the other hit kinds, which only play the error sound.
		if (Singleton.GetInstance().CanKillEnemy(this.tag,Singleton.KillType.jump))
		{
			GameEngine.instance.hero.BounceEnemy();
			Singleton.GetInstance().SetKillType(this.tag,Singleton.KillType.jump);
			
			this.Die();
		}
		else
		{
			Debug.Log("---------------------- mauvaise méthode");
			GameEngine.instance.hero.HitEnemy();
			Camera.main.audio.clip=sdError;
			Camera.main.audio.Play();
		}

		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag));
	}

	public void HitProjectile()
	{
		Debug.Log("Enemy: HitProjectile " + this.tag);
		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag));
		if (Singleton.GetInstance().CanKillEnemy(this.tag,Singleton.KillType.gun))
		{
			Singleton.GetInstance().SetKillType(this.tag,Singleton.KillType.gun);	
			this.Die();
		}
		else
		{
			Debug.Log("---------------------- mauvaise méthode");
			Camera.main.audio.clip=sdError;
			Camera.main.audio.Play();
		}
		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag));
	}

	public void HitBall()
	{
		Debug.Log ("HitBall :"+Singleton.GetInstance().GetKillType(this.tag));
		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag));
		if (Singleton.GetInstance().CanKillEnemy(this.tag,Singleton.KillType.ball))
		{
			Singleton.GetInstance().SetKillType(this.tag,Singleton.KillType.ball);	
			this.Die();	
		}
		else
		{
			Camera.main.audio.clip=sdError;
			Camera.main.audio.Play();
		}
		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag));
	}
	
	public void HitMouse()
	{
		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag));
		if (Singleton.GetInstance().CanKillEnemy(this.tag,Singleton.KillType.mouse))
		{
			Singleton.GetInstance().SetKillType(this.tag,Singleton.KillType.mouse);
			this.Die();
		}
		else
		{
			Camera.main.audio.clip=sdError;
			Camera.main.audio.Play();
		}
		Debug.Log ("killType :"+Singleton.GetInstance().GetKillType(this.tag));
	}
	
	public void Die()
	{
		// The child particle system is cloned to a detached object at z -5 so the burst outlives
		// the destroyed enemy. The clone is removed after 10 seconds.
		GameObject psP = Instantiate(GetComponentInChildren<ParticleSystem>().gameObject) as GameObject;
		psP.transform.position=new Vector3(transform.position.x,transform.position.y,-5);
		psP.GetComponent<ParticleSystem>().Play ();
		Destroy (psP,10f);
		
		if (key)
		{
			// Re-enabling the key collider lets the key take collisions again, at the spot where
			// Update last placed it.
			key.GetComponent<BoxCollider2D>().enabled=true;
		}
		gameObject.SetActive(false);
		GetComponent<BoxCollider2D>().enabled=true;
		Camera.main.audio.clip=sdHit;
		Camera.main.audio.Play();
		Destroy(this.gameObject);
		GameEngine.instance.EnemyDead();
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll && coll.gameObject.tag=="GoLeft")
		{
			GoLeft();
		}
		if (coll && coll.gameObject.tag=="GoRight")
		{
			GoRight();
		}
	}
}
