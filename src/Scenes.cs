using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scenes : MonoBehaviour
{
    void Start() {
        

    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void sceneOpen(string sceneName) {
        // The name must match a scene included in the build.
        SceneManager.LoadScene(sceneName);
    }
    public void exitApp()
    {
        Application.Quit();
    }

    public void rateApp()
    {
        // The market scheme opens the store app's page rather than a browser.
        Application.OpenURL("market://details?id=com.torlerovictorina");
    }

    private string subject = "Исламская Викторина";
    private string body = "Загрузить бесплатно: https://play.google.com/store/apps/details?id=com.torlerovictorina";

    /// <summary>
    /// Runs only on Android: it builds a plain-text ACTION_SEND intent and starts it from Unity's
    /// current activity.
    /// </summary>
    public void ShareButton()
    {
        // Get Intent, Action is ACTION_SEND(also required)
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        // Add Subject and Body and Type
        // you can choose any type
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        // reference putExtra from IntentClass to string "EXTRA_SUBJECT"
        intentObject.Call<AndroidJavaObject>(
            "putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        // reference putExtra from IntentClass to string "EXTRA_TEXT"
        intentObject.Call<AndroidJavaObject>(
            "putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        // Instanciite class with name UnityPlayer
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // make Instance of Object with name currentActivity
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // A chooser makes the user pick the target app each time, instead of using a saved
        // default.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }

}
