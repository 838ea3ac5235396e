/*
 * Controls the player character, which persists across scene loads. Each frame it checks the
 * ground with two linecasts, clears horizontal velocity, binds a newly pressed key for the level
 * being taught, then reads the bound keys from the Singleton to move, jump and shoot. SetNewValues
 * derives mass, run speed, jump force and music pitch from three coefficients. Stop and Pause set
 * the stopped state that Update skips; Die also plays particles, tells GameEngine to restart and
 * tweens a fall, and enemy-trigger contacts either stomp the enemy or kill the hero.
 */
using UnityEngine;

public class Hero : MonoBehaviour {

	/// <summary>
	/// Update returns early in dead and stopped; other frames start from idle and become run only
	/// while a direction key is held on the ground.
	/// </summary>
	enum State{
		idle = 0,
		run,
		jump,
		hit,
		dead,
		stopped
	}

	State currentState;
	[HideInInspector]
	public bool facingRight = true;			// For determining which way the player is currently facing.
	public float maxSpeed = 5f;				// The fastest the player can travel in the x axis.
	public float jumpForce = 1000f;			// Amount of force added when the player jumps.

	[HideInInspector]
	public bool jump;				// Condition for whether the player should jump

	public GameObject projectileClass;
	public GameObject gunClass;


	bool isKeyLeft;
	bool isKeyRight;

	public float velocity;
	public float moveForce;

	Transform groundCheckL;
	Transform groundCheckR;
	public bool gLeft;
	public bool gRight;
	/// <summary>
	/// Recomputed each Update from the two linecasts; HeroTrigger can also set it on touching
	/// ground-tagged colliders.
	/// </summary>
	public bool grounded;
	public bool isGrounded;

	public float speedMin ;
	public float speedMax ;

	public float jumpForceMax ;
	public float jumpForceMin ;

	public float massMin;
	public float massMax;

	/// <summary>
	/// Phase of the run squash animation, advanced by speedAnimRun per running frame.
	/// </summary>
	float t;
	public float speedAnimRun;
	public float amplitudeAnimRun ;

	GameObject gun;

	public GameObject Body;
	public GameObject Feet;

	#region sounds
	public AudioClip sdDie;
	public AudioClip sdKey;
	public AudioClip sdJump;
	public AudioClip sdShoot;
	#endregion

	void Awake ()
	{

		// Setting up references.
		groundCheckL = transform.Find("groundCheckL");
		groundCheckR = transform.Find("groundCheckR");
	}


	void Start(){
		// Keeps the hero between levels; GameEngine.Awake then finds it by tag and calls Reset
		// instead of creating another.
		DontDestroyOnLoad(gameObject);

		Reset();

		// Starts at the midpoint of every range.
		SetNewValues(0.5f, 0.5f, 0.5f);

	}

	void Update () {
		if(currentState == State.dead || currentState == State.stopped ){
			return;
		}

		// Horizontal velocity is also zeroed below each frame, so the hero moves only in frames
		// where gotLeft or gotRight set the speed again.
		currentState = State.idle;

		// The player is grounded if a linecast to the groundcheck position hits anything on the ground layer.
		gLeft = Physics2D.Linecast(transform.position, groundCheckL.position, 1 << LayerMask.NameToLayer("Ground"));
		gRight = Physics2D.Linecast(transform.position, groundCheckR.position, 1 << LayerMask.NameToLayer("Ground"));
		if(gLeft || gRight){
			grounded = true;
		}else{
			grounded = false;
		}

		// friction
		rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
	

		assingInputs();
		getInputs();

		// Set after getInputs has run, so the jump is applied in the next frame's getInputs.
		if(Input.GetKeyDown(Singleton.GetInstance().keyJump) && grounded){
			jump = true; 
		}

		animRun();
	}

	void FixedUpdate(){

	}

