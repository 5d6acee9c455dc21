/*
 * Tests of the Title scene, driven by the text commands that Program.Run takes, with "wait" moving
 * time on and asserts reading the state between waits. They cover the default PlayerPrefs written
 * on start-up, the title words and the fade into the kid profile panel, avatar cycling, saving
 * name and age before MainMenu loads, and the camera panel. Each test starts from the Play
 * constructor, which deletes all PlayerPrefs, so "first run" means empty prefs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : Play
{
    /// <summary>
    /// Reads the "play" bool of each word animator in this order, so {true, false, false, false}
    /// means only the first word has started.
    /// </summary>
    static bool[] WordsPlaying() =>
        new[] { "FirstWord", "SecondWord", "ThirdWord", "ForthWord" }.Select(w => Get<Animator>(w).GetBool("play")).ToArray();

    [Fact]
    public void FirstRunSeedsTheDefaults()
    {
        // The short wait lets the scene's start-up code run, so the defaults exist before they are
        // read.
        Run("scene Title", "wait 0.1");

        Assert.Equal("ENTER KID NAME", PlayerPrefs.GetString("KidName"));
        Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        // HasKey is checked as well because GetInt also returns 0 for a missing key, and only this
        // check tells "seeded to 0" apart from "never written".
        Assert.All(new[] { "KidAge", "TutorialComplete", "Score_Level_Christmas", "Pack_Christmas", "Theme_Halloween", "Achievement20" },
            key => Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0, key));
        Assert.Equal("ENTER KID NAME", Get<InputField>("NameTxt").text);
    }

    [Fact]
    public void ARestartKeepsSavedValuesButNoAdsIsSetAgain()
    {
        Run("scene Title");
        PlayerPrefs.SetString("KidName", "Mia");
        PlayerPrefs.SetInt("Audio", 0);
        PlayerPrefs.SetInt("Pack_Stars", 1);
        PlayerPrefs.SetInt("NoAds", 0);
        // The values are set after the scene loads and before it runs, so the asserts show that
        // start-up keeps the saved KidName, Audio and Pack_Stars but writes NoAds back to 1.
        Run("wait 0.1");

        Assert.Equal("Mia", PlayerPrefs.GetString("KidName"));
        Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
        Assert.Equal(1, PlayerPrefs.GetInt("Pack_Stars"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
    }

    [Fact]
    public void TitleWordsPlayASecondApartThenTheFadeShowsTheKidProfile()
    {
        // Timeline from load: at 0.5 s only the first word plays; at 1.5 s two do; at 4.5 s all
        // four do and the fade is still idle; at 5.2 s the fade-in has begun and the animators are
        // off; at 6.2 s the profile panel shows under a clear fade, still in Title.
        Run("scene Title", "wait 0.5");
        Assert.Equal(new[] { true, false, false, false }, WordsPlaying());
        Run("wait 1");
        Assert.Equal(new[] { true, true, false, false }, WordsPlaying());
        Run("wait 3");
        Assert.Equal(new[] { true, true, true, true }, WordsPlaying());
        Assert.Equal(FadeImage.fadestate.IDLE, Get<FadeImage>("Panel_fade").current_state);

        Run("wait 0.7");
        Assert.Equal(FadeImage.fadestate.FADE_IN, Get<FadeImage>("Panel_fade").current_state);
        Assert.False(Get<Animator>("FirstWord").enabled);
        Assert.False(Find("Panel_kidProfile").activeSelf);

        Run("wait 1");
        Assert.Equal("Title", Scene);
        Assert.False(Find("Panel_Title").activeSelf);
        Assert.True(Find("Panel_kidProfile").activeSelf);
        Assert.True(Get<Image>("Panel_fade").color.a <= 0f);
    }

    [Fact]
    public void KidProfileWrapsAvatarsAndSavesNameAndAgeBeforeTheMenu()
    {
        // "wait 6" gets past the title sequence. From avatar 0, PreviousAvatar wraps to 3 and
        // NextAvatar then wraps back to 0, so both ends of the range are checked.
        Run("scene Title", "wait 6", "press CompanyTitle PreviousAvatar");
        Assert.Equal(3, PlayerPrefs.GetInt("KidAvatar"));
        Assert.Equal("avatar3", Get<Image>("PlayerAvatar").sprite.name);
        Run("press CompanyTitle NextAvatar");
        Assert.Equal(0, PlayerPrefs.GetInt("KidAvatar"));
        Assert.Equal("avatar0", Get<Image>("PlayerAvatar").sprite.name);

        Run("set AgeSlider 7", "set NameTxt Sam");
        Assert.Equal("7", Get<Text>("Age").text);
        // After SaveName the scene is still Title at 0.2 s and MainMenu by 0.5 s, and only then
        // are name and age checked as saved.
        Run("press CompanyTitle SaveName", "wait 0.2");
        Assert.Equal("Title", Scene);
        Run("wait 0.3");

        Assert.Equal("MainMenu", Scene);
        Assert.Equal("Sam", PlayerPrefs.GetString("KidName"));
        Assert.Equal(7, PlayerPrefs.GetInt("KidAge"));
    }

    [Fact]
    public void ProfilePhotoIsTakenWithTheCameraAndSavedAsPng()
    {
        var photo = Path.Combine(Application.dataPath, "Resources", "playerpic.png");
        // The old photo is removed so the size check reads the file written by this test's
        // CamClick.
        File.Delete(photo);
        Run("scene Title", "wait 6", "press CompanyTitle EnableCamera");
        Assert.False(Find("Panel_kidProfile").activeSelf);
        Assert.Equal("Front Camera", Get<RawImage>("CameraLive").texture.name);
        Run("press CompanyTitle ToggleCamera");
        Assert.Equal("Back Camera", Get<RawImage>("CameraLive").texture.name);
        Run("press CompanyTitle ToggleCamera");
        Assert.Equal("Front Camera", Get<RawImage>("CameraLive").texture.name);

        Run("press CompanyTitle CamClick");
        // The photo is square, one screen width on each side, and the live feed keeps playing
        // after the shot.
        Assert.Equal((Screen.width, Screen.width), PngSize(photo));
        Assert.True(((WebCamTexture)Get<RawImage>("CameraLive").texture).isPlaying);

        Run("key Escape");
        Assert.False(Find("Panel_Camera").activeSelf);
        Assert.True(Find("Panel_kidProfile").activeSelf);
    }

    [Fact]
    public void WithoutAFrontCameraTheFirstOneIsOpenedAndWithoutAnyTheCameraStillCloses()
    {
        // WebCamTexture.devices is static and shared by every test, so it is restored in finally
        // even when an assert fails.
        var devices = WebCamTexture.devices;
        try
        {
            WebCamTexture.devices = devices.Where(d => !d.isFrontFacing).ToArray();
            Run("scene Title", "wait 6", "press CompanyTitle EnableCamera");
            Assert.Equal("Back Camera", Get<RawImage>("CameraLive").texture.name);
            Run("press CompanyTitle ToggleCamera", "press CompanyTitle CamClick", "key Escape");
            Assert.False(((WebCamTexture)Get<RawImage>("CameraLive").texture).isPlaying);
            Assert.True(Find("Panel_kidProfile").activeSelf);

            // With no devices at all, EnableCamera, CamClick and Escape still have to lead back to
            // the profile panel.
            WebCamTexture.devices = new WebCamDevice[0];
            Run("scene Title", "wait 6", "press CompanyTitle EnableCamera", "press CompanyTitle CamClick", "key Escape");
            Assert.True(Find("Panel_kidProfile").activeSelf);
        }
        finally { WebCamTexture.devices = devices; }
    }
}
