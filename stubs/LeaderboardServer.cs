// Plain stand-in for the game's leaderboard server: keeps each player's best score in memory and
// answers the top N.
using System;
using System.Collections.Generic;
using System.Linq;

public static class LeaderboardServer
{
	public static readonly Dictionary<string, int> best = new Dictionary<string, int>();

	public static void SubmitScore(string player, int score) => best[player] = Math.Max(score, best.GetValueOrDefault(player));

	public static List<KeyValuePair<string, int>> Top(int count) => best.OrderByDescending(p => p.Value).Take(count).ToList();
}
