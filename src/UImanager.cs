/*
 * Handles UI button callbacks: a pause toggle on Time.timeScale, an audio mute stored in
 * PlayerPrefs, a scene restart, a credits fade and a PNG screenshot shared through an Android send
 * intent. The pause and mute handlers swap their button's sprite between a green and a red
 * variant. Sharing runs as a coroutine so it can wait for the frame to finish rendering before
 * reading pixels.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UImanager : MonoBehaviour
{
    public Image pausebtn;
    public Image audiobtn;
    public GameObject creditscreen;

    public Sprite pause_green;
    public Sprite pause_red;
    public Sprite audio_green;
    public Sprite audio_red;

    public AudioSource audio_bg;

    void Start()
    {

    }

    void Update()
    {

    }

    public void onclick_pause()
    {
        // Only a scale of exactly 1 counts as running; any other value, a slowed one included, is
        // set back to 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;

            pausebtn.sprite = pause_red;

        }
        else
        {
            Time.timeScale = 1;
            pausebtn.sprite = pause_green;
        }
    }
    public void onclick_mute()
    {
        // PlayerPrefs keys are case-sensitive, so this lowercase "audio" entry is separate from
        // the "Audio" key Tutorial uses. A missing key reads as 0, so the first press unmutes.
        if (PlayerPrefs.GetInt("audio") == 1)
        {
            PlayerPrefs.SetInt("audio", 0);
            audio_bg.mute = true;
           
            audiobtn.sprite = audio_red;
        }
        else
        {
            PlayerPrefs.SetInt("audio", 1);
            audio_bg.mute = false;
            audiobtn.sprite = audio_green;
        }
    }

    public void onclick_restart()
    {
        // Reloads whichever scene is active, by its name.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void onclick_info()
    {
        creditscreen.GetComponent<FadeImage>().setstate(FadeImage.fadestate.FADE_IN,5.0f,FadeImage.fadestate.FADE_OUT);
       
    }
    public void onclick_share()
    {
        StartCoroutine(ShareScreenshot());
    }
    private IEnumerator ShareScreenshot()
    {
        // Reading the screen has to wait until the frame has finished rendering, or ReadPixels
        // gets an incomplete image.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The PNG bytes are already encoded, so the texture is freed at once.
        Destroy(screenTexture);
        // Time.time in the name gives each share its own file within a session.
        string destination = Path.Combine(Application.persistentDataPath, "screenshot" + Time.time.ToString() + ".png");
        File.WriteAllBytes(destination, dataToSave);

        // In the editor the PNG is written, but no intent is sent.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // Android 7 and later refuse a file:// URI in an intent, so the file goes out as a
            // content:// URI from the FileProvider that Plugins/Android declares, readable by the receiver.
            AndroidJavaClass providerClass = new AndroidJavaClass("androidx.core.content.FileProvider");
            AndroidJavaObject uriObject = providerClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".fileprovider", new AndroidJavaObject("java.io.File", destination));
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "POP BALLOONS for your kids");
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            // The intent goes straight to startActivity, with type image/png and the stream and
            // subject extras set above.
            currentActivity.Call("startActivity", intentObject);
        }
    }

}
