using UnityEngine;

/// <summary>
/// OK button of a dialogue without choices.
/// </summary>
public class ButtonOk : MonoBehaviour {
	public Dialogue dialogue;
	// Use this for initialization
	void Start () {
		Singleton.GetInstance().ReleaseVersion ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Dialogue is set by Dialogue.Start on the buttons in its GUI.
	/// </summary>
	public void OnMouseDown()
	{
		dialogue.ValiderDialogue();
		Debug.Log ("ButtonOk.OnMouseDown");
	}
}
