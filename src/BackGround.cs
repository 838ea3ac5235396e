/*
 * Downloads an image from urlTexture and, once it arrives, shows it as this object's main material
 * texture. Update polls the download each frame between LoadTexture and completion, and the object
 * survives scene loads.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
		if (!loadDone) {
			InitTexture();
		}
	}

	private WWW www;
	public void LoadTexture() {
		www = new WWW(urlTexture);
		loadDone = false;
	}

	public string urlTexture = string.Empty;
	public Texture texture;
	/// <summary>
	/// Starts true so Update never touches www, which stays null until LoadTexture is called.
	/// </summary>
	private bool loadDone = true;
	void InitTexture() {
		if (www.isDone) {
			Texture2D tex = new Texture2D(1, 1);
		    www.LoadImageIntoTexture(tex);
			// A texture whose texel size is still 1 on both axes is still 1x1 after loading, so it
			// is treated as a bad image and left unapplied.
			if (tex.texelSize.x != 1f || tex.texelSize.y != 1f) {
				texture = www.texture;
				renderer.material.SetTexture("_MainTex", texture);
			} else {
				Debug.Log ("GameHandler.LoadTexture - Incorrect texture");
			}
			loadDone = true;
		}
	}
}
