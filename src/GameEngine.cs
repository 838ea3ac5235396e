/*
 * Runs one level scene. On Awake it finds the HUD icons, buttons and spawner, creates or reuses
 * the persistent hero, background and drawing canvas, places the hero at the spawner, and clears
 * the key binding that the current level teaches. Levels 0 and 4 first open the drawing canvas,
 * and CloseCanvas advances, records the drawn enemy or plays an error before resuming the hero.
 * Each frame the camera eases toward the hero. Pickups, enemy deaths and door contact arrive
 * through public methods, and win or HeroDie load the next scene one second later through
 * LeanTween.
 */
using UnityEngine;

public class GameEngine : MonoBehaviour {

	#region singleton
	/// <summary>
	/// Set in Awake so Hero, HeroTrigger and Projectile can reach the running level's engine; each
	/// scene load replaces it.
	/// </summary>
	public static GameEngine instance;
	#endregion

	const float CAMERA_DEAD_ZONE = 0.05f;
	/// <summary>
	/// Divisor for camera easing: each frame the camera covers one twentieth of the remaining gap
	/// to the hero.
	/// </summary>
	const float CAMERA_SMOOTH = 20;

	public bool hasKey;
	public bool hasGun;
	[HideInInspector]
	public bool hasWon;

	public GameObject heroClass;
	public GameObject backgroundClass;
	public GameObject canvasClass;
	[HideInInspector]
	public Hero hero;
	Transform target;
	/// <summary>
	/// Copied into the Singleton's currentLevel and used to build scene names such as "Level3".
	/// </summary>
	public int levelID = 1;

	GameObject hudKey;
	GameObject hudGun;
	
	GameObject btEdit;
	GameObject btRetry;

	GameObject spanwer;

	Vector3 velocity = Vector3.zero;

	#region sounds
	public AudioClip sdKey;
	public AudioClip sdDoor;
	public AudioClip sdError;
	#endregion 

	GameObject canvas;


	void Awake () {
		Debug.Log("GameEngine: Awake");
		instance = this;

		hudKey = GameObject.Find("hudKey");
		hudKey.SetActive(false);

		hudGun = GameObject.Find("hudGun");
		hudGun.SetActive(false);

		btEdit = GameObject.Find("btEdit");

		btRetry = GameObject.Find("btRetry");

		spanwer = GameObject.Find("Spawner");
		spanwer.SetActive(false);

		// Background and hero can survive scene loads (the hero calls DontDestroyOnLoad), so each
		// is created only when no object with its tag exists yet.
		if(!GameObject.FindWithTag("Background")){
			Debug.Log("create bg");
			Instantiate(backgroundClass);
		}

		// create hero
		if(!GameObject.FindWithTag("Hero")){
			Debug.Log("create hero");
			GameObject heroObject = Instantiate(heroClass) as GameObject;
			hero = heroObject.GetComponent<Hero>();
		}else{
			Debug.Log("find hero");
			hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
			// A hero carried over from the previous level keeps its old state, so Reset clears
			// tweens, physics flags, the gun and rotation.
			hero.Reset();
		}

		if(!GameObject.FindWithTag("Canvas")){
			Debug.Log("create Canvas");
			canvas = Instantiate(canvasClass) as GameObject;
			// Only a freshly created canvas gets the two-way link between the hero's
			// characteristics and the canvas.
			hero.GetComponent<HeroCaracteristique>().canvas = canvas.GetComponent<Canvas>();
			canvas.GetComponent<Canvas>().entiteCarac = hero.GetComponent<HeroCaracteristique>();
		}else{
			canvas = GameObject.FindWithTag("Canvas");
		}

		hero.transform.position = spanwer.transform.position;
		target = hero.transform;

		Singleton.GetInstance().currentLevel = levelID;

		// Level 0 is the drawing screen: the hero is frozen, both buttons are hidden, and the
		// canvas grid opens after 0.2 s.
		if(Singleton.GetInstance().currentLevel == 0){
			hero.Stop();
			btRetry.SetActive(false);
			btEdit.SetActive(false);
			LeanTween.delayedCall(gameObject, 0.2f, openCanvas);
			Singleton.GetInstance().ReleaseVersion();
		}

		// Level 4 asks for an enemy drawing until one is accepted; once enemyOK is set, reloads of
		// this level skip the canvas.
		if(Singleton.GetInstance().currentLevel == 4 && !Singleton.GetInstance().enemyOK){
			Debug.Log("canvas enemy");
			GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>().CleanCanvas();
			LeanTween.delayedCall(gameObject, 0.2f, openCanvas);
			hero.gameObject.SetActive(false);
		}

		// Clearing a binding to 0 lets Hero.assingInputs bind the next unused key pressed, e.g. in
		// level 1 the first such key becomes keyRight.
		if(Singleton.GetInstance().currentLevel == 1){
			Singleton.GetInstance().keyRight = 0;
		}else if(Singleton.GetInstance().currentLevel == 2){
			Singleton.GetInstance().keyLeft = 0;
		}else if(Singleton.GetInstance().currentLevel == 3){
			Singleton.GetInstance().keyJump = 0;
		}else if(Singleton.GetInstance().currentLevel == 6){
			Singleton.GetInstance().keyShoot = 0;
		}


	}

