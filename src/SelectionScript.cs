/*
 * Unlocks the first N track buttons, where N is the saved track counter, and loads the chosen
 * track's scene. Escape and Back return to scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectionScript : MonoBehaviour 
{
	public List<Button> selectionButtons = new List<Button>();
	public Sprite lockSprite;
	public GameObject levels;
	public GameObject leftbtn;
	public GameObject rightbtn;
	private  bool left = false;
	private bool right = false;
	private float lmove = 0;
	private float rmove = 0;
	void Start () 
	{
		for(int a = 0; a < selectionButtons.Count;a++)
		{
			// With the counter at 1, as LockInApps seeds it, only button 0 is enabled; a missing
			// key gives 0 and locks every button.
			if(a < PlayerPrefs.GetInt(AppConstants.TRACK_COUNTER_STRING,0))
			{
				selectionButtons[a].enabled = true;
				// Each button needs a child named Lock; locked buttons keep theirs visible.
				selectionButtons[a].gameObject.transform.FindChild("Lock").gameObject.SetActive(false);
			}
			else
			{
				selectionButtons[a].enabled = false;
			}
		}
		if(!PlayerPrefsX.GetBool(AppConstants.REMOVE_ADS)){
			ConsoliAds.Instance.ShowAd(1);
		}
	}
	void Update()
	{
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}
	public void TrackBtnUp(int trackNum)
	{
		Debug.Log("Track Number " + trackNum);
		GameManager.Instance.currentLevel = trackNum;
		// Track n loads scene n + 1, so track 1 loads scene 2.
		Application.LoadLevel(GameManager.Instance.currentLevel+1);
	}
	public void BackButton()
	{
		Application.LoadLevel(0);
	}
	public IEnumerator NewScene(int trackNum)
	{
		
		// Waits 5 seconds and then always loads scene 2, whatever trackNum is.
		yield return new WaitForSeconds(5);
		Debug.Log("Enter");
		GameManager.Instance.currentLevel = trackNum;
		Application.LoadLevel(2);
		
	}
	
	public void Left()
	{
		left = true;
		leftbtn.SetActive(false);
	}
	
	public void Right()
	{
		right = true;
		rightbtn.SetActive(false);
	}
}
