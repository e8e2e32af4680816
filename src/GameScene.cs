using UnityEngine;
using System.Collections;

public class GameScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(NextScene());
	}
	
	IEnumerator NextScene()
	{
		// Waits 0.2 seconds, then loads build index 1.
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel(1);
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
