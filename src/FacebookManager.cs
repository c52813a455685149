/*
 * Keeps one object alive across scene loads that starts the Facebook SDK, follows the login state
 * and shows the player's name and picture. Update polls FB.IsLoggedIn every frame. On the first
 * logged-in frame it requests the name from the Graph API and starts a coroutine that downloads
 * the profile picture. Outside the Login and Splash scenes, FacebookUI copies the name and picture
 * into scene objects named FBImage and FBUsername. A bonus timer, saved in PlayerPrefs between
 * runs, counts up while a ReskinUI exists and opens its bonus panel after three hours.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour
{
    bool userImageLoaded, userLogged;
    [HideInInspector]
    public string userName;
    /// <summary>
    /// Seconds counted toward the next bonus panel.
    /// </summary>
    public float bonuscoinTimer;
    [HideInInspector]
    public bool giveBonus;

    Sprite FB_Pic;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        InitializeFB();
        GenerateRandomName();

        // Reads back the value saved on quit; with no saved key PlayerPrefs returns 0.
        bonuscoinTimer = PlayerPrefs.GetFloat("BonusCoinTimer");
    }
    void GenerateRandomName()
    {
        // A stored name is kept; only when none exists is a guest name saved, with a number from 1
        // to 9999 because the integer Random.Range excludes its maximum.
        if (PlayerPrefs.GetString("Username") == string.Empty)
        {
            PlayerPrefs.SetString("Username", "Guest" + Random.Range(1, 10000));
        }
    }
    void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
    }
    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }
    void InitializeFB()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }
    void LogCallback(FBResult response)
    {
        Debug.Log(response.Text);
    }

    public void Login()
    {
        FB.Login(string.Empty, result =>
        {
            // The 1000-coin reward is added when a login succeeds, once a session.
            if (FB.IsLoggedIn && !userLogged)
            {
                Game.noOfCoinsLeft += 1000;
                Game.SaveGameSettings();
            }
        });
    }
    void GetUserName(FBResult result)
    {
        var dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as IDictionary;
        // A null or non-dictionary response leaves userName null instead of throwing.
        userName = dict?["name"]?.ToString();
    }
    public void ShareScore()
    {
        if (FB.IsLoggedIn)
        {
            FB.Feed(
           link: "https://play.google.com/store/apps/details?id=com.telvetra.casinogames",
           linkName: "Slot Machine", picture: "", linkCaption: "I love this game!",
           linkDescription: "I am a billionaire " + PlayerPrefs.GetInt("HighScore") + " on this game!",
           callback: LogCallback);
        }
        else
        {
            // When logged out, a login starts instead, and the share is not retried afterwards.
            Login();
        }
    }
    void Update()
    {
        if (FB.IsLoggedIn && !userLogged)
        {
            // Set before the request so the name is fetched only once per run.
            userLogged = true;
            FB.API("/me?fields=name", HttpMethod.GET, GetUserName);
        }

        if (Application.loadedLevelName != "Login" && Application.loadedLevelName != "Splash")
        {
            FacebookUI();
        }

        if (FB.IsLoggedIn && Application.loadedLevelName == "Login")
        {
            Application.LoadLevel("Main Menu");
        }

        if (FB.IsLoggedIn && !userImageLoaded)
        {
            userImageLoaded = true;
            StartCoroutine(UserImage());
        }

        // The timer advances only while a ReskinUI is in the scene and no bonus is pending.
        if (!giveBonus && FindObjectOfType(typeof(ReskinUI)) as ReskinUI != null)
        {
            bonuscoinTimer+= Time.deltaTime;
        }
        // 3600 × 3 = 10800 seconds, that is three hours of counted time.
        if (bonuscoinTimer >= (3600f * 3f) && !giveBonus)
        {
            giveBonus = true;
            ReskinUI reskin = FindObjectOfType(typeof(ReskinUI)) as ReskinUI;
            reskin.BonusCoinPanel();
            // giveBonus stays true, so counting stops until something clears it.
            bonuscoinTimer = 0;
        }
    }
    IEnumerator UserImage()
    {
        WWW url = new WWW("https://graph.facebook.com/" + FB.UserId + "/picture?type=large");
        // LoadImageIntoTexture replaces this texture's size and format with those of the
        // downloaded image.
        Texture2D profilePic = new Texture2D(128, 128, TextureFormat.DXT1, false);
        yield return url;
        url.LoadImageIntoTexture(profilePic);
        FB_Pic = Sprite.Create(profilePic, new Rect(0, 0, profilePic.width, profilePic.height), new Vector2(0.5f, 0.5f));
    }
    public void FacebookUI()
    {
        // The picture is assigned only after the coroutine has built FB_Pic, and only when the
        // image shows a different sprite.
        if (GameObject.Find("FBImage").GetComponent<Image>().sprite != FB_Pic && FB_Pic != null)
        {
            GameObject.Find("FBImage").GetComponent<Image>().sprite = FB_Pic;
        }
        if (GameObject.Find("FBUsername"))
        {
            if (FB.IsLoggedIn)
            {
                GameObject.Find("FBUsername").GetComponent<Text>().text = userName;
            }
            else
            {
                GameObject.Find("FBUsername").GetComponent<Text>().text = PlayerPrefs.GetString("Username");
            }
        }
    }
    void OnApplicationQuit()
    {
        // Counted time carries into the next run only through this save, which Start reads back.
        PlayerPrefs.SetFloat("BonusCoinTimer", bonuscoinTimer);
    }
}
