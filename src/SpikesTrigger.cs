using UnityEngine;

/// <summary>
/// Has no trigger handler of its own.
/// </summary>
public class SpikesTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
