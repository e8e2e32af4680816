/*
 * Keeps one background-sound object alive across scene loads. The first instance to wake persists,
 * and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour {

	public BgSoundController()
	{
	}
	
	private static BgSoundController instance = null;
	public static BgSoundController Instance {
		get {
			
			return instance;
		}
	}

	void Awake()
	{
		if (instance != null && instance != this){
			Destroy(this.gameObject);
			return;	
		}
		
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
}
