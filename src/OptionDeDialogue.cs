/*
 * Clicking selects this numbered dialogue option, hides its texture, then validates the dialogue.
 */
using UnityEngine;

public class OptionDeDialogue : MonoBehaviour {

	public Dialogue dialogue;
	public int numeroOption;

	public void OnMouseUpAsButton(){
		Debug.Log("OptionDeDialogue.OnMouseOver");
		dialogue.SelectionnerOption(numeroOption);
		// invisible button
		Color c = new Color(0, 0, 0, 0);
		GetComponent<GUITexture>().color = c;

		dialogue.ValiderDialogue();
	}
}
