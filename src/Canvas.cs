/*
 * Lets the player paint a square grid of TailleCote by TailleCote Pixel cells that follows
 * entiteCarac and survives scene loads. The first P press shows the grid, building it and its
 * backdrop and divider the first time. The next P press turns the painted cells into a leg texture
 * from the rows below hauteurJambe and a body texture from the rest. If the drawing passes the
 * checks, the textures and the painted bounds go to the HeroCaracteristique and the grid hides.
 * Pressing M while the grid is shown instead builds a red enemy texture, hands it to the
 * TextureEnnemi object and applies it to the enemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class Canvas : MonoBehaviour {

	public List<List<Pixel> > Grille;
	private Texture2D textureCorps;
	private Texture2D textureJambe;
	public HeroCaracteristique entiteCarac;
	public Color couleurEntite;
	public int NombrePixel;
	private int xMin;
	private int xMax;
	private int yMin;
	private int yMax;

	public GameObject prefabPixel;
	public int TailleCote = 10;
	public int hauteurJambe = 3;
	public float LargeurUnity = 400f;
	public float nombrePixelMinSurTotal = 8f;
	public float pourcentTailleMini = 10f;
	public bool GridShown;
	private bool GridGenerer;
	private GameObject Support;
	private GameObject Separation;
	
	void Start () {
		// Painted cells must be opaque, because empty cells use alpha 0 and would be
		// indistinguishable.
		couleurEntite.a = 1;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.P)) {
			if (!GridShown) {
				ShowGrid();
			} else {
				CreateTexture ();
			}
		}

		if (Input.GetKeyDown(KeyCode.M) && GridShown) {
			CreateTextureEnnemi ();
			GameObject temp = GameObject.FindGameObjectWithTag("TextureEnnemi");
			TextureEnnemi te = temp.GetComponent<TextureEnnemi>();
			te.SetEnnemisTexture ();
		}
		if (Support!=null && Separation!=null ) {
			// Same placement formulas as GenererGrille: Support sits just behind the cells, and
			// Separation marks the leg/body boundary. With LargeurUnity 400, TailleCote 10 and
			// hauteurJambe 3, each cell is 40 units, so the divider sits 120 units above the
			// canvas origin.
			Support.transform.position = new Vector3(this.transform.position.x+LargeurUnity/2-0.1f,this.transform.position.y+LargeurUnity/2-0.1f,0.25f);
			Separation.transform.position = new Vector3(this.transform.position.x-0.1f+LargeurUnity/2,this.transform.position.y+(hauteurJambe*(LargeurUnity/TailleCote)),0);
		}
		this.transform.position = new Vector3 (entiteCarac.transform.position.x + 0.5f, entiteCarac.transform.position.y + 0.5f, this.transform.position.z);
	}

	public void ShowGrid() {
		// Does nothing if the grid is already visible; the grid objects are created only once, and
		// later calls just re-enable them.
		if (GridShown == false) {
			if (!GridGenerer) {
				GenererGrille();
			} else {
				PixelVisible();
			}
		}
	}

	private void PixelVisible() {
		foreach(List<Pixel>lp in Grille) {
			foreach(Pixel p in lp) {
				p.gameObject.renderer.enabled=true;
				p.collider.enabled=true;
			}
		}
		Support.renderer.enabled=true;
		Separation.renderer.enabled=true;
		GridShown = true;
	}
	
	private void PixelInvisible() {
		foreach(List<Pixel>lp in Grille) {
			foreach(Pixel p in lp) {
				p.gameObject.renderer.enabled=false;
				p.collider.enabled=false;
			}
		}
		Support.renderer.enabled=false;
		Separation.renderer.enabled=false;
		GridShown = false;
	}
	
	private void GenererGrille() {
		Grille = new List<List<Pixel>>();
		// Outer index i is the row (y) and inner index j the column (x), so Grille is always read
		// as Grille[row][column].
		for(int i=0;i<TailleCote;i++) {
			List<Pixel> lp = new List<Pixel>();
			for(int j=0;j<TailleCote;j++) {
				GameObject go = (GameObject)Instantiate(prefabPixel);
				go.transform.position = new Vector3(transform.position.x+j*LargeurUnity/TailleCote,transform.position.y+i*LargeurUnity/TailleCote,6f);
				go.transform.localScale = new Vector3(LargeurUnity/TailleCote,LargeurUnity/TailleCote,1f);
				Pixel pix = go.GetComponent<Pixel>();
				pix.canvas = this;
				pix.x = j;
				pix.y = i;
				lp.Add(pix);
				// Parenting plus DontDestroyOnLoad keeps every cell alive and attached across
				// level changes.
				go.transform.parent = transform;
				DontDestroyOnLoad(go);
			}
			Grille.Add(lp);
		}
		GridShown = true;
		GridGenerer = true;


		Support = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Support.renderer.material.color = Color.blue;
		Support.collider.enabled = false;
		Support.transform.localScale = new Vector3(LargeurUnity+0.2f,LargeurUnity+0.2f,1f);
		Support.transform.position = new Vector3(transform.position.x+LargeurUnity/2-0.1f,transform.position.y+LargeurUnity/2-0.1f,0.25f);
		Support.transform.parent = transform;
		DontDestroyOnLoad(Support);
		
		Separation = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Separation.renderer.material.color = new Color(1,0,0,1);
		Separation.collider.enabled = false;
		Separation.transform.localScale = new Vector3(LargeurUnity+0.1f,0.1f,1.2f);
		Separation.transform.position = new Vector3(transform.position.x+LargeurUnity/2,transform.position.y+(hauteurJambe*(LargeurUnity/TailleCote)),0);
		Separation.transform.parent = transform;	
		DontDestroyOnLoad(Separation);
	}
	
	public void CreateTexture() {
		textureCorps = new Texture2D(TailleCote, TailleCote, TextureFormat.RGBA32, false);
		textureJambe = new Texture2D(TailleCote, TailleCote, TextureFormat.RGBA32, false);
		Color transparent = new Color (1f, 1f, 1f, 0);
		NombrePixel = 0;
		xMax = 0;
		// Bounds start inverted so the first painted cell sets both ends. With nothing painted,
		// yMax - yMin stays at -TailleCote, which IsDrawingGood rejects.
		xMin = TailleCote;
		yMax = 0;
		yMin = TailleCote;
		int jambe = 0, corps = 0;
		for (int i = 0; i < TailleCote; ++i) {
			for (int j = 0; j < TailleCote; ++j) {
				Pixel p = Grille[i][j];
				if (p.Colored) {
					// Rows below hauteurJambe feed only the leg texture, and every other row feeds
					// only the body texture, each left transparent in the other.
					if (i < hauteurJambe) {
						textureCorps.SetPixel (j, i, transparent);
						textureJambe.SetPixel (j, i, couleurEntite);
						++corps;
					}
					else {
						textureCorps.SetPixel (j, i, couleurEntite);
						textureJambe.SetPixel(j, i, transparent);
						++jambe;
					}
					++NombrePixel;
					xMax = Mathf.Max (j, xMax);
					xMin = Mathf.Min (j, xMin);
					yMax = Mathf.Max (i, yMax);
					yMin = Mathf.Min (i, yMin);
				}
				else {
					textureCorps.SetPixel (j, i, transparent);
					textureJambe.SetPixel(j, i, transparent);
				}
			}
		}
		// Needs more than two painted cells both below and at or above the divider, plus enough
		// height. With hauteurJambe 3, two painted cells in rows 0-2 are refused whatever else is
		// drawn.
		if (IsDrawingGood() && jambe>2 && corps>2) {
			textureCorps.filterMode = FilterMode.Point; 
			textureJambe.filterMode = FilterMode.Point; 
			textureCorps.Apply ();
			textureJambe.Apply ();
			if (entiteCarac != null) {
				entiteCarac.textureCorps = textureCorps;
				entiteCarac.textureJambe = textureJambe;
				entiteCarac.xMax = xMax;
				entiteCarac.xMin = xMin;
				entiteCarac.yMax = yMax;
				entiteCarac.yMin = yMin;
				entiteCarac.nombrePixel = NombrePixel;
				entiteCarac.UpdateCaracteristiques();
			}
			// Hiding the grid resets GridShown, so the next P press shows the grid again instead
			// of rebuilding the textures.
			PixelInvisible();
		}
		else {
			// IsDrawingGood then refuses it too.
			textureCorps = null;
			textureJambe = null;
		}
	}

	public void CreateTextureEnnemi() {
		// Same scan as CreateTexture, but into one all-red texture with no validity check; every
		// painted cell counts.
		Texture2D t2d = new Texture2D(TailleCote, TailleCote, TextureFormat.RGBA32, false);
		Color transparent = new Color (1f, 1f, 1f, 0);
		int corps = 0;
		int xMax = 0;
		int xMin = TailleCote;
		int yMax = 0;
		int yMin = TailleCote;
		for (int i = 0; i < TailleCote; ++i) {
			for (int j = 0; j < TailleCote; ++j) {
				Pixel p = Grille[i][j];
				if (p.Colored) {
					t2d.SetPixel (j, i, Color.red);
					xMax = Mathf.Max (j, xMax);
					xMin = Mathf.Min (j, xMin);
					yMax = Mathf.Max (i, yMax);
					yMin = Mathf.Min (i, yMin);
					++corps;
				}
				else {
					t2d.SetPixel (j, i, transparent);
				}
			}
		}
		t2d.filterMode = FilterMode.Point; 
		t2d.Apply();
		// Requires a scene object tagged TextureEnnemi that carries a TextureEnnemi component.
		GameObject temp = GameObject.FindGameObjectWithTag("TextureEnnemi");
		TextureEnnemi textureEnnemi = temp.GetComponent<TextureEnnemi>();
		textureEnnemi.textureEnnemi = t2d;
		textureEnnemi.canvas = this;
		textureEnnemi.xMax = xMax;
		textureEnnemi.xMin = xMin;
		textureEnnemi.yMax = yMax;
		textureEnnemi.yMin = yMin;
		textureEnnemi.nombrePixel = corps;
		PixelInvisible();
	}

	/// <summary>
	/// Copies the bounds and count from the last CreateTexture scan onto another hero; it does not
	/// assign any textures.
	/// </summary>
	public void RedessinerHero(HeroCaracteristique hc) {
		hc.nombrePixel = NombrePixel;
		hc.xMax = xMax;
		hc.xMin = xMin;
		hc.yMax = yMax;
		hc.yMin = yMin;
		hc.UpdateCaracteristiques();
	}
	
	public bool IsDrawingGood() {
		if ( textureCorps==null || textureJambe==null )
			return false;
		// With pourcentTailleMini 10 and TailleCote 10 the threshold is 1, so the painted rows
		// must span at least two distinct rows.
		if ( (yMax-yMin) < (pourcentTailleMini/100*TailleCote) )
			return false;
		return true;
	}
	
	/// <summary>
	/// Erases the paint from every cell but leaves grid visibility and the stored textures
	/// unchanged.
	/// </summary>
	public void CleanCanvas() {
		if ( Grille!=null && Grille.Count>0 ) {
			Debug.Log("Canvas.CleanCanvas");
			for(int y=0;y<TailleCote;y++) {
				for(int x=0;x<TailleCote;x++) {
					Grille[y][x].Colored=false;
					Grille[y][x].renderer.material.color=new Color(1,1,1,0);
				}
			}
		}
	}
}
