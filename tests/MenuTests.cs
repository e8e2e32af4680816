/*
 * Checks the main menu and level selection from a fresh first launch: default prefs, the
 * background sound, the dialogs, the ad counters, the remove-ads purchase and scene changes.
 * Commands go through Play.Do, and its printed output is used to check URL opens, hits and refused
 * purchases. A dialog that is open blocks the other menu buttons, and on every menu visit after
 * the first the rating dialog opens, so later steps close it with RateUsNo before they go on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchSeedsDefaultsOnce()
	{
		Play.Launch();
		Assert.True(PlayerPrefsX.GetBool(AppConstants.IS_FIRST_TIME));
		// The defaults given here (true and -1) differ from the stored values, so the checks only
		// pass if the first launch actually wrote the keys.
		Assert.False(PlayerPrefsX.GetBool(AppConstants.REMOVE_ADS, true));
		Assert.Equal(0, PlayerPrefs.GetInt(AppConstants.RATING_DIALOG, -1));
		Assert.Equal(1, PlayerPrefs.GetInt(AppConstants.TRACK_COUNTER_STRING));
		Assert.Equal("False", PlayerPrefs.GetString("THIRD_TYR"));
		Assert.Equal("False", PlayerPrefs.GetString("FOTH_TYRE"));
		Assert.Equal(250, PlayerPrefs.GetFloat(AppConstants.Fuelvalue));
		Assert.True(PlayerPrefs.HasKey(AppConstants.Moneyprefix));
		// Reloading the menu must keep the changed counter at 3, so the defaults are seeded only
		// on the first launch.
		PlayerPrefs.SetInt(AppConstants.TRACK_COUNTER_STRING, 3);
		Play.Do("load 0");
		Assert.Equal(3, PlayerPrefs.GetInt(AppConstants.TRACK_COUNTER_STRING));
	}

	[Fact]
	public void OneBackgroundSoundSurvivesSceneLoads()
	{
		Play.Launch();
		GameObject sound = Play.Find("BgSound");
		Play.Do("send MainMenu RaceBtnUp", "send Selection BackButton", "wait 0.1");
		// After going to selection and back there is still exactly one BgSound, and it is the same
		// object as before.
		Assert.Single(Engine.objects, o => o.name == "BgSound");
		Assert.Same(sound, Play.Find("BgSound"));
	}

	[Fact]
	public void MenuOpensWithDialogsHiddenAndAdsThenLocksBehindRatingOnLaterVisits()
	{
		Play.Launch();
		Assert.Null(GameObject.Find("HelpScreen"));
		Assert.Null(GameObject.Find("ExitDialog"));
		Assert.Null(GameObject.Find("RateUs"));
		// The first menu visit shows one interstitial and one banner.
		Assert.Equal(1, ConsoliAds.Instance.adsShown);
		Assert.Equal(1, ConsoliAds.Instance.bannersShown);
		// Reopening the menu resets timeScale to 1, shows RateUs, and that dialog stops the help
		// button from opening HelpScreen.
		Time.timeScale = 0.5f;
		Play.Do("load 0", "send MainMenu HelpBtnUp");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("RateUs"));
		Assert.Null(GameObject.Find("HelpScreen"));
	}

	[Fact]
	public void MenuButtonsOpenTheirDialogsAndScenes()
	{
		// With the help screen open, RaceBtnUp is ignored and the scene stays 0.
		Play.Launch("send MainMenu HelpBtnUp", "send MainMenu RaceBtnUp");
		Assert.NotNull(GameObject.Find("HelpScreen"));
		Assert.Equal(0, Application.loadedLevel);
		Play.Do("send MainMenu HideHelpScreen", "send MainMenu SelectMode 3", "send MainMenu Exit");
		Assert.Null(GameObject.Find("HelpScreen"));
		Assert.Equal(3, GameManager.Instance.selectedMode);
		Assert.NotNull(GameObject.Find("ExitDialog"));
		Play.Do("send MainMenu NoButtonUp");
		Assert.Null(GameObject.Find("ExitDialog"));
		Play.Do("key Escape");
		Assert.NotNull(GameObject.Find("ExitDialog"));
		// MoreFun does nothing while the exit dialog is open, and opens its URL once the dialog is
		// closed.
		Assert.DoesNotContain("open URL", Play.Do("send MainMenu MoreFun"));
		Play.Do("send MainMenu NoButtonUp");
		Assert.Contains("open URL " + ConsoliAds.Instance.MoreFunURL(), Play.Do("send MainMenu MoreFun"));
		Assert.Contains("open URL " + ConsoliAds.Instance.RateUsURL(), Play.Do("send MainMenu RateUsBtnDG"));
		// Choosing rate-us stores RatingDate as well as opening the rating URL.
		Assert.True(PlayerPrefs.HasKey("RatingDate"));
		Play.Do("send MainMenu YesButtonUp");
		Assert.True(Engine.quit);
		Play.Do("send MainMenu RaceBtnUp");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void DialogsSlideAwayAndUnlockTheMenu()
	{
		// Half a second after they are dismissed, the three dialogs have slid to their resting x
		// positions and the race button works again.
		Play.Launch("load 0", "send MainMenu RateUsNo", "send MainMenu HideModeScreen", "send MainMenu HideUpdateScreen", "wait 0.5");
		Assert.Equal(-900, Play.Find("RateUs").transform.localPosition.x, 3);
		Assert.Equal(-8, Play.Find("ModeSelect").transform.localPosition.x, 3);
		Assert.Equal(-8, Play.Find("NewUpdate").transform.localPosition.x, 3);
		Play.Do("send MainMenu RaceBtnUp");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ExitDialogOpensOnlyOnAndroid()
	{
		Play.Launch();
		// Off Android, neither the Exit message nor Escape opens the dialog.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Play.Do("send MainMenu Exit", "key Escape");
		Assert.Null(GameObject.Find("ExitDialog"));
	}

	[Fact]
	public void RemoveAdsIsRefusedUnpaidAndOncePaidKeepsAdsAwayAndRestores()
	{
		Play.Launch();
		Assert.Contains("refused", Play.Do("send MainMenu RemoveAdsUp"));
		Assert.False(PlayerPrefsX.GetBool(AppConstants.REMOVE_ADS));
		// With testPays set, the purchase succeeds, and later menu and selection loads show no
		// more ads, so both counters stay at 1.
		Soomla.Store.StoreInventory.testPays = true;
		Play.Do("send MainMenu RemoveAdsUp", "load 0", "load 1");
		Assert.True(PlayerPrefsX.GetBool(AppConstants.REMOVE_ADS));
		Assert.Equal(1, ConsoliAds.Instance.adsShown);
		Assert.Equal(1, ConsoliAds.Instance.bannersShown);
		PlayerPrefsX.SetBool(AppConstants.REMOVE_ADS, false);
		// RestoreBtnUp sets the flag back to true after it was cleared.
		Play.Do("load 0", "send MainMenu RestoreBtnUp");
		Assert.True(PlayerPrefsX.GetBool(AppConstants.REMOVE_ADS));
	}

	[Fact]
	public void SelectionOpensUnlockedLevelsOnly()
	{
		Play.Launch("send MainMenu RaceBtnUp");
		Assert.True(Play.Get<Button>("Level1").enabled);
		Assert.False(Play.Find("Level1").transform.FindChild("Lock").gameObject.activeSelf);
		Assert.False(Play.Get<Button>("Level2").enabled);
		Assert.True(Play.Find("Level2").transform.FindChild("Lock").gameObject.activeSelf);
		// One ad from the menu and one from selection make 2.
		Assert.Equal(2, ConsoliAds.Instance.adsShown);
		// Clicking the locked Level3 does not leave selection; Left hides the Left button and
		// shows Right.
		Play.Do("click Level3", "send Selection Left");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("Left"));
		Assert.NotNull(GameObject.Find("Right"));
		// Level1 opens scene 2 and stores 1 as the current level.
		Play.Do("click Level1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, GameManager.Instance.currentLevel);
	}

	[Fact]
	public void SelectionReturnsToMenuAndOpensADelayedScene()
	{
		Play.Launch("send MainMenu RaceBtnUp", "key Escape");
		Assert.Equal(0, Application.loadedLevel);
		Play.Do("send MainMenu RateUsNo", "send MainMenu RaceBtnUp", "send Selection BackButton");
		Assert.Equal(0, Application.loadedLevel);
		// NewScene 4 waits about five seconds: selection is still open at 4.9 and scene 2 is open
		// by 5.1, with current level 4.
		Play.Do("send MainMenu RateUsNo", "send MainMenu RaceBtnUp", "send Selection NewScene 4", "wait 4.9");
		Assert.Equal(1, Application.loadedLevel);
		Play.Do("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(4, GameManager.Instance.currentLevel);
	}
}
