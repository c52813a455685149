// Plain stand-in for the Facebook SDK, a sign-in service: the account that signs in is named by the
// setting FB_USER_NAME; with it unset the login is declined.
using System;
using System.Collections.Generic;
using System.Text.Json;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public enum HttpMethod { GET }

public class FBResult
{
	public FBResult(string text) => Text = text;

	public string Text { get; }
}

public static class FB
{
	public static bool IsLoggedIn;
	public static string UserId;
	static string userName;

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) => onInitComplete();

	public static void Login(string scope, FacebookDelegate callback)
	{
		string name = Environment.GetEnvironmentVariable("FB_USER_NAME");
		if (string.IsNullOrEmpty(name))
		{
			Console.WriteLine("FB.Login declined: FB_USER_NAME is not set");
		}
		else
		{
			userName = name;
			UserId = Uri.EscapeDataString(name);
			IsLoggedIn = true;
		}
		callback(new FBResult(name));
	}

	// Answers "/me?fields=name", the one Graph query that the game makes.
	public static void API(string query, HttpMethod method, FacebookDelegate callback) =>
		callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { ["name"] = userName })));

	public static void Feed(string link, string linkName, string picture, string linkCaption, string linkDescription, FacebookDelegate callback) =>
		callback(new FBResult("Posted to " + userName + "'s feed: " + linkName + ", " + linkCaption + " " + linkDescription + " " + link));
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Hands on to System.Text.Json: a JSON object comes back as a dictionary.
		public static object Deserialize(string json) => JsonSerializer.Deserialize<Dictionary<string, object>>(json);
	}
}
