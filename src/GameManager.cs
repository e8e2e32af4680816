/*
 * Holds game-wide settings and session state in one lazily created plain object that scenes read
 * and write through public fields. Its values live only in memory for the run; the ad-removal flag
 * is the one value it saves. Creating it registers the store goods and subscribes to purchase
 * events. A purchase of the ad-removal product sets a saved flag, and the menu and selection
 * scenes check that flag before showing ads. The purchase handler exists only after some script
 * has first read Instance.
 */
using UnityEngine;

public class GameManager  
{
	private static GameManager instance;
	private GameManager()
	{
		// The store sells AppConstants.productList; buying or restoring the ad-removal product
		// removes ads.
		foreach(string productId in AppConstants.productList)
			Soomla.SoomlaCore.goods.Add(new Soomla.VirtualGood(productId));
		Soomla.Store.StoreEvents.OnItemPurchased += delegate(string itemId) {
			if(itemId == AppConstants.REMOVE_ADS)
				remove_ads();
		};
	}
	public static GameManager Instance {
		get {
			// Created on first access, and later reads return the same object, so the store
			// registration and event subscription in the constructor run once per run.
			if (instance == null){
				instance = new GameManager();
			}
			return instance;
		}
	}
	public bool isGameStart = false;
	public int LevelThreshold = 100;
	/// <summary>
	/// TerrorBehaviour2 subtracts 5 per hit, so ten hits take health from 50 to 0.
	/// </summary>
	public int PlayerHealth = 50;
	public bool isAttackPos = true;
	public int NoPassenger = 2;
	/// <summary>
	/// These start at 250 in memory; LockInApps separately seeds the saved Fuelvalue pref with 250
	/// on first launch.
	/// </summary>
	public float FuelValue = 250;
	public float WheelValue = 250;
	public float EnginValue = 250;
	public float ConstValue = 25;
	/// <summary>
	/// SelectionScript overwrites this with the chosen track number and loads scene currentLevel +
	/// 1.
	/// </summary>
	public int currentLevel =2;
	public int selectedTrack = 1;
	public int selectedMode = 2;
	public int pessngertobeactive = 1;
	public int NumOfEnemiesHit = 0;
	
	public int selectedCar = 1;
	public bool IsFirstTime = true;
	public bool helpEnable = true;
	public int currentCamera = 1;
	public Camera camera;
    public float steerAngle;
    
  public  int timerTime;
	public int Money = 0;
	public int numofwhite = 1;
	public int taximodel = 1;
	
	public int mainMenuAdsCounter = 0;
    public int finalSceneAdsCounter = 0;
    public int numBoxes = 0;
    public int SelSceneAdsCounter = 0;
    public int numoflevel = 0;
    public bool isNextLevelLoaded = false;
    public bool IsFirstTimeADMob = false;
    public bool isTheifCaught = false;
    public bool ChangeVelocity = false;
    public bool isReqProduct = false;
    public bool levelwin = false;
	public int Fuelrunning = 250;
	
	public bool isbreakenable = true;
	public int controlls = 1;
	public int speedcar;
	public int MapChange = 1;
	public int dropdown = 1;
	public int Texturenum = 2;
	
	public int chartboostCounter = 0;
	public bool isChartBoostEnable = false;
	
	public int score = 0;
	
	private GameObject gameSound;

	public float levelprogress;
  	public float Assinglevelprogress;
 
	public int addCounter = 0;

	public bool restoreButtonClicked = false;
	
	public bool pauseStatus = false;
	
	
	public void remove_ads()
	{
		// Saved as 1 through PlayerPrefsX, so it survives restarts; MainMenuScript and
		// SelectionScript skip their ads once it reads back true.
		PlayerPrefsX.SetBool(AppConstants.REMOVE_ADS, true);
	}
	
	public void ZoomInOutModifier(GameObject pGameObject,float pTime,float pScaleValueX,float pScaleValueY,float pScaleValueZ)
	{
		// The pingPong loop scales the object to the given values and back, repeating until the
		// tween is stopped.
		iTween.ScaleTo(pGameObject, iTween.Hash("x", pScaleValueX, "y", pScaleValueY, "z",pScaleValueZ, "time", pTime, "loopType", iTween.LoopType.pingPong));
	}
	
	public bool gameoverStatus = false;
	public bool startTimer;
	public bool countingStatus;
	public bool gameoverhitground = false;
	
	
	 public int seconSceneAdsCounter = 0;
    public int firstSceneAdsCounter = 0;
	
	public int numofpessenger;

	public bool taskcomplete;
	public bool ispessangerloaded;
	public bool leveltrue;
	public bool pessengertrue;
	public bool left = false;
	public bool right = false;
	public GameObject pessnger;
	public GameObject tutroil;
	public GameObject whitespot,redspot;
	public GameObject pessngerinto;
	
}
