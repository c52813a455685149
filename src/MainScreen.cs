using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coins in the main menu.
/// </summary>
public class MainScreen : MonoBehaviour {

	public static MainScreen instance;
	public Text coins;

	void Awake () {
		instance = this;
	}

	public void UpdateGUI()
	{
		coins.text = Game.noOfCoinsLeft.ToString();
	}
}
