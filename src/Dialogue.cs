/*
 * Shows a one-time dialogue box when the hero enters this trigger. Start clones the GUI prefab,
 * writes the four lines into the children named Ligne1 to Ligne4, colours option lines red and
 * hides everything. It also points each OptionDeDialogue and ButtonOk child back at this
 * component. ShowDialogue then reveals the box and ValiderDialogue closes it, turning the pending
 * choice recorded by SelectionnerOption into selectedOption.
 */
using UnityEngine;

public class Dialogue : MonoBehaviour {
	public GameObject prefabGUIDialogue;
	public GameObject GUIDialogue;
	public string ligne1;
	public string ligne2;
	public string ligne3;
	public string ligne4;

	public bool ligne2IsOption=false;
	public bool ligne3IsOption=false;
	public bool ligne4IsOption=false;
	/// <summary>
	/// Option numbers 1 to 3 stand for ligne2 to ligne4, and 0 means nothing has been chosen yet.
	/// </summary>
	public int currentSelectedOption=0;
	public int selectedOption=0;
	public bool isDisplayedEveryTime=false;
	/// <summary>
	/// displayed becomes true on the first show and is never cleared here, so the trigger opens the
	/// dialogue at most once. displaying is true only while the box is visible.
	/// </summary>
	private bool displayed=false;
	private bool displaying=false;
	// Use this for initialization
	void Start () {
		GUIDialogue= (GameObject)Instantiate(prefabGUIDialogue);
		GUIDialogue.transform.position=Vector3.zero;

		Color rouge=Color.red;
		GUIText[] guis=GUIDialogue.GetComponentsInChildren<GUIText>();
		foreach (GUIText gui in guis) 
		{
			gui.enabled=false;
			if (gui.name=="Ligne1")
			{
				gui.text=ligne1;
			}
			else if (gui.name=="Ligne2")
			{
				gui.text=ligne2;
				if (ligne2IsOption)
					gui.color=rouge;
			}
			else if (gui.name=="Ligne3")
			{
				gui.text=ligne3;
				if (ligne3IsOption)
					gui.color=rouge;
			}
			else if (gui.name=="Ligne4")
			{
				gui.text=ligne4;
				if (ligne4IsOption)
					gui.color=rouge;
			}

		}
		
		GUITexture[] guiTextures=GUIDialogue.GetComponentsInChildren<GUITexture>();
		foreach (GUITexture gu in guiTextures) 
		{
			gu.enabled=false;
		}
		
		OptionDeDialogue[] options=GUIDialogue.GetComponentsInChildren<OptionDeDialogue>();
		foreach (OptionDeDialogue option in options) 
		{
			option.dialogue=this;
			option.enabled=false;
		}
		ButtonOk[] btsOk=GUIDialogue.GetComponentsInChildren<ButtonOk>();
		foreach (ButtonOk boOk in btsOk) 
		{
			boOk.dialogue=this;
			boOk.enabled=false;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ValiderDialogue()
	{
		// With no option lines, validating simply closes the box. With options, validation waits
		// until SelectionnerOption has stored a nonzero choice; before that, the call does
		// nothing.
		bool pasdeChoix= !ligne2IsOption && !ligne3IsOption && !ligne4IsOption;
		if (pasdeChoix)
		{
			displaying=false;
			HideDialog();
			Debug.Log ("Dialogue.ValiderDialogue pas de choix a faire");
		}
		else if (currentSelectedOption!=0)
		{
			Debug.Log ("Dialogue.ValiderDialogue choix fait");
			selectedOption=currentSelectedOption;
			HideDialog();
		}
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag=="Hero" && !displaying && !displayed) 
		{
			ShowDialogue();
		}
	}

	public void ShowDialogue()
	{
		Debug.Log ("Dialogue.ShowDialogue");
		displayed=true;
		displaying=true;
		GUIText[] guis=GUIDialogue.GetComponentsInChildren<GUIText>();
		foreach (GUIText gui in guis) 
		{
			gui.enabled=true;
		}
		
		GUITexture[] guiTextures=GUIDialogue.GetComponentsInChildren<GUITexture>();
		foreach (GUITexture gu in guiTextures) 
		{
			gu.enabled=true;
		}
		
		OptionDeDialogue[] options=GUIDialogue.GetComponentsInChildren<OptionDeDialogue>();
		foreach (OptionDeDialogue option in options) 
		{
			// Each option control is enabled only if its matching line is flagged as an option;
			// for example, numeroOption 2 pairs with ligne3IsOption. Unmatched controls are hidden
			// along with their texture.
			if (option.numeroOption==1 && ligne2IsOption)
			{
				option.enabled=true;
				option.dialogue=this;
				option.GetComponent<GUITexture>().enabled=true;
				Debug.Log("Dialogue.ShowDialogue - Option2 is enabled");
			}
			else if (option.numeroOption==1)
			{
				option.enabled=false;
				option.GetComponent<GUITexture>().enabled=false;

			}
			if (option.numeroOption==2 && ligne3IsOption)
			{
				option.enabled=true;
				option.dialogue=this;
				option.GetComponent<GUITexture>().enabled=true;
			}
			else if (option.numeroOption==2)
			{
				option.enabled=false;
				option.GetComponent<GUITexture>().enabled=false;
				
			}
			if (option.numeroOption==3 && ligne4IsOption)
			{
				option.enabled=true;
				option.dialogue=this;
				option.GetComponent<GUITexture>().enabled=true;
			}
			else if (option.numeroOption==3)
			{
				option.enabled=false;
				option.GetComponent<GUITexture>().enabled=false;
				
			}
		}
		
		ButtonOk[] btsOk=GUIDialogue.GetComponentsInChildren<ButtonOk>();
		foreach (ButtonOk okBouton in btsOk) {
						// The OK button is kept only for dialogues without choices. Otherwise it
						// is destroyed, so only the option controls remain.
						if (!ligne2IsOption && !ligne3IsOption && !ligne4IsOption) {
								okBouton.enabled = true;						
						} else {
								Destroy(okBouton.gameObject);
						}
				}
	}

	public void HideDialog()
	{
		// Destroying the cloned GUI means ShowDialogue cannot run again on this instance, which
		// fits displayed staying true.
		Destroy(GUIDialogue.gameObject);
		displaying=false;
		displayed=true;
	}

	public void SelectionnerOption(int option)
	{
		// Values outside 1 to 3, such as 0 or 4, leave the current choice unchanged.
		if (option>0 && option<4)
		{
			currentSelectedOption=option;
		}
	}
}
