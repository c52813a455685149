using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coins in every level but the main menu.
/// </summary>
public class GUIManager : MonoBehaviour {

	public static GUIManager instance;
	public Text coins;

	void Awake () {
		instance = this;
	}

	public void UpdateGUI()
	{
		coins.text = Game.noOfCoinsLeft.ToString();
	}
}
