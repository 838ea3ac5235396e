/*
 * Swings the leg's horizontal scale back and forth between -1 and 1 while the hero runs on the
 * ground, and puts it back to 1 otherwise.
 */
using UnityEngine;

public class AnimationJambe : MonoBehaviour {
	private float currentScale=0;
	private bool descendant=false;
	public Hero hero;
	public float coefSpeed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			
			Rigidbody2D rig=GameEngine.instance.hero.GetComponent<Rigidbody2D>();
			if (rig==null) {Debug.Log ("AnimationJambe.Update - Pas de rigid 2d");return ;}
			Vector2 velocity=rig.velocity;
			if (Mathf.Abs(velocity.x)>0 && hero.velocity>0 && hero.grounded)
			{
				// The step per frame is |vx|/(hero.velocity*coefSpeed). With vx=5, hero.velocity=5
				// and coefSpeed=10 the step is 0.1, so a full sweep from -1 to 1 takes 20 frames,
				// and clamping at either end reverses the direction.
				if (descendant)
					transform.localScale=new Vector3(transform.localScale.x-Mathf.Abs(rig.velocity.x)/(hero.velocity*coefSpeed),1,1);
				else
					transform.localScale=new Vector3(transform.localScale.x+Mathf.Abs(rig.velocity.x)/(hero.velocity*coefSpeed),1,1);

				if (transform.localScale.x>=1)
				{
					transform.localScale=new Vector3(1,1,1);
					descendant=true;
				}
				else if (transform.localScale.x<=-1)
				{	
					transform.localScale=new Vector3(-1,1,1);
					descendant=false;
				}
			}
			else
			{
				transform.localScale=new Vector3(1,1,1);
			}
	}
}
