/*
 * Drives the settings and reward screens from button callbacks. Each tab button shows one of the
 * options, top10, profileRank or redeem panels and hides the rest, and plays a tap sound when a
 * SoundFxManager exists. Start caches the FacebookManager and subscribes to PromoCodeServer
 * redemption events. Update keeps searching for a Leaderboard until one is found, and leaderboard
 * calls are skipped until then. Coin rewards from rank bonuses or promo codes are added to
 * Game.noOfCoinsLeft and saved, then MainScreen redraws in "Main Menu" and GUIManager redraws in
 * any other scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReskinUI : MonoBehaviour {

	public GameObject settingsPanel;

	public GameObject optionsPanel;
	public GameObject top10;
	public GameObject profileRank;
	public GameObject bonusCoin;
	public GameObject loginPrompt;
	public GameObject redeemPanel;
	public GameObject bonusWinningsPanel;
	public Text username;
	public Text userRank;
	public Text coinsPer3Hour;
	public InputField promoInputField;

	public Text bonuswinsText;
	public Toggle music;
	public Toggle sound;

	private FacebookManager fb;
	private Leaderboard lb;

	void Start () {

		fb = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;
		// PromoCodeServer.instance must already exist when Start runs, or this subscription fails
		// and redeemed codes grant nothing here.
		PromoCodeServer.instance.OnCodeRedeemSuccess += OnCodeRedeemSuccess;

	}
	
	void Update () {
		// Polls every frame while lb is unset because the Leaderboard may appear after this object
		// does. Once it is found, the lookup stops.
		if (!lb)
		{
			if (FindObjectOfType(typeof(Leaderboard)))
			{
				lb = FindObjectOfType(typeof(Leaderboard)) as Leaderboard;
			}
		}
	}

	public void SettingsButton()
	{
		Debug.Log("Pressed Button");

		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}
		// Flips the settings panel's visibility and resets it to the options tab, so it always
		// reopens there.
		settingsPanel.SetActive(!settingsPanel.active);
		optionsPanel.SetActive(true);
		top10.SetActive(false);
		profileRank.SetActive(false);
		redeemPanel.SetActive(false);

		// Both opening and closing settings submit the score and refresh the board, but only after
		// a Leaderboard has been found.
		if (lb)
		{
			lb.SubmitScore();
			lb.UpdateLeaderboard();
		}
	}

	public void TopButton()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}
		if (lb)
		{
			lb.SubmitScore();
			lb.UpdateLeaderboard();
		}
		optionsPanel.SetActive(false);
		top10.SetActive(true);
		profileRank.SetActive(false);
		redeemPanel.SetActive(false);
	}

	public void RankButton()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}
		// Both lines need a scene object named RankManager with a Rank component, since the result
		// of Find is used without a check.
		userRank.text = GameObject.Find("RankManager").GetComponent<Rank>().rankName.text;
		coinsPer3Hour.text = "You recieve " + GameObject.Find("RankManager").GetComponent<Rank>().bonusCoinReward + " coins / 3hr";
		optionsPanel.SetActive(false);
		top10.SetActive(false);
		profileRank.SetActive(true);
		redeemPanel.SetActive(false);
	}

	public void ReedemPanel()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}
		optionsPanel.SetActive(false);
		top10.SetActive(false);
		profileRank.SetActive(false);
		redeemPanel.SetActive(true);
	}

	public void BonusCoinPanel()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.dailyRewardSound.Play();
		}
		// Toggles the panel, so a second call closes it.
		bonusCoin.SetActive(!bonusCoin.active);

	}
	
	public void RecieveBonusCoin()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}
		// The flag is cleared and the panel toggled even when RankManager is missing. In that case
		// no coins are added.
		fb.giveBonus = false;

		if (GameObject.Find("RankManager"))
		{
			Game.noOfCoinsLeft += GameObject.Find("RankManager").GetComponent<Rank>().bonusCoinReward;
			Game.SaveGameSettings();

			if (Application.loadedLevelName == "Main Menu")
			{
				MainScreen.instance.UpdateGUI();
			}
			else
			{
				GUIManager.instance.UpdateGUI();
			}
		}

		// Toggling again closes the bonus panel that was open for collection.
		BonusCoinPanel();
	}

	public void BonusRounWin(string reward)
	{
		// Shows the reward text, then calls the FacebookManager cached in Start to share the
		// score.
		bonusWinningsPanel.SetActive(true);
		bonuswinsText.text = reward;

		fb.ShareScore();
	}

	public void BuyMoreCoins()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}

	}

	public void RedeemButton()
	{
		Debug.Log("Redeeming");
		// This only sends the typed code. Coins are granted later in OnCodeRedeemSuccess when the
		// server reports success.
		PromoCodeServer.instance.RedeemPromoCode(promoInputField.text);
	}

	public void LoginFB()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}
		fb.Login();
	}

	public void BackButton()
	{
		if (SoundFxManager.instance)
		{
			SoundFxManager.instance.buttonTapSound.Play();
		}
		optionsPanel.SetActive(true);
		top10.SetActive(false);
		profileRank.SetActive(false);
		redeemPanel.SetActive(false);
	}

	public void MusicToggle(bool b)
	{
		// Muting follows the toggle's current isOn state, not the value passed in.
		b = music.isOn; 
		if (b)
		{
			GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute = false;
		}
		else
		{
			GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute = true;
		}
	}
	
	public void SoundToggle(bool b)
	{
		// Whatever the argument, this calls MuteAllClips on the sound manager.
		SoundFxManager.instance.MuteAllClips();
	}

	/// <summary>
	/// Callback for on code redeemed successfully.
	/// </summary>
	/// <param name="productID">Product unique ID.</param>
	void OnCodeRedeemSuccess (string productID)
	{
		// Each known product ID adds the amount in its name: for example, "10000_coins" adds
		// 10000. The coins are then saved and the current scene's GUI redrawn. Unknown IDs are
		// only logged.
		switch (productID)
		{
		case "1000_coins":
			Debug.Log ("Redeeming : " + productID);
			Game.noOfCoinsLeft += 1000;
			Game.SaveGameSettings();

			if (Application.loadedLevelName == "Main Menu")
			{
				MainScreen.instance.UpdateGUI();
			}
			else
			{
				GUIManager.instance.UpdateGUI();
			}
			break;
				
		case "10000_coins":
			Debug.Log ("Redeeming : " + productID);
			Game.noOfCoinsLeft += 10000;
			Game.SaveGameSettings();
			
			if (Application.loadedLevelName == "Main Menu")
			{
				MainScreen.instance.UpdateGUI();
			}
			else
			{
				GUIManager.instance.UpdateGUI();
			}
			break;

		case "100000_coins":
			Debug.Log ("Redeeming : " + productID);
			Game.noOfCoinsLeft += 100000;
			Game.SaveGameSettings();
			
			if (Application.loadedLevelName == "Main Menu")
			{
				MainScreen.instance.UpdateGUI();
			}
			else
			{
				GUIManager.instance.UpdateGUI();
			}
			break;
			
		case "1000000_coins":
			Debug.Log ("Redeeming : " + productID);
			Game.noOfCoinsLeft += 1000000;
			Game.SaveGameSettings();
			
			if (Application.loadedLevelName == "Main Menu")
			{
				MainScreen.instance.UpdateGUI();
			}
			else
			{
				GUIManager.instance.UpdateGUI();
			}
			break;
			
		case "10000000_coins":
			Debug.Log ("Redeeming : " + productID);
			Game.noOfCoinsLeft += 10000000;
			Game.SaveGameSettings();
			
			if (Application.loadedLevelName == "Main Menu")
			{
				MainScreen.instance.UpdateGUI();
			}
			else
			{
				GUIManager.instance.UpdateGUI();
			}
			break;
			
		default:
			Debug.Log ("Redeemed product ID: " + productID);
			break;
		}
	}
}
