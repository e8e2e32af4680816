// Stand-in for the ConsoliAds ad network: shows no ad, prints the one that would be shown and counts
// it; its links are placeholders.
using UnityEngine;

public class ConsoliAds
{
	static readonly ConsoliAds instance = new ConsoliAds();
	public int adsShown;
	public int bannersShown;

	public static ConsoliAds Instance { get { return instance; } }

	public void ShowAd(int sceneIndex)
	{
		adsShown++;
		Debug.Log("ad: interstitial " + sceneIndex);
	}

	public void ShowBanner()
	{
		bannersShown++;
		Debug.Log("ad: banner");
	}

	public string MoreFunURL() { return "market://search?q=placeholder"; }
	public string RateUsURL() { return "market://details?id=placeholder"; }
}
