/*
 * Stores booleans in PlayerPrefs as 1 or 0. A missing key reads as false unless GetBool is given a
 * default.
 */
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetBool(string name,bool booleanValue)
	{
		PlayerPrefs.SetInt(name, booleanValue?1:0);
	}
	
	public static bool GetBool(string name)
	{
		return	PlayerPrefs.GetInt(name)==1;
	}
	public static bool GetBool(string name,bool defaultValue)
	{
		if(PlayerPrefs.HasKey(name))
		{
			return  GetBool(name);
		}
		return defaultValue;
	}
		
}
