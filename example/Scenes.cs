// The engine's scenes, laid out in code with the objects and inspector values that the scripts'
// fields need. Art and sound are blank placeholders that only carry a name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One name ties the shader registered in the static constructor to the material that Wheel
    /// asks the factory for.
    /// </summary>
    const string MotionVectorsShader = "Hidden/Post FX/Motion Vectors";
    /// <summary>
    /// Kept across scene loads; Build disposes it for every scene but Wheel.
    /// </summary>
    static readonly MaterialFactory materials = new MaterialFactory();

    /// <summary>
    /// Runs once before the first Build, so Shader.Find knows this shader by name whenever a scene
    /// asks for it.
    /// </summary>
    static Scenes() => new Shader(MotionVectorsShader);

    /// <summary>A scene that these files don't make, such as Game, stays empty.</summary>
    public static void Build(string scene)
    {
        // Any scene but Wheel calls Dispose on the factory; loading Wheel skips it.
        if (scene != "Wheel") materials.Dispose();
        switch (scene)
        {
            case "Title": Title(); break;
            case "MainMenu": MainMenu(); break;
            case "Tutorial": Tutorial(); break;
            case "Wheel": Wheel(); break;
        }
    }

    static void Title()
    {
        // GameData sits on its own object, made before the title script.
        Obj("GameData").AddComponent<GameData>();
        var title = Obj("CompanyTitle").AddComponent<CompanyTitle>();
        title.Panel_Title = Obj("Panel_Title");
        // Each word is an Image showing a sprite named after the word, a child of Panel_Title,
        // with an Animator playing idle.
        title.FirstWord = Word("FirstWord", title.Panel_Title);
        title.SecondWord = Word("SecondWord", title.Panel_Title);
        title.ThirdWord = Word("ThirdWord", title.Panel_Title);
        title.ForthWord = Word("ForthWord", title.Panel_Title);

        title.Panel_kidProfile = Obj("Panel_kidProfile");
        title.Avatars = Avatars();
        title.PlayerAvatar = Picture("PlayerAvatar", title.Panel_kidProfile, null);
        title.NameTxt = Obj("NameTxt", title.Panel_kidProfile).AddComponent<InputField>();
        title.Age = Label("Age", title.Panel_kidProfile, "0");
        title.AgeSlider = Obj("AgeSlider", title.Panel_kidProfile).AddComponent<Slider>();
        // Wired in code where an inspector would wire it, so a change of the slider's value calls
        // UpdateAge.
        title.AgeSlider.onValueChanged.AddListener(_ => title.UpdateAge());
        title.ProfilePhoto = Obj("ProfilePhoto", title.Panel_kidProfile).AddComponent<RawImage>();
        // A blank 128 by 128 texture, named so that Show can list it.
        title.ProfilePic = new Texture2D(128, 128) { name = "ProfilePic" };

        title.Panel_Camera = Obj("Panel_Camera");
        title.CameraLive = Obj("CameraLive", title.Panel_Camera).AddComponent<RawImage>();
        // Transparent and idle, so nothing covers the title at first.
        title.Panel_fade = FadePanel(0f, FadeImage.fadestate.IDLE);
    }

    static void MainMenu()
    {
        var store = Obj("MenuStore").AddComponent<MenuStore>();
        var s = store.gameObject;
        store.Score = Label("Score", s, "0");
        store.UnLocked = Art("unlocked");
        store.Unlocked_big = Art("unlocked_big");
        store.GamePack1_Price = Label("GamePack1_Price", s, "500");
        store.GamePack2_Price = Label("GamePack2_Price", s, "500");
        store.GamePack3_Price = Label("GamePack3_Price", s, "1000");
        store.GamePack4_Price = Label("GamePack4_Price", s, "1000");
        store.Theme1_price = Label("Theme1_price", s, "1000");
        store.Theme2_Price = Label("Theme2_Price", s, "1000");
        store.Theme3_Price = Label("Theme3_Price", s, "1000");
        store.Theme4_Price = Label("Theme4_Price", s, "1000");
        store.Theme5_Price = Label("Theme5_Price", s, "1500");
        store.Theme6_Price = Label("Theme6_Price", s, "1500");
        store.Theme7_Price = Label("Theme7_Price", s, "3000");
        store.Img_Stars = Picture("Img_Stars", s, "pack_stars");
        store.Img_Flowers = Picture("Img_Flowers", s, "pack_flowers");
        store.Img_Fruits = Picture("Img_Fruits", s, "pack_fruits");
        store.Img_Animals = Picture("Img_Animals", s, "pack_animals");
        store.Img_Christmas = Picture("Img_Christmas", s, "pack_christmas");
        store.PopMessage = Obj("PopMessage", s);
        store.PopupMsg_txt = Label("PopupMsg_txt", store.PopMessage, "");
        // The popup, and below it the parental gate, start hidden; "press PopMessage SetActive
        // true" or the store's own code shows them.
        store.PopMessage.SetActive(false);
        store.ParentalGate = Obj("ParentalGate", s);
        var gate = store.ParentalGate.AddComponent<ParentalGate>();
        // Code_Field is an InputField, so "set Code_Field 1234" types into it; Code is the Text
        // beside it.
        gate.Code_Field = Obj("Code_Field", store.ParentalGate).AddComponent<InputField>();
        gate.Code = Label("Code", store.ParentalGate, "");
        store.ParentalGate.SetActive(false);

        // The menu's sky runs with isGame false.
        Sky(false);

        var ui = Obj("UImanager").AddComponent<UImanager>();
        (ui.pause_green, ui.pause_red, ui.audio_green, ui.audio_red) = (Art("pause_green"), Art("pause_red"), Art("audio_green"), Art("audio_red"));
        ui.pausebtn = Picture("pausebtn", ui.gameObject, "pause_green");
        ui.audiobtn = Picture("audiobtn", ui.gameObject, "audio_green");
        ui.audio_bg = Music(ui.gameObject);
        // Credits start fully transparent with an idle fade, and UImanager is given the object,
        // not the Image.
        var credits = Picture("Credits", ui.gameObject, "credits", 0f);
        Fade(credits, FadeImage.fadestate.IDLE);
        ui.creditscreen = credits.gameObject;

        var watch = Obj("BabyWatch").AddComponent<babywatch>();
        (watch.babyright, watch.babyleft, watch.watchtime) = (Art("baby_right"), Art("baby_left"), 2f);
        // The baby starts with the right-facing art at (-1, -4); babywatch holds both art sprites
        // and a watchtime of 2.
        watch.baby = Sprite("Baby", "baby_right", -1f, -4f).gameObject;

        Sprite("FloatingBalloon", "floating_balloon", 1.5f, 0f).gameObject.AddComponent<FloatingBalloon>().Floatrange = new Vector2(-1f, 1f);
        // The sun turns about the z axis, the one facing the camera, at a speed of 20.
        var sun = Sprite("Sun", "sun", -1.5f, 4f).gameObject.AddComponent<AutoRotate>();
        (sun.Axis, sun.Speed) = (new Vector3(0, 0, 1), 20f);

        var pop = Sprite("Balloon", "balloon", 0f, -3f).gameObject.AddComponent<balloon>();
        // The balloon starts in the state its animation_idle names, and has its own AudioSource
        // for the pop clip.
        pop.gameObject.AddComponent<Animator>().Play("idle");
        pop.gameObject.AddComponent<AudioSource>();
        (pop.dolls, pop.deathheight, pop.speedrange) = (Toys(), 6f, new Vector2(0.5f, 1f));
        (pop.animation_idle, pop.animation_blast, pop.popeffect) = ("idle", "blast", new AudioClip { name = "pop" });
    }

    static void Tutorial()
    {
        // Camera.main looks for the MainCamera tag on an active object, so the tag is what lets
        // taps and Show use this camera. With orthographicSize 5 on a 720 by 1280 screen, the view
        // spans y from -5 to 5 and x from -2.8125 to 2.8125, so a tap at (360, 640) points at the
        // world origin.
        var cam = Obj("Main Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 5f;

        var t = Obj("Tutorial").AddComponent<Tutorial>();
        var g = t.gameObject;
        (t.Toys, t.Smilie, t.Sadie) = (Toys(), Fader("Smilie"), Fader("Sadie"));
        t.Pack_Elements = new List<Sprite> { Art("Apple"), Art("Ball"), Art("Cat") };
        t.Avatars = Avatars();
        (t.Audio_On, t.Audio_Off, t.Heart_Empty) = (Art("audio_on"), Art("audio_off"), Art("heart_empty"));

        t.Panel_Hud = Obj("Panel_Hud", g);
        // Hearts are named Heart1 to Heart3, and all show the full heart art; Heart_Empty is the
        // other sprite.
        t.Hearts = Enumerable.Range(1, 3).Select(i => Picture($"Heart{i}", t.Panel_Hud, "heart")).ToList();
        t.Hud_Target = Picture("Hud_Target", t.Panel_Hud, null);
        t.Hud_score = Label("Hud_score", t.Panel_Hud, "0");
        t.Panel_Pause = Obj("Panel_Pause", g);
        t.Pause_Btn_Audio = Picture("Pause_Btn_Audio", t.Panel_Pause, null);
        t.Panel_Complete = Obj("Panel_Complete", g);
        t.GameComplete_ProfilePic = Picture("GameComplete_ProfilePic", t.Panel_Complete, null);
        t.Panel_GameOver = Obj("Panel_GameOver", g);
        t.GameOver_ProfilePic = Picture("GameOver_ProfilePic", t.Panel_GameOver, null);
        // The pause, complete and game-over panels start hidden.
        foreach (var panel in new[] { t.Panel_Pause, t.Panel_Complete, t.Panel_GameOver }) panel.SetActive(false);
        // The red overlay starts at alpha 0.
        t.RedEye = Picture("RedEye", g, "red", 0f);
        t.Tutorial_title = Label("Tutorial_title", g, "Tutorial");
        // Starts fully opaque black in the FADE_OUT state.
        t.Panel_fade = FadePanel(1f, FadeImage.fadestate.FADE_OUT);

        // Spawn points at y -6 and -6.5 lie below the view's bottom edge at -5, and the exit at y
        // 6 lies above its top at 5. Their x values of ±2 and ±1.2 fall inside the ±2.8125
        // half-width.
        t.BalloonSpawns = Points("BalloonSpawn", g, (-2f, -6f), (0f, -6f), (2f, -6f));
        t.HotAirBalloonSpawns = Points("HotAirBalloonSpawn", g, (-1.2f, -6.5f), (1.2f, -6.5f));
        t.BalloonExit = Points("BalloonExit", g, (0f, 6f))[0];
        (t.Balloons, t.HotAirBalloons) = (new List<GameObject> { Balloon() }, new List<GameObject> { HotAirBalloon() });
        (t.BalloonSpeed_Min, t.BalloonSpeed_Max) = (new Vector2(1f, 1.5f), new Vector2(2f, 3f));
        (t.HotAirBalloonSpeed_Min, t.HotAirBalloonSpeed_Max) = (new Vector2(0.8f, 1.2f), new Vector2(1.5f, 2.5f));
        (t.BalloonSpawn_MaxTime, t.BalloonSpawn_MinTime) = (new Vector2(1.5f, 2.5f), new Vector2(0.5f, 1f));
        (t.HotAirBalloonSpawn_MaxTime, t.HotAirBalloonSpawn_MinTime) = (new Vector2(2f, 3f), new Vector2(1f, 1.5f));
        t.Level_Up_Time = 10f;
        (t.AS_Music, t.AS_Sfx, t.BalloonPopSfx) = (Music(g), Obj("Sfx", g).AddComponent<AudioSource>(), new AudioClip { name = "pop" });

        // The tutorial's sky runs with isGame true.
        Sky(true);
    }

    static void Wheel()
    {
        var wheel = Obj("Wheel").AddComponent<ExampleWheelController>();
        // The Rigidbody is what takes the wheel's torque; Show reports its angular velocity.
        wheel.gameObject.AddComponent<Rigidbody>();
        wheel.acceleration = 20f;
        wheel.motionVectorRenderer = Obj("MotionVectors").AddComponent<Renderer>();
        // The material comes from the factory under the shader's name, and Show reads its
        // _MotionAmount.
        wheel.motionVectorRenderer.material = materials.Get(MotionVectorsShader);
    }

    /// <summary>Clouds drift left; balloons and hot-air balloons rise, unless isGame.</summary>
    static void Sky(bool isGame)
    {
        var fx = Obj("EnvironmentEffects").AddComponent<EnvironmentEffects>();
        var g = fx.gameObject;
        fx.IsGame = isGame;
        // Clouds spawn at x 4 and leave at x -4, outside the view's ±2.8125 half-width. The Cloud
        // prefab's AutoMove direction of (-1, 0, 0) carries them left.
        fx.CloudSpawns = Points("CloudSpawn", g, (4f, 2f), (4f, 3.5f));
        fx.BalloonSpawns = Points("SkyBalloonSpawn", g, (-2.5f, -6f), (2.5f, -6f));
        fx.HotAirBalloonSpawns = Points("SkyHotAirBalloonSpawn", g, (0f, -6.5f));
        fx.CloudExit = Points("CloudExit", g, (-4f, 0f))[0];
        fx.BalloonExit = Points("SkyBalloonExit", g, (0f, 6f))[0];
        fx.Clouds = new List<GameObject> { Mover("Cloud", new Vector3(-1, 0, 0)) };
        (fx.Balloons, fx.HotAirBalloons) = (new List<GameObject> { Balloon() }, new List<GameObject> { HotAirBalloon() });
        (fx.CloudSpeed, fx.BalloonSpeed, fx.HotAirBalloonSpeed) = (new Vector2(0.3f, 0.6f), new Vector2(0.8f, 1.2f), new Vector2(0.5f, 0.8f));
        (fx.CloudSpawnTime, fx.BalloonSpawnTime, fx.HotAirBalloonSpawnTime) = (new Vector2(4f, 6f), new Vector2(2f, 3f), new Vector2(4f, 6f));
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        // With worldPositionStays false and localPosition set next, x and y are offsets from the
        // parent; z is always 0.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Sprite Art(string name) => new Sprite { name = name };
    static List<Sprite> Avatars() => Enumerable.Range(0, 4).Select(i => Art($"avatar{i}")).ToList();

    /// <summary>
    /// Names count from 1 and positions are local to the parent: Points("CloudSpawn", g, (4f, 2f),
    /// (4f, 3.5f)) gives CloudSpawn1 at (4, 2) and CloudSpawn2 at (4, 3.5).
    /// </summary>
    static List<Transform> Points(string name, GameObject parent, params (float x, float y)[] at) =>
        at.Select((p, i) => Obj($"{name}{i + 1}", parent, p.x, p.y).transform).ToList();

    static SpriteRenderer Sprite(string name, string art, float x, float y, GameObject parent = null)
    {
        var r = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
        // A null art leaves the renderer without a sprite, as with the hot-air balloon's banner
        // Picture.
        r.sprite = art == null ? null : Art(art);
        return r;
    }

    static Image Picture(string name, GameObject parent, string art, float alpha = 1f)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        image.sprite = art == null ? null : Art(art);
        // A white tint keeps the art's own colors; alpha 0 makes an image that starts invisible.
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Word(string name, GameObject panel)
    {
        var word = Picture(name, panel, name).gameObject;
        word.AddComponent<Animator>().Play("idle");
        return word;
    }

    static AudioSource Music(GameObject parent)
    {
        var music = Obj("Music", parent).AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "music" };
        // Started at build, so the music is already playing when the scene's scripts first run.
        music.Play();
        return music;
    }

    /// <summary>FadeImage's speed is alpha per frame.</summary>
    static void Fade(Image image, FadeImage.fadestate state)
    {
        // At 0.05 alpha a frame, a full fade between 0 and 1 takes 20 frames, a third of a second
        // at 60 frames a second.
        var fade = image.gameObject.AddComponent<FadeImage>();
        (fade.speed, fade.current_state) = (0.05f, state);
    }

    static GameObject FadePanel(float alpha, FadeImage.fadestate state)
    {
        var panel = Picture("Panel_fade", null, "black", alpha);
        // Picture tints white; this line turns the panel black at the same alpha.
        panel.color = new Color(0, 0, 0, alpha);
        Fade(panel, state);
        return panel.gameObject;
    }

    /// <summary>A prefab: copied by the scripts, never run itself.</summary>
    static GameObject Prefab(string name) => Engine.Prefab(Sprite(name, name.ToLowerInvariant(), 0f, 0f).gameObject);

    static GameObject Mover(string name, Vector3 direction)
    {
        var go = Prefab(name);
        go.AddComponent<AutoMove>().Direction = direction;
        return go;
    }

    static GameObject Fader(string name)
    {
        var go = Prefab(name);
        var fade = go.AddComponent<AutoMoveFade>();
        (fade.Direction, fade.Speed, fade.FadeSpeed) = (new Vector3(0, 1, 0), 1f, 0.5f);
        return go;
    }

    /// <summary>
    /// Builds new prefabs on each call, so each caller gets its own toy list.
    /// </summary>
    static List<GameObject> Toys() => new List<GameObject> { Fader("Toy_Car"), Fader("Toy_Bear") };

    static GameObject Balloon()
    {
        var go = Mover("Balloon", new Vector3(0, 1, 0));
        // The tag tells ordinary balloons from hot-air ones. The 1 by 1.2 box collider is what a
        // tap's raycast hits.
        go.tag = "balloon";
        go.AddComponent<BoxCollider>().size = new Vector3(1f, 1.2f, 1f);
        go.AddComponent<Animator>().Play("idle");
        return go;
    }

    /// <summary>Child 0 is the banner, whose child 0 shows the picture; child 2 marks the target.</summary>
    static GameObject HotAirBalloon()
    {
        var go = Mover("HotAirBalloon", new Vector3(0, 1, 0));
        go.tag = "hotairballon";
        go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 2f, 1f);
        go.AddComponent<Animator>().Play("idle");
        // Identity carries the banner picture's Pack_Elements index.
        go.AddComponent<Identity>();
        // Children are made in this order, so Banner is child 0, Basket child 1 and TargetMarker
        // child 2; adding a child before TargetMarker shifts these indices.
        var banner = Obj("Banner", go, 0f, -0.4f);
        Sprite("Picture", null, 0f, 0f, banner);
        // The banner, and below it the target marker, start hidden.
        banner.SetActive(false);
        Sprite("Basket", "basket", 0f, -1f, go);
        Sprite("TargetMarker", "target_marker", 0f, 1.3f, go).gameObject.SetActive(false);
        return go;
    }
}
