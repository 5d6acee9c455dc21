/*
 * Tests of the Tutorial scene: scoring from taps, hearts and game over, pause and focus handling,
 * target progression to completion, level-up speeds and the fade panel. Target is the index of the
 * HUD's target sprite in Pack_Elements. HotAir sorts hot-air balloons by whether their Identity ID
 * equals that index. TapOn runs frames until such a balloon can be hit and then sends a "tap"
 * command at its screen point, so the game's own input path does the popping. Start loads the
 * scene and turns Audio on before the first frames run.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : Play
{
    /// <summary>
    /// FindIndex gives -1 when the HUD sprite is not in Pack_Elements.
    /// </summary>
    static int Target => Get<Tutorial>("Tutorial").Pack_Elements.FindIndex(p => p == Get<Image>("Hud_Target").sprite);
    static bool HotAir(GameObject g, bool target) => g.tag == "hotairballon" && (g.GetComponent<Identity>().ID == Target) == target;

    /// <summary>Waits for an object that matches to rise into view with nothing in front of it, and taps it.</summary>
    static GameObject TapOn(Func<GameObject, bool> match)
    {
        // Frame() sits in the loop's increment, so the first scan sees the current state, and the
        // search gives up after 3600 frames with a TimeoutException.
        for (int frames = 0; frames < 60 * 60; frames++, Frame())
            foreach (var g in Engine.Objects().Where(g => g.activeInHierarchy && match(g)))
            {
                var at = Camera.main.WorldToScreenPoint(g.transform.position);
                // An object counts only once it is more than 100 pixels above the bottom edge and
                // is the first collider that a ray through its screen point hits, so a tap is not
                // caught by something in front of it.
                if (at.y > 100f && Physics.Raycast(Camera.main.ScreenPointToRay(at), out var hit) && hit.collider.gameObject == g)
                {
                    // Invariant formatting keeps a dot as the decimal separator in the command,
                    // whatever the current culture.
                    Run(FormattableString.Invariant($"tap {at.x} {at.y}"));
                    return g;
                }
            }
        throw new TimeoutException("nothing to tap");
    }

    Tutorial Start()
    {
        Run("scene Tutorial");
        // Audio is set after the load and before the wait, so each test starts with sound on. The
        // ToggleAudio check relies on this, since it expects 0 after one toggle.
        PlayerPrefs.SetInt("Audio", 1);
        Run("wait 0.1");
        return Get<Tutorial>("Tutorial");
    }

    [Fact]
    public void TapsPopBalloonsScoreTargetsAndCostHeartsOnWrongPictures()
    {
        Start();
        // The first pop scores 1, disables the collider so the balloon can't be popped twice,
        // plays "blast", and spawns one Smilie and one toy.
        var balloon = TapOn(g => g.tag == "balloon");
        Assert.Equal("1", Get<Text>("Hud_score").text);
        Assert.False(balloon.GetComponent<BoxCollider>().enabled);
        Assert.True(balloon.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("blast"));
        Assert.Single(Clones("Smilie"));
        Assert.Single(Clones("Toy_Car").Concat(Clones("Toy_Bear")));

        var score = int.Parse(Get<Text>("Hud_score").text);
        // A target hot-air balloon adds 5 to the score and moves the target on to the "Ball"
        // sprite.
        TapOn(g => HotAir(g, true));
        Assert.Equal((score + 5).ToString(), Get<Text>("Hud_score").text);
        Assert.Equal("Ball", Get<Image>("Hud_Target").sprite.name);

        // A wrong hot-air balloon empties the last heart, shows RedEye almost opaque and spawns a
        // Sadie. One second later RedEye is at about half alpha.
        TapOn(g => HotAir(g, false));
        Assert.Equal(new[] { "heart", "heart", "heart_empty" }, new[] { "Heart1", "Heart2", "Heart3" }.Select(h => Get<Image>(h).sprite.name));
        Assert.True(Get<Image>("RedEye").color.a > 0.95f);
        Assert.Single(Clones("Sadie"));
        Run("wait 1");
        Assert.InRange(Get<Image>("RedEye").color.a, 0.45f, 0.55f);
    }

    [Fact]
    public void PauseAudioFocusAndMenuButtons()
    {
        var tutorial = Start();
        // Escape pauses play: timeScale goes to 0, the Pause panel replaces the HUD, and the music
        // stops.
        Run("wait 0.4", "key Escape");
        Assert.Equal((0f, Tutorial.TutorialState.PAUSE), (Time.timeScale, tutorial.GetState()));
        Assert.True(Find("Panel_Pause").activeSelf);
        Assert.False(Find("Panel_Hud").activeSelf);
        Assert.False(Get<AudioSource>("Music").isPlaying);

        Run("press Tutorial ToggleAudio");
        Assert.Equal((0, true, true, "audio_off"), (PlayerPrefs.GetInt("Audio"), Get<AudioSource>("Music").mute,
            Get<AudioSource>("Sfx").mute, Get<Image>("Pause_Btn_Audio").sprite.name));
        Run("press Tutorial OnPlay");
        Assert.Equal((1f, Tutorial.TutorialState.PLAY), (Time.timeScale, tutorial.GetState()));
        Assert.True(Find("Panel_Hud").activeSelf);
        Assert.True(Get<AudioSource>("Music").isPlaying);

        // Going to the background pauses a running game, and regaining focus resumes it.
        Run("background");
        Assert.Equal((0f, Tutorial.TutorialState.PAUSE), (Time.timeScale, tutorial.GetState()));
        Run("focus");
        Assert.Equal((1f, Tutorial.TutorialState.PLAY), (Time.timeScale, tutorial.GetState()));

        // Restart reloads the scene between 0.2 s and 0.5 s. The old Tutorial still exists at 0.2
        // s and compares false once destroyed. The new scene's music is muted because Audio was
        // saved as 0.
        Run("press Tutorial OnRestart", "wait 0.2");
        Assert.True(tutorial);
        Run("wait 0.3");
        Assert.Equal("Tutorial", Scene);
        Assert.False(tutorial);
        Assert.True(Get<AudioSource>("Music").mute);

        // A pause made with Escape survives a background and focus round trip.
        Run("key Escape", "background", "focus");
        Assert.Equal((0f, Tutorial.TutorialState.PAUSE), (Time.timeScale, Get<Tutorial>("Tutorial").GetState()));
        Assert.True(Find("Panel_Pause").activeSelf);
        // OnQuit still reaches MainMenu with timeScale 1 even though Escape, OnPlay and focus
        // arrive before the load.
        Run("press Tutorial OnQuit", "key Escape", "press Tutorial OnPlay", "focus", "wait 0.5");
        Assert.Equal(("MainMenu", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void HeartsEmptyFromTheLastAndTheLastHeartEndsTheGame()
    {
        var tutorial = Start();
        TapOn(g => HotAir(g, false));
        TapOn(g => HotAir(g, false));
        // Hearts empty from Heart3 down, and play goes on while any heart is left.
        Assert.Equal(new[] { "heart", "heart_empty", "heart_empty" }, new[] { "Heart1", "Heart2", "Heart3" }.Select(h => Get<Image>(h).sprite.name));
        Assert.Equal(Tutorial.TutorialState.PLAY, tutorial.GetState());

        TapOn(g => HotAir(g, false));
        Assert.Equal("heart_empty", Get<Image>("Heart1").sprite.name);
        Assert.Equal(Tutorial.TutorialState.GAMEOVER, tutorial.GetState());
        Assert.True(Find("Panel_GameOver").activeSelf);
        Assert.False(Find("Panel_Hud").activeSelf);
        // Once in GAMEOVER, Escape and focus changes neither change the state nor open the Pause
        // panel.
        Run("key Escape", "background", "focus");
        Assert.Equal(Tutorial.TutorialState.GAMEOVER, tutorial.GetState());
        Assert.False(Find("Panel_Pause").activeSelf);
    }

    [Fact]
    public void TargetsStepOnAndPassingTheLastCompletesTheTutorial()
    {
        var tutorial = Start();
        // Frames run until two TargetMarker objects are active, or 3600 frames pass.
        for (int frames = 0; frames < 3600 && Engine.Objects().Count(g => g.name == "TargetMarker" && g.activeSelf) < 2; frames++) Frame();
        TapOn(g => HotAir(g, true));
        // After the first target is hit, the index moves to 1, and within 0.2 s every active
        // marker sits on a balloon with ID 1.
        Assert.Equal(1, Target);
        Run("wait 0.2");
        Assert.All(Engine.Objects().Where(g => g.name == "TargetMarker" && g.activeSelf),
            marker => Assert.Equal(1, marker.transform.parent.GetComponent<Identity>().ID));
        TapOn(g => HotAir(g, true));
        Assert.Equal(Tutorial.TutorialState.PLAY, tutorial.GetState());

        // Clearing the report list lets Single check that completion reports exactly one
        // achievement, at 100.
        Social.reported.Clear();
        TapOn(g => HotAir(g, true));
        // The third target ends the tutorial: the state goes to NONE, the Complete panel shows,
        // and TutorialComplete and Achievement1 are set to 1.
        Assert.Equal(Tutorial.TutorialState.NONE, tutorial.GetState());
        Assert.True(Find("Panel_Complete").activeSelf);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("TutorialComplete"), PlayerPrefs.GetInt("Achievement1")));
        Assert.Equal((GPGSIds.achievement_complete_tutorial, 100.0), Social.reported.Single());

        Run("press Tutorial OnContinuetoGame", "wait 0.5");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void LevelUpsRaiseBalloonSpeedsUpToTheirBoundsAndTopBalloonsGo()
    {
        var tutorial = Start();
        // A 0.05 s level-up time gives many level-ups in 20 s. Every speed must then lie within
        // its Max x..y bounds, with a small margin for float steps.
        tutorial.Level_Up_Time = 0.05f;
        Run("wait 20");
        var speeds = Engine.Objects().Where(g => g.tag == "balloon").Select(g => g.GetComponent<AutoMove>().Speed).ToList();
        Assert.NotEmpty(speeds);
        Assert.All(speeds, s => Assert.InRange(s, tutorial.BalloonSpeed_Max.x - 0.01f, tutorial.BalloonSpeed_Max.y + 0.1f));
        var hotAir = Engine.Objects().Where(g => g.tag == "hotairballon").Select(g => g.GetComponent<AutoMove>().Speed);
        Assert.All(hotAir, s => Assert.InRange(s, tutorial.HotAirBalloonSpeed_Max.x - 0.01f, tutorial.HotAirBalloonSpeed_Max.y + 0.1f));
        // No balloon is left at y 7 or higher after this much play.
        Assert.All(Engine.Objects().Where(g => g.tag == "balloon"), g => Assert.True(g.transform.position.y < 7f));
    }

    [Fact]
    public void ScreenFadesOutAtStartThenFadesInHoldsAndGoesOn()
    {
        Start();
        var fade = Get<FadeImage>("Panel_fade");
        // Just after start the panel is partway through its fade-out, and it is idle by 0.4 s.
        Assert.Equal(FadeImage.fadestate.FADE_OUT, fade.current_state);
        Assert.InRange(Get<Image>("Panel_fade").color.a, 0.01f, 0.99f);
        Run("wait 0.3");
        Assert.Equal(FadeImage.fadestate.IDLE, fade.current_state);

        // Traced from here: at 0.6 s it is still FADE_IN and fully opaque, at 0.9 s it has moved
        // to FADE_OUT, and at 1.3 s it is idle again.
        fade.setstate(FadeImage.fadestate.FADE_IN, 0.5f, FadeImage.fadestate.FADE_OUT);
        Run("wait 0.6");
        Assert.Equal(FadeImage.fadestate.FADE_IN, fade.current_state);
        Assert.True(Get<Image>("Panel_fade").color.a >= 1f);
        Run("wait 0.3");
        Assert.Equal(FadeImage.fadestate.FADE_OUT, fade.current_state);
        Run("wait 0.4");
        Assert.Equal(FadeImage.fadestate.IDLE, fade.current_state);
    }
}
