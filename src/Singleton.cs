/*
 * Global game state is held in one lazily created shared instance: key bindings, the current
 * level, flags for unlocked kill methods, and the kill method assigned to each of three enemy
 * tags. The constructor binds arrow and space keys while isDebug is true, and ReleaseVersion
 * clears those bindings. SetKillType records an enemy's method and raises the matching unlock
 * flag, which CanKillEnemy then uses to accept or refuse a kill.
 */
using UnityEngine;

// Singleton class
public class Singleton {

	public bool isDebug = true;
	
	// keys
	public KeyCode keyJump;
	public KeyCode keyLeft;
	public KeyCode keyRight;
	public KeyCode keyShoot;

	// marking levels for killing enemies
	public int currentLevel = 1;
	public bool isJump = false;
	public bool isBall = false;
	public bool isGun = false;
	public bool isSpikes = false;
	public bool isMouse = false;

	public KillType enemy1 = KillType.none;
	public KillType enemy2 = KillType.none;
	public KillType enemy3 = KillType.none;
		
	public enum KillType {none, jump, ball, gun, spikes, mouse};

	public bool enemyOK = false;

	private static Singleton _instance;

	

	public Singleton()
	{
		Debug.Log ("Singleton");
		if (isDebug)
			DebugVersion ();
	}

	public void DebugVersion()
	{
		Debug.LogWarning ("debug version");
		keyJump = KeyCode.UpArrow;
		keyLeft = KeyCode.LeftArrow;;
		keyRight = KeyCode.RightArrow;
		keyShoot = KeyCode.Space;
	}

	public void ReleaseVersion()
	{
		Debug.LogWarning ("release version");
		isDebug = false;
		keyJump = KeyCode.None;
		keyLeft = KeyCode.None;;
		keyRight = KeyCode.None;
		keyShoot = KeyCode.None;
	}

	/// <summary>
	/// The first call creates and stores the instance, and later calls return that same object.
	/// </summary>
	public static Singleton GetInstance(){
		if(_instance == null)
			return _instance = new Singleton();
		
		return _instance;
	}

	// enemy check
	public bool CanKillEnemy(string tag, KillType type)
	{
		// A method already assigned to another enemy is refused. For example, with enemy1 = jump,
		// CanKillEnemy("Enemy2", jump) returns false here.
		if(tag != "Enemy1" && enemy1 != KillType.none)
		{
			if(type == enemy1)
				return false;
		}
		
		if(tag != "Enemy2" && enemy2 != KillType.none)
		{
			if(type == enemy2)
				return false;
		}
		
		if(tag != "Enemy3" && enemy3 != KillType.none)
		{
			if(type == enemy3)
				return false;
		}

		// A tag with no method yet accepts any unclaimed method, so CanKillEnemy("Enemy2", ball)
		// with enemy2 = none returns true. An unknown tag falls through to false.
		if(tag == "Enemy1")
		{
			if(enemy1 == KillType.none || type == enemy1)
				return true;
		}
		
		if(tag == "Enemy2")
		{
			if(enemy2 == KillType.none || type == enemy2)
				return true;
		}
		
		if(tag == "Enemy3")
		{
			if(enemy3 == KillType.none || type == enemy3)
				return true;
		}


		return false;
	}

	// get type and set type
	public KillType GetKillType(string tag)
	{
		if(tag == "Enemy1")
		{
			return enemy1;
		}
		
		if(tag == "Enemy2")
		{
			return enemy2;
		}
		
		if(tag == "Enemy3")
		{
			return enemy3;
		}
		return KillType.none;
	}
	public KillType SetKillType(string tag, KillType type)
	{
		Debug.Log ("tag "+tag+"type "+type);

		if(tag == "Enemy1")
		{
            enemy1 = type;
		}
		
		if(tag == "Enemy2")
		{
            enemy2 = type;
		}
		
		if(tag == "Enemy3")
		{
            enemy3 = type;
		}

		// Unlock flags are raised even when the tag matches no enemy, and none raises no flag.
		if (type == KillType.jump)
		{
			isJump = true;
		}
		if (type == KillType.ball)
		{
			isBall = true;
		}
		if (type == KillType.gun)
		{
			isGun = true;
		}
		if (type == KillType.mouse)
		{
			isMouse = true;
		}

		if (type == KillType.spikes)
		{
			isSpikes = true;
		}
		return KillType.none;
	}
}
