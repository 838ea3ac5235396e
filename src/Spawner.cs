using UnityEngine;

public class Spawner : MonoBehaviour {
	
	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	public GameObject heroClass;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
