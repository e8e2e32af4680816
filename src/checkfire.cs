using UnityEngine;

/// <summary>
/// Holds a public fire flag, reset to false on Start.
/// </summary>
public class checkfire : MonoBehaviour {

	public bool fireeee;
	// Use this for initialization
	void Start () {

		fireeee = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