	public void SetNewValues(float w, float h, float coefMass){
		Debug.Log("SetNewValues "+w+" "+h+" "+coefMass);


		// Each coefficient places a value between its Min and Max fields; run speed uses the mass
		// coefficient too.
		GetComponent<Rigidbody2D>().mass = massMin + (massMax - massMin) * coefMass;
		
		float coefSpeed = coefMass;
		velocity = speedMin + (speedMax - speedMin) * coefSpeed;

		// Height raises jumping and mass lowers it: h=0.5 and coefMass=0.5 give 0.375-0.125=0.25,
		// a quarter of the way from jumpForceMin to jumpForceMax.
		float coefJUmp = 0.75f*h - 0.25f*coefMass;
		jumpForce = jumpForceMin + (jumpForceMax - jumpForceMin) * coefJUmp;

		Debug.Log("coefSpeed"+coefSpeed+" coefJUmp"+coefJUmp);
		Debug.Log("new values velocity"+velocity+" jumpforce "+jumpForce+" mass "+GetComponent<Rigidbody2D>().mass);


		if(GameObject.Find("Music")){
			// Heavier heroes lower the music: coefMass 0.5 gives pitch 0.8, coefMass 1 gives 0.6.
			float pitch = 1f - 0.4f*coefMass;
			Debug.Log("pitch"+pitch);
			GameObject.Find("Music").audio.pitch = pitch;
		}

		// groundCheck Placement
		groundCheckL.localPosition = new Vector2(-GetComponent<BoxCollider2D>().size.x/2 + 0.05f, groundCheckL.localPosition.y);
		// Both ground probes sit 0.05 inside each edge of the box collider, so its width decides
		// where ground is tested.
		groundCheckR.localPosition = new Vector2(GetComponent<BoxCollider2D>().size.x/2 - 0.05f, groundCheckL.localPosition.y);
	}

	public void Reset(){
		Debug.Log("reset");
		currentState = State.idle;
		grounded = false;
		jump = false;
		isKeyLeft = false;
		isKeyRight = false;
		facingRight = false;
		rigidbody2D.isKinematic = false;
		// Cancels any death or jump tween still running on a carried-over hero.
		LeanTween.cancel(gameObject);
		collider2D.enabled = true;
		transform.rotation = Quaternion.Euler(Vector3.zero);

		if(gun){
			DestroyObject(gun);
			gun = null;
		}

		transform.localScale = Vector3.one;

		// The Canvas lookup below needs an object tagged Canvas to exist when Reset runs.
		transform.rotation = Quaternion.Euler(Vector3.zero);

		// hide grid in canvas
		GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>().GridShown = false;
	}

