/*
 * Holds the PlayerPrefs key names and store product ids that the other scripts share. A value is
 * found by its key string, so changing a string here changes which saved value every reader and
 * writer uses.
 */
using UnityEngine;

public class AppConstants : MonoBehaviour
{
	public const string KEY = "YOUR_BILLING_PUBLIC_KEY";
	
	public const string IS_FIRST_TIME = "isFirstTime";
	public const string RATING_DIALOG = "rating_dialog";
	/// <summary>
	/// The ad-removal flag key matches the product id in productList, so both must change together.
	/// </summary>
	public const string REMOVE_ADS = "cts_unlock_remove_ads";
	/// <summary>
	/// Stores how many tracks are unlocked: LockInApps seeds it with 1 on first launch, and
	/// SelectionScript enables that many track buttons.
	/// </summary>
	public const string TRACK_COUNTER_STRING = "trackcounter";
	public const string Moneyprefix = "Money";
	public const string Fuelvalue = "Fuelvalue";
	public const string WheelValue = "WheelValue";
	public const string EnginValue = "EnginValue";
	
	/// <summary>
	/// GameManager's constructor registers one store good per entry, in this order.
	/// </summary>
	public static string[] productList = { "cts_unlock_remove_ads" };
	
	public const string requestDataString = "cts_unlock_remove_ads";
	 public const string BUY_200_COINS = "buy_200_coins";
     public const string BUY_300_COINS = "buy_300_coins";
     public const string BUY_500_COINS = "buy_500_coins";
     public const string BUY_1000_COINS = "buy_1000_coins";
     
     public const string BUY_THIRD_TYRE = "BUY_THIRD_TYRE";
     public const string BUY_FOTH_TYRE = "BUY_FOTH_TYRE";
     /// <summary>
     /// The saved key is the string value, not the constant's name.
     /// </summary>
     public const string THIRD_TYRE = "THIRD_TYR";
     public const string FOTH_TYRE = "FOTH_TYRE";
	public const string SECONDCAR = "SECONDCAR";
     public const string THIRDCAR = "THIRDCAR";
}
