/*
 * Drives the main menu. Start finds the help, exit, rating and mode dialogs by name and hides most
 * of them. It then shows ads unless the ad-removal flag is saved. One flag, isMainMenuEnable,
 * gates most buttons: while a dialog is open, those buttons do nothing until a hide or No handler
 * sets the flag back. Buying and restoring go through the store, and GameManager handles the
 * purchase event.
 */
using UnityEngine;
using System;

public class MainMenuScript : MonoBehaviour
{
	void Start()
	{
		Time.timeScale = 1;
		
		// GameObject.Find only finds active objects, so each dialog must be active in the scene
		// when Start runs; otherwise Find returns null and the SetActive call on it throws.
		helpScreen = GameObject.Find ("HelpScreen");
		helpScreen.SetActive(false);
		
		ExitDialog = GameObject.Find("ExitDialog");
		RateUs =  GameObject.Find("RateUs");
		ModeSelect = GameObject.Find("ModeSelect");
		
		isMainMenuEnable = true;
		ExitDialog.SetActive(false);
		RateUs.SetActive(false);
		
		// IsFirstTime lives in GameManager, so it is true only on the first menu visit of a run;
		// every later return to the menu opens the rating prompt and locks the menu.
		if(!GameManager.Instance.IsFirstTime)
		{
			RateUs.SetActive(true);
			isMainMenuEnable = false;
		}
		GameManager.Instance.IsFirstTime = false;
		if(!PlayerPrefsX.GetBool(AppConstants.REMOVE_ADS)){
			ConsoliAds.Instance.ShowAd(0);
			ConsoliAds.Instance.ShowBanner();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey stays true every frame the key is held, but clearing isMainMenuEnable makes the
		// dialog open only once.
		if(isMainMenuEnable && Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			ExitDialog.SetActive(true);
			isMainMenuEnable = false;
		}  
	}
	
	#region BUTTON EVENTS
	public void RaceBtnUp()
	{
		if(isMainMenuEnable)
		{
			isMainMenuEnable = false;
			
				// The mode set through SelectMode stays in GameManager, which outlives this scene
				// change.
				Application.LoadLevel(1);
			
		}
	}
	public void SelectMode(int mode)
	{
		GameManager.Instance.selectedMode = mode;
		
	}
	
	
	public void HelpBtnUp()
	{
		if(isMainMenuEnable)
		{
			isMainMenuEnable = false;
			helpScreen.SetActive(true);
		}
	}
	public void Exit()
	{
		if(isMainMenuEnable && Application.platform == RuntimePlatform.Android)
		{
			ExitDialog.SetActive(true);
			isMainMenuEnable = false;
		}
	}
	public void MoreFun()
	{
		if(isMainMenuEnable)
		{
			Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
		}
	}
	
	public void HideHelpScreen()
	{
		isMainMenuEnable = true;
		helpScreen.SetActive(false);
	}
	public void HideModeScreen()
	{
		isMainMenuEnable = true;
		// The mode panel is slid off to local x = -8 instead of being deactivated.
		animateDialog(ModeSelect,new Vector3(-8,0,0));
	}
	
	public void YesButtonUp()
	{
		Application.Quit();
	}
	public void NoButtonUp()
	{
		ExitDialog.SetActive(false);
		isMainMenuEnable = true;
	}
	public void HideUpdateScreen()
	{
		animateDialog(GameObject.Find("NewUpdate"),new Vector3(-8,0,0));
		isMainMenuEnable = true;
	}
	public void RateUsBtn()
	{
		if(isMainMenuEnable)
		{
			isMainMenuEnable = true;
			RateUs.SetActive(false);
			// The rating time is saved as text under a literal key, not one from AppConstants.
			PlayerPrefs.SetString("RatingDate",DateTime.Now.ToString());
			Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		}
	}
	
	public void RateUsBtnDG()
	{
		// Unlike RateUsBtn, this does not check isMainMenuEnable, so it works while the rating
		// prompt has locked the menu.
		isMainMenuEnable = true;
		RateUs.SetActive(false);
		PlayerPrefs.SetString("RatingDate",DateTime.Now.ToString());
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		
	}
	public void RemoveAdsUp()
	{
		if(isMainMenuEnable)
		{
			// Buys the first registered good; GameManager's purchase handler then saves the
			// ad-removal flag.
			Soomla.Store.StoreInventory.BuyItem(Soomla.SoomlaCore.goods[0].ItemId);
		}
	}
	void animateDialog(GameObject gameObj, Vector3 points)
	{
		iTween.MoveTo(gameObj, iTween.Hash("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
	}
	
	public void RestoreBtnUp()
	{
		Soomla.Store.SoomlaStore.RestoreTransactions();
	}

	public void RateUsNo()
	{
		// Slides the prompt off to local x = -900 and saves no RatingDate, unlike the rate
		// buttons.
		iTween.MoveTo(RateUs, iTween.Hash("x",  -900,    "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));	
		isMainMenuEnable = true;
	}
	#endregion
	
	
	private GameObject helpScreen;
	private GameObject ExitDialog;
	private bool isMainMenuEnable;
	private GameObject RateUs;
	private GameObject ModeSelect;
	void OnApplicationPause(bool pauseStatus)
	{
		
		Debug.Log("Game is exit from MainMenu  scene****************************");

	}
}