	void openCanvas(){
		// show grid in canvas
		GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>().ShowGrid();
		hero.Pause();

	}

	public void CloseCanvas(){
		Debug.Log("close");
		// Level 0 with an accepted drawing goes straight on to level 1.
		if(Singleton.GetInstance().currentLevel == 0 && canvas.GetComponent<Canvas>().IsDrawingGood()){
			Stop();
			gotoNextLevel();
		}

		if(Singleton.GetInstance().currentLevel == 4 && canvas.GetComponent<Canvas>().IsDrawingGood()){	
			canvas.GetComponent<Canvas>().CreateTextureEnnemi();
			hero.gameObject.SetActive(true);
			Singleton.GetInstance().enemyOK = true;
		}

		if(!canvas.GetComponent<Canvas>().IsDrawingGood()){
			// A rejected drawing only plays the error sound; hero.Resume runs for every outcome.
			Camera.main.audio.clip = sdError;
			Camera.main.audio.Play();
		}

		hero.Resume();
	}

	void Start () {
		// Levels above 4 apply the drawn enemy texture; the catch turns a missing TextureEnnemi
		// object or component into a no-op.
		if(levelID>4){
			try{
				GameObject.FindGameObjectWithTag("TextureEnnemi").GetComponent<TextureEnnemi>().SetEnnemisTexture();
			}catch{

			}
		}
	}
	
	void Update () {
		cameraFollow();
	}

	void cameraFollow(){
		// camera folow hero
		if (target)
		{
			Vector3 posViewPort = Camera.main.WorldToViewportPoint(target.position);
			
			// Each axis follows only when the hero leaves the middle tenth of the viewport; e.g.
			// hero at x=10 and camera at x=8 moves the camera 0.1 this frame.
			if (posViewPort.x>0.55f || posViewPort.x<0.45f)
			{
				Vector3 diff = target.position;
				float dif = (diff.x - Camera.main.transform.position.x) / CAMERA_SMOOTH;
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + dif, Camera.main.transform.position.y, Camera.main.transform.position.z);
			}
				
			if (posViewPort.y>0.55f || posViewPort.y<0.45f)
			{
				Vector3 diff = target.position;
				// The vertical target sits 1.5 units above the hero.
				float dif = (diff.y+1.5f - Camera.main.transform.position.y) / CAMERA_SMOOTH;
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + dif, Camera.main.transform.position.z);
			}
			
		}

		// In debug mode Backspace wins the level at once.
		if(Singleton.GetInstance().isDebug && Input.GetKeyUp(KeyCode.Backspace)){
			// DEBUG
			win();
		}
	}

	void onDestroy () {
		if (instance==this) {
			instance = null;
		}
	}

	public void HitDoor(){
		// The door counts once per level and only with the key.
		if(!hasWon && hasKey){
			win();
		}
	}

	public void GetKey(){
		Debug.Log("win");
		hasKey = true;
		hudKey.SetActive(true);
	}

	public void GetGun(){
		Debug.Log("get gun");
		hasGun = true;
		hudGun.SetActive(true);
	
		hero.AddGun();

	}

	public void HeroDie(){
		Stop();
		// The one-second delay lets the hero's death tween play before the scene reloads.
		LeanTween.delayedCall(gameObject, 1, restartLevel);
	
	}

	public void Retry(){
		restartLevel();
	}

	void restartLevel(){
		// The hero hidden for the enemy drawing is shown again, so the reloaded level finds it by tag.
		hero.gameObject.SetActive(true);
		Application.LoadLevel("Level"+levelID);
	}

	void win(){
		// hasWon keeps the door sound and the scheduled level change from repeating; hero and
		// buttons are stopped on every call.
		if(!hasWon){
			Camera.main.audio.clip = sdDoor;
			Camera.main.audio.Play();
			GameObject.Find("Door").GetComponent<SpriteRenderer>().color = Color.black;
			hasWon = true;
			LeanTween.delayedCall(gameObject, 1f, gotoNextLevel);
		}
		
		hero.Stop();

		Debug.Log("win");
		Stop();
		
	}

	void Stop(){
		btRetry.SetActive(false);
		btEdit.SetActive(false);
	}

	void gotoNextLevel(){
		Debug.Log("gotoNextLevel");
		// Level 10 is the last; otherwise levelID 3, for example, loads "Level4".
		if(levelID == 10){
			Application.LoadLevel("EndScreen");
		}else{
			levelID++;
			Application.LoadLevel("Level"+levelID);
		}
	}

	public void EnemyDead(){
		Debug.Log("nb ennemies "+ FindObjectsOfType<Enemy>().Length);

		// The key is revealed, made white with its collider on, once no Enemy remains and a Key
		// object exists.
		if(FindObjectsOfType<Enemy>().Length == 0 && GameObject.Find("Key")){
			GameObject.Find("Key").GetComponent<SpriteRenderer>().color = Color.white;
			GameObject.Find("Key").GetComponent<BoxCollider2D>().enabled = true;
			Camera.main.audio.clip = sdKey;
			Camera.main.audio.Play();
		}

	}

	void Quit(){
		DestroyObject(GameObject.FindWithTag("Hero"));
		DestroyObject(GameObject.FindWithTag("Background"));
	}


}
