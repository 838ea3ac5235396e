/*
 * Handles clicks on the editor buttons. An ordinary button toggles between two states: opening the
 * drawing grid with the hero paused, and saving the drawn texture with the hero resumed. The
 * button named btEdit2 finishes enemy editing instead.
 */
using UnityEngine;

public class BtEdit : MonoBehaviour {
	private Canvas canvas;
	// Use this for initialization
	void Start () {

		canvas=GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseUpAsButton()
	{
  		// Finishing enemy editing applies the texture to the enemies and clears the canvas. It
  		// then removes the EditorOnly object, shows every other BtEdit button again and destroys
  		// this one.
  		if (name == "btEdit2")
		{
			canvas.CreateTextureEnnemi(); 
			GameEngine.instance.CloseCanvas();
			GameObject go= GameObject.FindGameObjectWithTag("TextureEnnemi");
			TextureEnnemi te=go.GetComponent<TextureEnnemi>();
			te.SetEnnemisTexture();
			GameObject GoCanvas= GameObject.FindGameObjectWithTag("Canvas");
			Canvas c=GoCanvas.GetComponent<Canvas>();
			c.CleanCanvas();
			Destroy(GameObject.FindGameObjectWithTag("EditorOnly"));
			BtEdit[] btEdits=GameObject.FindObjectsOfType<BtEdit>();
			foreach (BtEdit edit in btEdits) 
			{
				if (edit.name!="btEdit2")
				{ 
					edit.GetComponent<GUITexture>().enabled=true;
				}
			}
			Destroy(gameObject);
		}
		else if (canvas.GridShown==false)
		{
			canvas.ShowGrid();
			GameEngine.instance.hero.Pause();
		}
		else
		{
			canvas.CreateTexture();
			GameEngine.instance.CloseCanvas();
			GameEngine.instance.hero.Resume();
		}
	}
}
