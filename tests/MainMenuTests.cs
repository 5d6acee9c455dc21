using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Play
{
    /// <summary>
    /// Reads the string shown by the Text component on the object with this name.
    /// </summary>
    static string Text(string name) => Get<Text>(name).text;

    [Fact]
    public void StoreShowsTheBalanceMarksOwnedItemsAndSellsAPack()
    {
        Run("scene MainMenu");
        PlayerPrefs.SetInt("TotalSmilies", 1200);
        PlayerPrefs.SetInt("Pack_Flowers", 1);
        PlayerPrefs.SetInt("Pack_Christmas", 1);
        // The prefs are set before this wait, so the frames it runs let the store show this
        // balance and these owned items.
        Run("wait 0.1");
        Assert.Equal("1200", Text("Score"));
        Assert.Equal(("0", "unlocked"), (Text("GamePack2_Price"), Get<Image>("Img_Flowers").sprite.name));
        Assert.Equal(("0", "unlocked_big"), (Text("Theme7_Price"), Get<Image>("Img_Christmas").sprite.name));
        Assert.Equal(("500", "pack_stars"), (Text("GamePack1_Price"), Get<Image>("Img_Stars").sprite.name));

        // Buying the Stars pack at 500 from 1200 must leave 700 shown and its price and image
        // switched to the owned look.
        var log = Output("press MenuStore Unlock_StarsPack", "wait 0.1");
        Assert.Contains("analytics: Unlocked Stars Pack", log);
        Assert.Equal("700", Text("Score"));
        Assert.Equal(("0", "unlocked"), (Text("GamePack1_Price"), Get<Image>("Img_Stars").sprite.name));
        Assert.True(Find("PopMessage").activeSelf);
        Assert.Equal("Unlocked Stars Pack!", Text("PopupMsg_txt"));

        Run("press MenuStore ClosePopUp");
        Assert.False(Find("PopMessage").activeSelf);
    }

    /// <summary>
    /// Each row runs three presses for one store item. With the price minus one, the item is
    /// refused and nothing changes: for Stars, 499 stays 499 and the flag stays 0. With exactly the
    /// price, the balance drops to 0 and the flag becomes 1. A press on an owned item keeps the
    /// balance and shows the already-unlocked message.
    /// </summary>
    [Theory]
    [InlineData("Unlock_StarsPack", "Pack_Stars", 500)]
    [InlineData("Unlock_FlowersPack", "Pack_Flowers", 500)]
    [InlineData("Unlock_FruitsPack", "Pack_Fruits", 1000)]
    [InlineData("Unlock_AnimalsPack", "Pack_Animals", 1000)]
    [InlineData("Unlock_Theme_Sunset", "Theme_Sunset", 1000)]
    [InlineData("Unlock_Theme_MoonLight", "Theme_MoonLight", 1000)]
    [InlineData("Unlock_Theme_Desert", "Theme_Desert", 1000)]
    [InlineData("Unlock_Theme_Rainy", "Theme_Rainy", 1000)]
    [InlineData("Unlock_Theme_CandyWorld", "Theme_Candy", 1500)]
    [InlineData("Unlock_Theme_Halloween", "Theme_Halloween", 1500)]
    [InlineData("Unlock_Christmas_Pack", "Pack_Christmas", 3000)]
    public void EachItemNeedsItsWholePriceAndSellsOnce(string unlock, string flag, int price)
    {
        Run("scene MainMenu", "wait 0.1");
        PlayerPrefs.SetInt("TotalSmilies", price - 1);
        Run($"press MenuStore {unlock}");
        Assert.Equal((0, price - 1), (PlayerPrefs.GetInt(flag), PlayerPrefs.GetInt("TotalSmilies")));
        Assert.False(Find("PopMessage").activeSelf);

        PlayerPrefs.SetInt("TotalSmilies", price);
        Run($"press MenuStore {unlock}");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt(flag), PlayerPrefs.GetInt("TotalSmilies")));

        PlayerPrefs.SetInt("TotalSmilies", price);
        Run($"press MenuStore {unlock}");
        Assert.Equal(price, PlayerPrefs.GetInt("TotalSmilies"));
        Assert.Equal("Already Unlocked !", Text("PopupMsg_txt"));
    }

    [Fact]
    public void AnyThemeGivesAchievement7AndAllSevenGiveAchievement17()
    {
        Run("scene MainMenu", "wait 0.1");
        PlayerPrefs.SetInt("TotalSmilies", 100000);
        // Neither pack sets Achievement7, yet the Christmas pack, shown as Theme7, still counts as
        // one of the seven for Achievement17 below.
        Run("press MenuStore Unlock_Christmas_Pack", "press MenuStore Unlock_StarsPack");
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement7"));

        Run("press MenuStore Unlock_Theme_Rainy");
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement7"));
        Run("press MenuStore Unlock_Theme_Sunset", "press MenuStore Unlock_Theme_MoonLight", "press MenuStore Unlock_Theme_Desert",
            "press MenuStore Unlock_Theme_CandyWorld");
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement17"));
        Run("press MenuStore Unlock_Theme_Halloween");
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement17"));
    }

    [Fact]
    public void ParentalGateShowsANewCodeAndOpensOnlyOnAnExactMatch()
    {
        Run("scene MainMenu", "wait 0.1", "press ParentalGate SetActive true");
        var code = Text("Code");
        // A fresh code is five digits with no leading zero, 10000 to 99999, and the field starts
        // with the placeholder Enter.
        Assert.Matches("^[1-9][0-9]{4}$", code);
        Assert.Equal("Enter", Get<InputField>("Code_Field").text);

        // A trailing space makes the match fail, so the gate only opens on the exact code.
        Get<InputField>("Code_Field").text = code + " ";
        Run("press ParentalGate OnValidate");
        Assert.True(Find("ParentalGate").activeSelf);
        Run("press ParentalGate Reset");
        Assert.NotEqual(code, Text("Code"));

        code = Text("Code");
        Run($"set Code_Field {code}", "press ParentalGate OnValidate");
        Assert.False(Find("ParentalGate").activeSelf);
        // Reopening the gate after it closed must draw a new code as well, not only Reset.
        Run("press ParentalGate SetActive true");
        Assert.NotEqual(code, Text("Code"));
    }

    [Fact]
    public void PauseMuteAndRestartButtons()
    {
        Run("scene MainMenu", "wait 0.1", "press UImanager onclick_pause");
        // Pause stops time through timeScale 0 and turns the button red, and a second press
        // restores 1.
        Assert.Equal((0f, "pause_red"), (Time.timeScale, Get<Image>("pausebtn").sprite.name));
        Run("press UImanager onclick_pause");
        Assert.Equal((1f, "pause_green"), (Time.timeScale, Get<Image>("pausebtn").sprite.name));

        Run("press UImanager onclick_mute");
        // An audio pref of 1 means sound on: the first press unmutes the music and the second sets
        // the pref back to 0 and mutes it.
        Assert.Equal((1, false), (PlayerPrefs.GetInt("audio"), Get<AudioSource>("Music").mute));
        Run("press UImanager onclick_mute");
        Assert.Equal((0, true, "audio_red"), (PlayerPrefs.GetInt("audio"), Get<AudioSource>("Music").mute, Get<Image>("audiobtn").sprite.name));

        var store = Find("MenuStore");
        Run("press UImanager onclick_restart");
        Assert.Equal("MainMenu", Scene);
        // Restart reloads MainMenu, so the old store object reads as destroyed and a new one takes
        // its place.
        Assert.False(store);
        Assert.NotSame(store, Find("MenuStore"));
    }

    [Fact]
    public void CreditsFadeInHoldFiveSecondsAndFadeOut()
    {
        Run("scene MainMenu", "wait 0.1", "press UImanager onclick_info", "wait 1");
        Assert.True(Get<Image>("Credits").color.a >= 1f);
        Run("wait 4");
        // After 5 s in all the image is still fully shown in FADE_IN. One second later it has
        // faded out and gone IDLE.
        Assert.Equal(FadeImage.fadestate.FADE_IN, Get<FadeImage>("Credits").current_state);
        Assert.True(Get<Image>("Credits").color.a >= 1f);
        Run("wait 1");
        Assert.Equal(FadeImage.fadestate.IDLE, Get<FadeImage>("Credits").current_state);
        Assert.True(Get<Image>("Credits").color.a <= 0f);
    }

    [Fact]
    public void ShareSavesAScreenshotAndHandsItToAnAndroidIntent()
    {
        // Old screenshots are removed so that Single finds only the one this press writes.
        foreach (var old in Directory.GetFiles(Application.persistentDataPath, "screenshot*.png")) File.Delete(old);
        Run("scene MainMenu", "wait 0.1");
        var log = Output("press UImanager onclick_share", "wait 0.1");

        var shot = Directory.GetFiles(Application.persistentDataPath, "screenshot*.png").Single();
        Assert.Equal((Screen.width, Screen.height), PngSize(shot));
        Assert.Contains("android: startActivity android.content.Intent().setAction(android.intent.action.SEND)" +
            $".putExtra(android.intent.extra.STREAM, androidx.core.content.FileProvider(android.app.Activity(), com.standin.game.fileprovider, java.io.File({shot})))" +
            ".addFlags(1)", log);
    }

    [Fact]
    public void BalloonRisesAndPopsOnceIntoAToyAndAPoint()
    {
        Run("scene MainMenu", "wait 1");
        var balloon = Find("Balloon");
        var y = balloon.transform.position.y;
        // After 1 s the balloon has risen into this band. It starts muted while the audio pref is
        // not 1.
        Assert.InRange(y, -2.5f, -2f);
        Assert.True(balloon.GetComponent<AudioSource>().mute);

        PlayerPrefs.SetInt("audio", 1);
        // The second pop must do nothing: the score goes up by one, the balloon stops rising, the
        // pop sound plays unmuted, and only one toy appears.
        Run("press Balloon balloonpop", "press Balloon balloonpop", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Equal(y, balloon.transform.position.y);
        Assert.False(balloon.GetComponent<AudioSource>().mute);
        Assert.Equal("pop", balloon.GetComponent<AudioSource>().clip.name);
        Assert.Single(Clones("Toy_Car").Concat(Clones("Toy_Bear")));
        Run("wait 0.5");
        Assert.False(balloon);
    }

    [Fact]
    public void UnpoppedBalloonIsRemovedPastItsDeathHeight()
    {
        // With no pop, the balloon is gone by 19 s and no point is given.
        Run("scene MainMenu", "wait 19");
        Assert.DoesNotContain(Engine.Objects(), g => g.name == "Balloon");
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void SkySpawnsCloudsAndBalloonsThatLeaveAndOnlyCloudsInAGame()
    {
        Run("scene MainMenu", "wait 12");
        var early = Clones("Cloud").Concat(Clones("Balloon")).Concat(Clones("HotAirBalloon")).ToArray();
        // Within 12 s all three kinds of clone have spawned, more than six in all. After 40 more
        // seconds every one of them has moved off and been destroyed while spawning goes on.
        Assert.Equal(3, early.Select(g => g.name).Distinct().Count());
        Assert.True(early.Length > 6);
        Run("wait 40");
        Assert.All(early, g => Assert.False(g));
        Assert.NotEmpty(Clones("Cloud"));
        Assert.NotEmpty(Clones("Balloon"));

        Run("scene Tutorial", "wait 10");
        Assert.NotEmpty(Clones("Cloud"));
        // In the Tutorial scene clouds still spawn, but none of the balloon spawn points get a
        // child.
        Assert.Equal(0, Find("SkyBalloonSpawn1").transform.childCount + Find("SkyBalloonSpawn2").transform.childCount
            + Find("SkyHotAirBalloonSpawn1").transform.childCount);
    }

    [Fact]
    public void SpriteMovesAlongItsDirectionAtItsSpeed()
    {
        Run("scene MainMenu", "wait 0.1");
        var cloud = Clones("Cloud")[0];
        var x = cloud.transform.position.x;
        Run("wait 1");
        // A cloud moves toward negative x by its Speed each second, so after 1 s x has fallen by
        // Speed, checked to three decimals.
        Assert.Equal(x - cloud.GetComponent<AutoMove>().Speed, cloud.transform.position.x, 3);
    }

    [Fact]
    public void ToyMovesFadesOutAndIsDestroyed()
    {
        Run("scene MainMenu", "wait 0.1", "press Balloon balloonpop");
        var y = Find("Balloon").transform.position.y;
        Run("wait 1");
        var toy = Clones("Toy_Car").Concat(Clones("Toy_Bear")).Single();
        // One second after the pop, the toy has risen about 1 unit above the balloon's height and
        // is about half faded. It is destroyed within 2.1 s.
        Assert.InRange(toy.GetComponent<SpriteRenderer>().color.a, 0.45f, 0.55f);
        Assert.InRange(toy.transform.position.y - y, 0.95f, 1.05f);
        Run("wait 1.1");
        Assert.False(toy);
    }

    [Fact]
    public void SunSpinsAboutItsAxis()
    {
        Run("scene MainMenu", "wait 1");
        var up = Find("Sun").transform.up;
        // After 1 s the sun's up vector is tilted 20 degrees from vertical, and its negative x
        // shows which way it turns.
        Assert.Equal(20f, MathF.Acos(up.y) * Mathf.Rad2Deg, 1);
        Assert.True(up.x < 0f);
    }

    [Fact]
    public void FloatingBalloonBobsBetweenItsHeights()
    {
        Run("scene MainMenu");
        // Low and high start at 0, so the bob must reach below and above it. 600 frames are enough
        // to catch both extremes near -0.8 and 0.8.
        float low = 0f, high = 0f;
        for (int i = 0; i < 600; i++)
        {
            Frame();
            var y = Find("FloatingBalloon").transform.position.y;
            (low, high) = (MathF.Min(low, y), MathF.Max(high, y));
        }
        Assert.InRange(low, -0.81f, -0.79f);
        Assert.InRange(high, 0.79f, 0.81f);
    }

    [Fact]
    public void BabyLooksLeftAndRightInTurn()
    {
        // The baby shows left after 2.1 s and right after 2.1 s more, so the sprites alternate
        // about every 2 s.
        Run("scene MainMenu", "wait 2.1");
        Assert.Equal("baby_left", Get<SpriteRenderer>("Baby").sprite.name);
        Run("wait 2.1");
        Assert.Equal("baby_right", Get<SpriteRenderer>("Baby").sprite.name);
    }
}
