/*
 * Holds the enemy texture and painted bounds that Canvas.CreateTextureEnnemi fills in, and
 * survives scene loads. SetEnnemisTexture puts that texture on every object tagged Enemy1, Enemy2
 * or Enemy3 that has an Enemy component.
 */
using UnityEngine;

public class TextureEnnemi : MonoBehaviour {

	public int nombrePixel;
	public int xMin;
	public int xMax;
	public int yMin;
	public int yMax;
	public Texture2D textureEnnemi;
	public Canvas canvas;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetEnnemisTexture() {
		// Before Canvas has provided a texture this does nothing, so enemies keep their current
		// look.
		if ( textureEnnemi!=null ) {
			//Set Ennemis texture
			foreach(GameObject type in GameObject.FindGameObjectsWithTag("Enemy1")) {
				// Only tagged objects that also carry an Enemy component are retextured.
				Enemy temp = type.GetComponent<Enemy>();
				if ( temp!=null ) {
					type.renderer.material.SetTexture("_MainTex", textureEnnemi);
				}
			}
			foreach(GameObject type in GameObject.FindGameObjectsWithTag("Enemy2")) {
				Enemy temp = type.GetComponent<Enemy>();
				if ( temp!=null ) {
					type.renderer.material.SetTexture("_MainTex", textureEnnemi);
				}
			}
			foreach(GameObject type in GameObject.FindGameObjectsWithTag("Enemy3")) {
				Enemy temp = type.GetComponent<Enemy>();
				if ( temp!=null ) {
					type.renderer.material.SetTexture("_MainTex", textureEnnemi);
				}
			}
		}
	}
}
