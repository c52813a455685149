/*
 * xUnit tests that drive the whole game through Host, as a player would. Each test gets a fresh
 * instance whose constructor sends console output to a log, clears the static state that would
 * carry over (prefs in memory, login flag, leaderboard scores), names the sign-in account and
 * rebuilds the scene. Tests then play actions with Host.Act and check object visibility, texts,
 * prefs and logged lines. Parallel runs are turned off because all of this state is static and
 * shared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Collects everything printed through Console, including Debug.Log and Host.Act's own lines,
	/// so tests can assert on it.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		Console.SetOut(log);
		// Only the in-memory prefs are cleared, so a PlayerPrefs.txt read at first use cannot leak
		// into a test.
		PlayerPrefs.DeleteAll();
		FB.IsLoggedIn = false;
		LeaderboardServer.best.Clear();
		// With a name set, FB.Login succeeds; the declined-login test clears it.
		Environment.SetEnvironmentVariable("FB_USER_NAME", "Ada Lovelace");
		// Build empties GameObject.all first, so objects from an earlier test are gone and
		// Game.Awake reads 0 coins.
		Host.Build();
	}

	static string Text(string name) => Host.Named(name).GetComponent<Text>().text;
	static bool Muted(string name) => Host.Named(name).GetComponent<AudioSource>().mute;
	/// <summary>
	/// FindObjectOfType searches only active objects and returns the first match.
	/// </summary>
	static FacebookManager Fb => (FacebookManager)UnityEngine.Object.FindObjectOfType(typeof(FacebookManager));

	[Fact]
	public void StartInitsFacebookKeepsOneGuestNameAndResumesTheTimer()
	{
		Assert.Contains("FB.Init completed", log.ToString());
		string guest = PlayerPrefs.GetString("Username");
		// A guest number from 1 to 9999 with no leading zero.
		Assert.Matches("^Guest[1-9][0-9]{0,3}$", guest);
		Assert.Equal(0, Fb.bonuscoinTimer);
		// A second Build acts as a restart in the same process: prefs in memory survive, so the
		// guest name is kept and the timer resumes from 42.5.
		PlayerPrefs.SetFloat("BonusCoinTimer", 42.5f);
		Host.Build();
		Assert.Equal(guest, PlayerPrefs.GetString("Username"));
		Assert.Equal(42.5f, Fb.bonuscoinTimer);
	}

	[Theory]
	[InlineData("LoginScene")]
	[InlineData("ReskinUI")]
	public void LoginAddsCoinsAndMovesOnToTheMainMenu(string from)
	{
		Assert.Contains("Analytics screen: Login", log.ToString());
		Host.Act(from + " LoginFB");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		// Logging in again must not pay twice: the coins stay at 1000.
		Host.Act(from + " LoginFB");
		Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void GuestLoadsTheCasinoTheme()
	{
		Host.Act("LoginScene Guest");
		Assert.Equal("Casino Theme", Application.loadedLevelName);
	}

	[Fact]
	public void LoggedInPlayerShowsWithNameAndPicture()
	{
		Host.Act("LoginScene LoginFB");
		Host.Act("frames 1 0.1");
		Assert.Equal("Ada Lovelace", Text("FBUsername"));
		Assert.NotNull(Host.Named("FBImage").GetComponent<Image>().sprite);
	}

	[Fact]
	public void BonusPanelOpensEveryThreeHoursAndCollectingPaysTheRankReward()
	{
		// Two frames of 3600 seconds are 2 hours, so the panel stays hidden; the third hour opens
		// it.
		Host.Act("frames 2 3600");
		Assert.False(Host.Named("bonusCoin").active);
		Host.Act("frames 1 3600");
		Assert.True(Host.Named("bonusCoin").active);
		Assert.Contains("Playing dailyRewardSound", log.ToString());
		Host.Act("frames 1 60");
		// While the panel is open, the timer stays at 0.
		Assert.Equal(0, Fb.bonuscoinTimer);
		Host.Act("ReskinUI RecieveBonusCoin");
		Assert.False(Host.Named("bonusCoin").active);
		Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("5000", Text("GUIManagerCoins"));
		// After collecting, the timer counts again, and Quit stores the 60 seconds.
		Host.Act("frames 1 60");
		Host.Quit();
		Assert.Equal(60, PlayerPrefs.GetFloat("BonusCoinTimer"));
	}

	[Fact]
	public void SettingsTopAndBackButtonsSwitchPanelsAndFillTheLeaderboard()
	{
		Host.Act("ReskinUI SettingsButton");
		Assert.True(Host.Named("settingsPanel").active);
		Assert.Equal("1. " + PlayerPrefs.GetString("Username") + " 0", Text("Row1"));
		Host.Act("ReskinUI LoginFB");
		Host.Act("ReskinUI TopButton");
		Assert.True(Host.Named("top10").active);
		Assert.False(Host.Named("optionsPanel").active);
		Assert.Equal("1. Ada Lovelace 1000", Text("Row1"));
		Host.Act("ReskinUI BackButton");
		Assert.True(Host.Named("optionsPanel").active);
		Assert.False(Host.Named("top10").active);
		// Pressing Settings while the top 10 shows returns to the options panel.
		Host.Act("ReskinUI TopButton");
		Host.Act("ReskinUI SettingsButton");
		Assert.False(Host.Named("settingsPanel").active);
		Assert.True(Host.Named("optionsPanel").active);
	}

	[Fact]
	public void RankShowsNameAndReward()
	{
		Host.Act("ReskinUI RankButton");
		Assert.True(Host.Named("profileRank").active);
		Assert.Equal("Silver", Text("userRank"));
		Assert.Equal("You recieve 5000 coins / 3hr", Text("coinsPer3Hour"));
	}

	[Fact]
	public void RedeemAddsTheProductsCoinsOnce()
	{
		Host.Act("ReskinUI ReedemPanel");
		Assert.True(Host.Named("redeemPanel").active);
		Host.Act("type LUCKY10K");
		Host.Act("ReskinUI RedeemButton");
		Assert.Equal(10000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("10000", Text("GUIManagerCoins"));
		// A redeemed code is removed, so using it again adds nothing.
		Host.Act("ReskinUI RedeemButton");
		Host.Act("type FREESPIN");
		Host.Act("ReskinUI RedeemButton");
		Assert.Equal(10000, Game.noOfCoinsLeft);
		Assert.Contains("Redeemed product ID: free_spin", log.ToString());
	}

	[Fact]
	public void BonusWinAsksForLoginThenSharesTheHighScore()
	{
		// Act splits at most 3 ways, so "250 coins" arrives as one string argument.
		Host.Act("ReskinUI BonusRounWin 250 coins");
		Assert.True(Host.Named("bonusWinningsPanel").active);
		Assert.Equal("250 coins", Text("bonuswinsText"));
		Assert.True(FB.IsLoggedIn);
		Host.Act("ReskinUI BonusRounWin 250 coins");
		Assert.Contains("I am a billionaire 1000 on this game!", log.ToString());
	}

	[Fact]
	public void TogglesMuteMusicAndSoundsAndBuyPlaysTheTap()
	{
		// "off" becomes false, and Act sets the music toggle before it sends the message.
		Host.Act("ReskinUI MusicToggle off");
		Assert.True(Muted("BackgroundMusic"));
		Host.Act("ReskinUI MusicToggle on");
		Assert.False(Muted("BackgroundMusic"));
		Host.Act("ReskinUI SoundToggle off");
		Assert.True(Muted("buttonTapSound") && Muted("dailyRewardSound"));
		// Each call flips the clips, so off followed by on leaves them unmuted.
		Host.Act("ReskinUI SoundToggle on");
		Assert.False(Muted("buttonTapSound") || Muted("dailyRewardSound"));
		Host.Act("ReskinUI BuyMoreCoins");
		Assert.Contains("Playing buttonTapSound", log.ToString());
	}

	[Fact]
	public void DeclinedLoginKeepsTheGuestNameAndAddsNoCoins()
	{
		Environment.SetEnvironmentVariable("FB_USER_NAME", null);
		Host.Act("LoginScene Guest");
		Host.Act("ReskinUI LoginFB");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(PlayerPrefs.GetString("Username"), Text("FBUsername"));
		Assert.Equal(0, Game.noOfCoinsLeft);
	}

	[Fact]
	public void TheMainMenuShowsCoinsThroughMainScreen()
	{
		Host.Act("LoginScene LoginFB");
		Host.Act("type WELCOME");
		Host.Act("ReskinUI RedeemButton");
		Assert.Equal("2000", Text("MainScreenCoins"));
		// Only MainScreen's text is updated here, so GUIManager's text was never set and stays
		// null.
		Assert.Null(Text("GUIManagerCoins"));
	}

	[Fact]
	public void HighScoreOnlyRises()
	{
		// The high score is written only when exceeded: 2000 then 500 leaves it at 2000.
		Game.noOfCoinsLeft = 2000;
		Game.SaveGameSettings();
		Game.noOfCoinsLeft = 500;
		Game.SaveGameSettings();
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(2000, PlayerPrefs.GetInt("HighScore"));
	}
}
