// The host program: does Unity's part for the game scripts. It builds the objects a scene holds, runs
// their Awake, Start and Update, and plays the actions typed on standard input (see README).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	static ReskinUI ui;

	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	// Builds the scene in level "Login", runs Awake, then Start, on all its objects, then the first frame.
	public static void Build()
	{
		GameObject.all.Clear();
		Application.loadedLevelName = "Login";
		foreach (Type type in new[] { typeof(Game), typeof(GoogleAnalytics), typeof(PromoCodeServer), typeof(FacebookManager), typeof(LoginScene) })
		{
			new GameObject(type.Name).AddComponent(type);
		}
		Add<AudioSource>("BackgroundMusic");
		Add<Image>("FBImage");
		Add<Text>("FBUsername");
		// Each panel, text, input field and toggle of the settings menu is an object named after its field;
		// of the panels only the options panel starts shown.
		ui = Add<ReskinUI>("ReskinUI");
		foreach (FieldInfo field in typeof(ReskinUI).GetFields())
		{
			GameObject g = new GameObject(field.Name);
			field.SetValue(ui, field.FieldType == typeof(GameObject) ? g : g.AddComponent(field.FieldType));
			g.SetActive(field.FieldType != typeof(GameObject) || field.Name == "optionsPanel");
		}
		Rank rank = Add<Rank>("RankManager");
		rank.rankName = Add<Text>("RankName");
		rank.rankName.text = "Silver";
		rank.bonusCoinReward = 5000;
		SoundFxManager fx = Add<SoundFxManager>("SoundFxManager");
		fx.buttonTapSound = Add<AudioSource>("buttonTapSound");
		fx.dailyRewardSound = Add<AudioSource>("dailyRewardSound");
		Add<MainScreen>("MainScreen").coins = Add<Text>("MainScreenCoins");
		Add<GUIManager>("GUIManager").coins = Add<Text>("GUIManagerCoins");
		Leaderboard lb = Add<Leaderboard>("Leaderboard");
		lb.rows = new Text[10];
		for (int i = 0; i < lb.rows.Length; i++)
		{
			lb.rows[i] = Add<Text>("Row" + (i + 1));
		}
		SendAll("Awake");
		SendAll("Start");
		Frame(0);
	}

	static void SendAll(string method)
	{
		foreach (GameObject g in GameObject.all.ToArray())
		{
			g.SendMessage(method);
		}
	}

	static void Frame(float seconds)
	{
		Time.deltaTime = seconds;
		SendAll("Update");
	}

	public static GameObject Named(string name) => GameObject.all.Find(g => g.name == name);

	// Plays one action, then a frame, as Unity runs one between any two presses, and prints the level and coins.
	public static void Act(string line)
	{
		string[] words = line.Split(' ', 3);
		if (words[0] == "frames")
		{
			for (int i = 0; i < int.Parse(words[1]); i++)
			{
				Frame(float.Parse(words[2], CultureInfo.InvariantCulture));
			}
		}
		else if (words[0] == "type")
		{
			ui.promoInputField.text = line.Substring(Math.Min(5, line.Length));
		}
		else if (words[0] == "show")
		{
			GameObject g = Named(words[1]);
			Console.WriteLine(g.name + (g.active ? " shown " : " hidden ") + g.GetComponent<Text>()?.text + (g.GetComponent<Image>()?.sprite != null ? "(picture)" : ""));
		}
		else
		{
			object arg = words.Length < 3 ? null : words[2] == "on" ? true : words[2] == "off" ? false : words[2];
			// A toggle takes its new value before it calls its handler.
			if (arg is bool on)
			{
				(words[1] == "MusicToggle" ? ui.music : ui.sound).isOn = on;
			}
			Named(words[0]).SendMessage(words[1], arg);
		}
		Frame(0);
		Console.WriteLine("level " + Application.loadedLevelName + ", coins " + Game.noOfCoinsLeft);
	}

	public static void Quit()
	{
		SendAll("OnApplicationQuit");
		PlayerPrefs.Save();
	}

	static void Main()
	{
		Build();
		for (string line = Console.ReadLine(); line != null && line != "quit"; line = Console.ReadLine())
		{
			if (line.Trim() != "")
			{
				Act(line.Trim());
			}
		}
		Quit();
	}
}
