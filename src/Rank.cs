using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's rank, on the object "RankManager": its name and the coins given every 3 hours.
/// </summary>
public class Rank : MonoBehaviour {

	public Text rankName;
	public int bonusCoinReward;
}
