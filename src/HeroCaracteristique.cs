/*
 * Stores the painted bounds of the hero's drawing in grid cells. UpdateCaracteristiques uses them
 * to resize the BoxCollider2D, put the body and leg textures on the child objects, and pass width,
 * height and fill ratio, each as a fraction of the grid, to Hero.SetNewValues.
 */
using UnityEngine;

public class HeroCaracteristique : MonoBehaviour {
	public float widthHero {
		get {
			// Bounds are inclusive, hence +1: xMin 2 and xMax 5 give 4 cells, which is 0.4 on a
			// 10-cell grid.
			float width = xMax + 1 - xMin;
			return width/(canvas.TailleCote*1);
		}
	}
	public float heightHero {
		get {
			float height = yMax + 1 - yMin;
			return height/(canvas.TailleCote*1);
		}
	}
	public int nombrePixel;
	public Canvas canvas;
	public int xMin;
	public int xMax;
	public int yMin;
	public int yMax;
	public Texture2D textureCorps;
	public Texture2D textureJambe;
	public GameObject corps;
	public GameObject jambe;
	

	void Start () {
	}
	
	void Update () {
	}

	public void UpdateCaracteristiques() {
		SetBoxCollider2D();
		UpdateTexture();
		float nombreTotalPixel = (canvas.TailleCote*canvas.TailleCote) * 1.0f;
		// The third value is the share of all grid cells that were painted, for example 30 of 100
		// gives 0.3.
		this.gameObject.GetComponent<Hero>().SetNewValues(widthHero, heightHero, nombrePixel/nombreTotalPixel);
	}

	private void SetBoxCollider2D() {
		float width = xMax + 1 - xMin;
		float height = yMax + 1 - yMin;
		float centerX = xMin + width/2;
		float centerY = yMin + height/2;
		BoxCollider2D c = GetComponent<BoxCollider2D>();
		c.size = new Vector2(width/(canvas.TailleCote*1), height/(canvas.TailleCote*1));
		// TailleCote/2 is integer division. With xMin 2, width 4 and TailleCote 10, centerX is 4
		// and the offset is (4-5)/10 = -0.1.
		c.center = new Vector2((centerX-(canvas.TailleCote/2)) /(canvas.TailleCote*1), (centerY-(canvas.TailleCote/2)) /(canvas.TailleCote*1));
	}
	
	private void UpdateTexture() {
		corps.renderer.material.SetTexture("_MainTex", textureCorps);
		jambe.renderer.material.SetTexture("_MainTex", textureJambe);
	}
}
