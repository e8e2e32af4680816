/*
 * Seeds default saved values on first launch only. The IS_FIRST_TIME flag reads false until this
 * block sets it, so later starts skip the block and keep whatever values were saved since.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour
{
	
	void Start()
	{
      if (!PlayerPrefsX.GetBool(AppConstants.IS_FIRST_TIME, false))
      {
			PlayerPrefsX.SetBool(AppConstants.IS_FIRST_TIME, true);
			PlayerPrefsX.SetBool(AppConstants.REMOVE_ADS, false);
			PlayerPrefs.SetInt(AppConstants.RATING_DIALOG,0);
			PlayerPrefs.SetInt(AppConstants.TRACK_COUNTER_STRING,1);
			PlayerPrefs.SetString(AppConstants.THIRD_TYRE,  "False");  
		 	PlayerPrefs.SetString(AppConstants.FOTH_TYRE, "False"); 
		   PlayerPrefs.SetFloat(AppConstants.Fuelvalue, 250);
		   
		   
		   PlayerPrefs.SetFloat(AppConstants.Moneyprefix, 0);
		   
		}
	}
}
