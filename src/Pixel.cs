/*
 * One grid cell: each frame it snaps to its x,y slot from the canvas position. While under the
 * cursor, the left button paints it in the entity colour and the right button clears it.
 */
using UnityEngine;

public class Pixel : MonoBehaviour {
	public int x;
	public int y;
	public bool Colored;
	public Canvas canvas;
	// Use this for initialization
	void Start () {
		renderer.material.color = new Color(1,1,1,0);
	}
	
	// Update is called once per frame
	void Update () {
		float xPos,yPos;
		xPos = canvas.transform.position.x+(x*(canvas.LargeurUnity/canvas.TailleCote));
		yPos = canvas.transform.position.y+(y*(canvas.LargeurUnity/canvas.TailleCote));
		// Takes the canvas z, replacing the z of 6 given at creation.
		this.transform.position = new Vector3(xPos,yPos,canvas.transform.position.z);
	}

	void OnMouseOver() {
		if ( Input.GetMouseButton(0) ) {
			Colored=true;
			renderer.material.color=canvas.couleurEntite;
		} else {
			if ( Input.GetMouseButton(1) ) {
				Colored=false;
				renderer.material.color=new Color(1,1,1,0);
			}
		}
	}
}
