/*
 * Backs the login screen by logging the view when analytics exists, passing the Facebook button to
 * the persistent FacebookManager and sending guests to the casino scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginScene : MonoBehaviour {

    FacebookManager fb;
	void Start ( ) {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Login");
        }
        fb = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;
	}
    public void LoginFB()
    {
        fb.Login();    
    }
    public void Guest()
    {
        Application.LoadLevel("Casino Theme");
    }
}