	void animRun(){
		// animation
		if(currentState == State.run){
			// Stretches y around 1 by up to amplitudeAnimRun with a cosine; outside the run state
			// the scale eases halfway back to one each grounded frame.
			transform.localScale = new Vector3(1, 1+amplitudeAnimRun*Mathf.Cos(t), 1);
			t += speedAnimRun;
		}else if(grounded){
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.5f);
		}
	}

	public void AddGun(){
		gun = Instantiate(gunClass) as GameObject;
		gun.transform.parent = gameObject.transform;
		
	}

	void assingInputs(){
		// Assing inputs services
		KeyCode key = getKeyID();

		// KeyCode.None is 0, so only a pressed key not already bound gets here, and only the
		// binding GameEngine cleared for levels 1, 2, 3 or 6 is 0 and takes it.
		if(key != 0){
			Debug.Log(key+" "+ Singleton.GetInstance().keyJump);
			// level
			if(Singleton.GetInstance().currentLevel == 1 && Singleton.GetInstance().keyRight == 0){
				Singleton.GetInstance().keyRight = key;
			}
			
			if(Singleton.GetInstance().currentLevel == 2 && Singleton.GetInstance().keyLeft == 0){
				Singleton.GetInstance().keyLeft = key;
			}
			
			if(Singleton.GetInstance().currentLevel == 3 && Singleton.GetInstance().keyJump == 0){
				Singleton.GetInstance().keyJump = key;
			}
			
			if(Singleton.GetInstance().currentLevel == 6 && Singleton.GetInstance().keyShoot == 0){
				Singleton.GetInstance().keyShoot = key;
			}
		}

	}

	KeyCode getKeyID(){
		// get the code of key pressed
		KeyCode key = KeyCode.None;

		// Scans integer values below 1000 as key codes and keeps the first pressed one; any
		// exception from GetKeyDown is ignored and the scan continues.
		for(int i=0; i<1000; i++){
			try{
				if(Input.GetKeyDown((KeyCode)i)){
					key = (KeyCode)i;
					break;
				}
			}catch{

			}
		}

		// A key already bound to an action is reported as None so it cannot be bound twice.
		if(Singleton.GetInstance().keyJump == key){
			return KeyCode.None;
		}

		if(Singleton.GetInstance().keyShoot == key){
			return KeyCode.None;
		}

		if(Singleton.GetInstance().keyRight == key){
			return KeyCode.None;
		}

		if(Singleton.GetInstance().keyLeft == key){
			return KeyCode.None;
		}

		return key;

	}

	void getInputs(){

		// key pressed
		if(Input.GetKeyDown(Singleton.GetInstance().keyLeft)){
			isKeyLeft = true;
		}

		// Press and release events keep isKeyLeft and isKeyRight true for as long as the key is
		// held.
		if(Input.GetKeyUp(Singleton.GetInstance().keyLeft)){
			isKeyLeft = false;
		}

		if(Input.GetKeyDown(Singleton.GetInstance().keyRight)){
			isKeyRight = true;
		}
	
		if(Input.GetKeyUp(Singleton.GetInstance().keyRight)){
			isKeyRight = false;
		}

		if(jump){
			doJump();
			jump = false;
		}

		if(Input.GetKeyDown(Singleton.GetInstance().keyShoot) && GameEngine.instance.hasGun){
			shoot();
		}
		
		
		if(isKeyLeft){
			gotLeft();
			
		}
		if(isKeyRight){
			gotRight();
		}

		// gun orientation
		if(gun && facingRight){
			// The gun sits just past the collider edge on the facing side, mirrored by a negative
			// x scale when facing left.
			gun.transform.localPosition = new Vector2(GetComponent<BoxCollider2D>().size.x * 0.9f, .2f);
			gun.transform.localScale = Vector3.one;
		}else if(gun && !facingRight){
			gun.transform.localPosition = new Vector2(-GetComponent<BoxCollider2D>().size.x * 0.9f, .2f);
			gun.transform.localScale = new Vector3(-1, 1, 1);
		}

	
	}

	void doJump(){
		// Sets vertical speed directly to jumpForce divided by coefNewJump, then squashes the
		// sprite to 0.1 height and springs it back over 0.3 s.
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, jumpForce/coefNewJump );

		transform.localScale = new Vector3( 1, 0.1f, 1);
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic);

		Camera.main.audio.clip = sdJump;
		Camera.main.audio.Play();
	}

	public float coefNewJump;

	void shoot(){
		GameObject go = Instantiate(projectileClass) as GameObject;
		// Projectiles spawn one unit to the facing side and 0.2 up, and take the facing direction.
		if(facingRight){
			go.transform.position = transform.position + new Vector3(1f, 0.2f, 0);
		}else{
			go.transform.position = transform.position + new Vector3(-1, 0.2f, 0);

		}

		go.GetComponent<Projectile>().isRight = facingRight;

		
		Camera.main.audio.clip = sdShoot;
		Camera.main.audio.Play();
	}

	void gotLeft(){
		rigidbody2D.velocity = new Vector2(-velocity, rigidbody2D.velocity.y);
		facingRight = false;
		if(grounded){
			currentState = State.run;
		}
	}

	void gotRight(){
		facingRight = true;
		rigidbody2D.velocity = new Vector2(velocity, rigidbody2D.velocity.y);
		if(grounded){
			currentState = State.run;
		}
	}

	public void HitDoor(){
		Debug.Log(currentState);
	}

	public void HitEnemy(){
		Debug.Log("HitEnemey "+currentState);
		Die();
	}

	public void BounceEnemy(){
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
		// Vertical speed is cleared first so the bounce adds half a jump force from rest.
		rigidbody2D.AddForce(new Vector2(0, jumpForce/2));
	}

	public void HitSpikes(){
		Debug.Log("HitSpikes");
		Die();
	}

	/// <summary>
	/// Unlike Pause, this also freezes physics and disables the collider; Reset turns them back on.
	/// </summary>
	public void Stop(){
		Debug.Log("Stop");
		// bloquer tout
		currentState = State.stopped;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.isKinematic = true;
		collider2D.enabled = false;

		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	
	public void Die(){
		GetComponentInChildren<ParticleSystem>().Play();
		// Particles play on every call, but the restart and death tween happen only once and not
		// while stopped.
		if(currentState == State.dead || currentState == State.stopped ){
			return;
		}

		GameEngine.instance.HeroDie();
		
		currentState = State.dead;

		Stop();
		LeanTween.moveY(gameObject, transform.position.y-0.5f, 1).setEase(LeanTweenType.easeInOutExpo);
		LeanTween.rotateZ(gameObject, transform.rotation.y + 15, 1).setEase(LeanTweenType.easeInOutExpo);

		Camera.main.audio.clip = sdDie;
		Camera.main.audio.Play();
	}

	public void Pause(){
		currentState = State.stopped;
	}

	public void Resume(){
		currentState = State.idle;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		// feet rebound
		if(coll.gameObject.tag.Contains("EnemyTrigger")){
			// A stomp needs the hero falling or still and the enemy trigger below the hero's
			// centre; any other contact kills the hero.
			if(rigidbody2D.velocity.y <= 0){
				Vector3 posEnnemiCol = coll.gameObject.transform.position;
				if(posEnnemiCol.y < transform.position.y){
					Debug.Log("***************** feet hit enemy");
					EnemyTrigger et = coll.gameObject.GetComponent<EnemyTrigger>();
					et.parent.HitJump();
					return;
				}
			}
			GameEngine.instance.hero.HitEnemy();
		}

	}

	public void OnGround() {
		Debug.Log("OnGround");
	}
	
	public void NotOnGround() {
		
	}



}
