using UnityEngine;

/// <summary>
/// Holds the player's coins, kept in PlayerPrefs "Coins", and the most ever held, "HighScore".
/// </summary>
public class Game : MonoBehaviour {

	public static int noOfCoinsLeft;

	void Awake () {
		noOfCoinsLeft = PlayerPrefs.GetInt("Coins");
	}

	public static void SaveGameSettings()
	{
		PlayerPrefs.SetInt("Coins", noOfCoinsLeft);
		if (noOfCoinsLeft > PlayerPrefs.GetInt("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", noOfCoinsLeft);
		}
	}
}
