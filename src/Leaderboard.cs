using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends the player's high score to the leaderboard server and shows its top 10 in the rows.
/// </summary>
public class Leaderboard : MonoBehaviour {

	public Text[] rows;

	public void SubmitScore()
	{
		// Logged-in players are listed under their Facebook name, others under the guest name.
		FacebookManager fb = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;
		string player = FB.IsLoggedIn ? fb.userName : PlayerPrefs.GetString("Username");
		LeaderboardServer.SubmitScore(player, PlayerPrefs.GetInt("HighScore"));
	}

	public void UpdateLeaderboard()
	{
		List<KeyValuePair<string, int>> top = LeaderboardServer.Top(rows.Length);
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i].text = i < top.Count ? (i + 1) + ". " + top[i].Key + " " + top[i].Value : "";
		}
	}
}
