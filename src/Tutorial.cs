/*
 * Runs the balloon-popping tutorial level as a state machine driven from Update. In PLAY it turns
 * clicks into raycast hits, spawns plain and hot-air balloons on random timers, culls those past
 * BalloonExit and steps difficulty up over time. Plain balloons only add score. Each hot-air
 * balloon shows one Pack_Elements sprite: popping the current target advances it, and popping any
 * other costs a heart. Clearing every target calls Complete and losing every heart calls GameOver.
 * Restart, quit and continue start a fade on Panel_fade, and Update loads the next scene once that
 * fade reports IDLE.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Tutorial : MonoBehaviour {

    /// <summary>
    /// Only PLAY takes input and spawns. COMPLETE, RESTART and QUIT wait on the fade, GAMEOVER
    /// keeps its panel shown, and PAUSE and NONE do nothing in Update.
    /// </summary>
    public enum  TutorialState
    {
        PLAY,
        PAUSE,
        COMPLETE,
        RESTART,
        QUIT,
        GAMEOVER,
        NONE
    };
    /// <summary>
    /// A random one of these spawns where a plain balloon pops and is destroyed 10 seconds later.
    /// </summary>
    public List<GameObject> Toys;
    /// <summary>
    /// The ordered target sequence: _target_id walks it from index 0, and hot-air balloon IDs index
    /// into it.
    /// </summary>
    public List<Sprite> Pack_Elements;
    /// <summary>
    /// Hearts are emptied from the last index down, so their count is how many wrong pops end the
    /// tutorial.
    /// </summary>
    public List<Image> Hearts;
    public List<Sprite> Avatars;
    public GameObject Smilie;

    public GameObject Sadie;

    public GameObject Panel_Hud;
    public GameObject Panel_Pause;
    public GameObject Panel_Complete;
    public GameObject Panel_fade;
    public GameObject Panel_GameOver;

    public Sprite Audio_On;
    public Sprite Audio_Off;
    public Sprite Heart_Empty;

    public Image Hud_Target;
    public Image Pause_Btn_Audio;
    public Image RedEye;
    public Image GameOver_ProfilePic;
    public Image GameComplete_ProfilePic;

    public Text Hud_score;
    public Text Tutorial_title;

    public List<Transform> BalloonSpawns;
    public List<Transform> HotAirBalloonSpawns;
    public Transform BalloonExit;
 
    public List<GameObject> Balloons;
    /// <summary>
    /// Hot-air prefabs need AutoMove, Identity and at least three children: child 0 is the banner,
    /// its child 0 holds the SpriteRenderer, and child 2 is the target marker.
    /// </summary>
    public List<GameObject> HotAirBalloons;

    /// <summary>
    /// Each speed and spawn-time Vector2 is a range, with x passed to Random.Range as the lower
    /// bound and y as the upper.
    /// </summary>
    public Vector2 BalloonSpeed_Min;
    public Vector2 BalloonSpeed_Max;
    public Vector2 HotAirBalloonSpeed_Min;
    public Vector2 HotAirBalloonSpeed_Max;

    /// <summary>
    /// Spawn gaps start at the MaxTime ranges and shrink toward the MinTime ones at each difficulty
    /// step.
    /// </summary>
    public Vector2 BalloonSpawn_MaxTime;
    public Vector2 BalloonSpawn_MinTime;
    public Vector2 HotAirBalloonSpawn_MaxTime;
    public Vector2 HotAirBalloonSpawn_MinTime;


    /// <summary>
    /// Seconds of play between difficulty steps.
    /// </summary>
    public float Level_Up_Time;

    public AudioSource AS_Music;
    public AudioSource AS_Sfx;
    public AudioClip BalloonPopSfx;

    TutorialState _state;

    int _score;
    /// <summary>
    /// Index into Pack_Elements of the element that must be popped next.
    /// </summary>
    int _target_id;
    /// <summary>
    /// Hot-air balloons spawned since the last one that was forced to show the target.
    /// </summary>
    int _hotairballoncount;
    /// <summary>
    /// Hearts left, which is also the index just past the last full heart.
    /// </summary>
    int _hearts_count;

    float _timetospawn_balloon;
    float _timetospawn_hotairballoon;
    float _timeto_levelup;

    Vector2 _balloonSpeed;
    Vector2 _hotairballoonSpeed;
    Vector2 _balloonSpawnTime;
    Vector2 _hotairballoonSpawnTime;

    /// <summary>
    /// Live balloons of both kinds, used to hide target markers and to cull balloons past
    /// BalloonExit.
    /// </summary>
    List<GameObject> _spawnedballoons;

    void Start()
    {
        // Time.timeScale is global and survives scene loads, so any pause carried over from
        // another scene is cleared.
        Time.timeScale = 1;
        _hotairballoncount = 0;
        _hearts_count = Hearts.Count;
        _score = 0;
        _target_id = 0;
        _balloonSpeed = BalloonSpeed_Min;
        _hotairballoonSpeed = HotAirBalloonSpeed_Min;
        _balloonSpawnTime = BalloonSpawn_MaxTime;
        _hotairballoonSpawnTime = HotAirBalloonSpawn_MaxTime;
        // Zeroed timers make the first balloon and the first hot-air balloon spawn on the first
        // PLAY frame.
        _timetospawn_balloon = 0.0f;
        _timetospawn_hotairballoon = 0.0f;
        _timeto_levelup = 0.0f;
        _spawnedballoons = new List<GameObject>();
        _state = TutorialState.PLAY;

        Hud_score.text = _score.ToString();
        Hud_Target.sprite = Pack_Elements[_target_id];
       
        Panel_Hud.SetActive(true);

        GameOver_ProfilePic.sprite = Avatars[UnityEngine.Random.Range(0, Avatars.Count)];
        GameComplete_ProfilePic.sprite = Avatars[UnityEngine.Random.Range(0, Avatars.Count)];
        // GetInt returns 0 for a missing key, so audio starts muted until ToggleAudio stores 1.
        if (PlayerPrefs.GetInt("Audio") == 0)
        {
            Pause_Btn_Audio.sprite = Audio_Off;
            AS_Music.mute = true;
            AS_Sfx.mute = true;
        }
        else
        {
            Pause_Btn_Audio.sprite = Audio_On;
            AS_Music.mute = false;
            AS_Sfx.mute = false;
        }
    }

    void UpdateTarget()
    {

        // Child 2 marks the current target, so markers are hidden before the target moves on and
        // they stop matching.
        foreach (GameObject b in _spawnedballoons) {
            if (b.transform.childCount > 2 && b.transform.GetChild(2).gameObject.activeSelf)
            {
                    b.transform.GetChild(2).gameObject.SetActive(false);
            }
        }

        _target_id++;

        // Running past the last element means every target was popped: with 5 elements, the fifth
        // correct pop makes the index 5 and calls Complete.
        if (_target_id < Pack_Elements.Count)
        {
            Hud_Target.sprite = Pack_Elements[_target_id];
        }

        else
        {
            Complete();
        }
    }
    void ChecktheHit(GameObject obj)
    {
        // The tags must match the prefabs' tags exactly; any other object hit by the ray is
        // ignored.
        switch(obj.tag)
        {
        case "balloon":

                AS_Sfx.clip = BalloonPopSfx;
                AS_Sfx.Play();
            
            // Disabling the collider stops a second hit landing while the blast animation plays
            // before the delayed Destroy.
            obj.GetComponent<BoxCollider>().enabled = false;

            obj.GetComponent<Animator>().Play("blast");

            Destroy(Instantiate(Toys[UnityEngine.Random.Range(0, Toys.Count)], obj.transform.position, Quaternion.identity), 10.0f);

            _score++;

            Destroy(Instantiate(Smilie, obj.transform.position, Quaternion.identity), 3.0f);

            // The balloon leaves the list at once, so UpdateTarget and the exit check skip it
            // while it is still being destroyed.
            _spawnedballoons.Remove(obj);

            Destroy(obj, 0.5f);

            break;
        case "hotairballon":

                AS_Sfx.clip = BalloonPopSfx;
                AS_Sfx.Play();

                obj.GetComponent<BoxCollider>().enabled = false;

                // SetSpriteOnBanner set this ID to the element shown on the balloon.
                if ( obj.GetComponent<Identity>().ID == _target_id )
                {
                    _score += 5;
                    Destroy(Instantiate(Smilie, obj.transform.position, Quaternion.identity), 3.0f);
                    _spawnedballoons.Remove(obj);
                    Destroy(obj, 0.1f);
                    UpdateTarget();
                }
                else
                {
                    // The count drops before it is used as an index: with 3 hearts, the first miss
                    // empties Hearts[2] and the third empties Hearts[0], which brings the count to
                    // 0.
                    _hearts_count--;
                    Hearts[_hearts_count].sprite = Heart_Empty;
                    // Sets the red overlay to full alpha; FixedUpdate then fades it out.
                    RedEye.color = new Color(RedEye.color.r, RedEye.color.g, RedEye.color.b, 1.0f);
                    Destroy(Instantiate(Sadie, obj.transform.position, Quaternion.identity), 3.0f);
                    _spawnedballoons.Remove(obj);
                    Destroy(obj, 0.1f);

                    if (_hearts_count < 1)
                        GameOver();
                }

                break;
        }
    }

    void FixedUpdate()
    {
        // Both fades lower alpha by 0.01 per fixed step, about 100 steps from full alpha, and
        // fixed steps do not run while timeScale is 0.
        if (Tutorial_title.color.a > 0)
       {
             Tutorial_title.color = new Color(Tutorial_title.color.r, Tutorial_title.color.g, Tutorial_title.color.b, Tutorial_title.color.a - 0.01f);
       }

        if (RedEye.color.a > 0)
        {
            RedEye.color = new Color(RedEye.color.r, RedEye.color.g, RedEye.color.b, RedEye.color.a - 0.01f);
        }
    }

    void SetSpriteOnBanner(GameObject obj)
    {
            _hotairballoncount++;
            // This starting value is overwritten by the random pick below.
            int number_to_spawn = 90;
            int number_of_hot_balloon_till_target = 3;
           
            // The int overload of Random.Range excludes its maximum, so the result is always a
            // valid element index.
            number_to_spawn = UnityEngine.Random.Range(0,Pack_Elements.Count);

            // Every fourth hot-air balloon shows the target: counts 1 to 3 keep the random pick,
            // and count 4 forces _target_id and resets the count to 0.
            if (_hotairballoncount > number_of_hot_balloon_till_target)
            {
                //Spawn target right away

                number_to_spawn = _target_id;

                 _hotairballoncount = 0;
            }
                
        obj.transform.GetChild(0).gameObject.SetActive(true);

        obj.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = Pack_Elements[number_to_spawn];

        // A random pick that happens to equal the target gets the marker too.
        if (number_to_spawn == _target_id)
            obj.transform.GetChild(2).gameObject.SetActive(true);

        obj.GetComponent<Identity>().ID = number_to_spawn;
        
    }
    void Update()
    {
        switch (_state)
        {
            case TutorialState.PLAY:

                if (_state == TutorialState.PLAY)
                {
                    // A left click casts a ray from the main camera through the cursor, and the
                    // first collider hit is checked.
                    if (Input.GetMouseButtonDown(0))
                    {
                    
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                        if (Physics.Raycast(ray, out hit))
                        {
                            ChecktheHit(hit.collider.gameObject);
                        }
                    }
                }
               
            Hud_score.text = _score.ToString();

            _timetospawn_hotairballoon -= Time.deltaTime;
            if( _timetospawn_hotairballoon < 0)
            {
                    // The float overload of Random.Range includes both bounds, so the next gap
                    // lies between x and y seconds.
                    _timetospawn_hotairballoon = UnityEngine.Random.Range(_hotairballoonSpawnTime.x, _hotairballoonSpawnTime.y);

                    // Passing a spawn point as the parent makes the new balloon its child, placed
                    // relative to that point.
                    GameObject tmpballoon = Instantiate(HotAirBalloons[UnityEngine.Random.Range(0, HotAirBalloons.Count)], HotAirBalloonSpawns[UnityEngine.Random.Range(0, HotAirBalloonSpawns.Count)]);

                        tmpballoon.GetComponent<AutoMove>().Speed = UnityEngine.Random.Range(_hotairballoonSpeed.x, _hotairballoonSpeed.y);

                        _spawnedballoons.Add(tmpballoon);


                        SetSpriteOnBanner(tmpballoon);
            }

            _timetospawn_balloon -= Time.deltaTime;
            if (_timetospawn_balloon < 0)
            {
                _timetospawn_balloon = UnityEngine.Random.Range(_balloonSpawnTime.x, _balloonSpawnTime.y);

                    GameObject tmpballoon = Instantiate(Balloons[UnityEngine.Random.Range(0, Balloons.Count)], BalloonSpawns[UnityEngine.Random.Range(0, BalloonSpawns.Count)]);

                    tmpballoon.GetComponent<AutoMove>().Speed = UnityEngine.Random.Range(_balloonSpeed.x, _balloonSpeed.y);

                    _spawnedballoons.Add(tmpballoon);
            }

                //Check if the balloons have passed the screen, if yes remove it
                foreach( GameObject obj in _spawnedballoons)
                {
                    if (obj.transform.position.y > BalloonExit.position.y)
                    {
                            _spawnedballoons.Remove(obj);
                            Destroy(obj,0.2f);
                            // Removing an item inside foreach invalidates the enumerator, so the
                            // loop stops after one removal and at most one balloon is culled per
                            // frame.
                            break;
                    }
                }

             _timeto_levelup += Time.deltaTime;   

            if ( _timeto_levelup > Level_Up_Time)
            {
                // A bound moves only while it is short of its limit. Speeds rise by 0.1 and gaps
                // fall by 0.25 per step, so with Level_Up_Time 10, 40 seconds add 0.4 to each
                // speed bound and take 1.0 off each gap bound unless a limit stops them first.
                if (_hotairballoonSpeed.x < HotAirBalloonSpeed_Max.x)
                    _hotairballoonSpeed.x += 0.1f;

                if (_hotairballoonSpeed.y < HotAirBalloonSpeed_Max.y)
                    _hotairballoonSpeed.y += 0.1f;

                if (_hotairballoonSpawnTime.x > HotAirBalloonSpawn_MinTime.x)
                    _hotairballoonSpawnTime.x -= 0.25f;

                if (_hotairballoonSpawnTime.y > HotAirBalloonSpawn_MinTime.y)
                    _hotairballoonSpawnTime.y -= 0.25f;

                if (_balloonSpeed.x < BalloonSpeed_Max.x)
                    _balloonSpeed.x += 0.1f;

                if (_balloonSpeed.y < BalloonSpeed_Max.y)
                    _balloonSpeed.y += 0.1f;

                if (_balloonSpawnTime.x > BalloonSpawn_MinTime.x)
                    _balloonSpawnTime.x -= 0.25f;

                if (_balloonSpawnTime.y > BalloonSpawn_MinTime.y)
                    _balloonSpawnTime.y -= 0.25f;

                // Resetting to zero rather than subtracting drops any time past the interval.
                _timeto_levelup = 0.0f;
            }

                break;

            case TutorialState.PAUSE:
                break;
            case TutorialState.COMPLETE:
                // Loading waits for the fade started by OnContinuetoGame to reach IDLE. Switching
                // to NONE stops LoadScene from being called again on later frames.
                if (Panel_fade.GetComponent<FadeImage>().current_state == FadeImage.fadestate.IDLE)
                {
                    SceneManager.LoadScene("Game");
                    _state = TutorialState.NONE;
                }
                break;
            case TutorialState.RESTART:
                // The same wait as COMPLETE, for the fade that OnRestart starts.
                if (Panel_fade.GetComponent<FadeImage>().current_state == FadeImage.fadestate.IDLE)
                {
                        SceneManager.LoadScene("Tutorial");
                    _state = TutorialState.NONE;
                }
                break;
            case TutorialState.GAMEOVER:
                // Reasserted every frame while in GAMEOVER; this state takes no input and spawns
                // nothing.
                Panel_GameOver.SetActive(true);
                break;
            case TutorialState.QUIT:
                // The same wait as COMPLETE, for the fade that OnQuit starts.
                if (Panel_fade.GetComponent<FadeImage>().current_state == FadeImage.fadestate.IDLE)
                {
                    SceneManager.LoadScene("MainMenu");
                    _state = TutorialState.NONE;
                }
                break;

            default:
                break;
        }
        // Android's back button reports as Escape. It pauses only play, so game over, completion
        // and a pending scene load stay. GetKey is true on every frame the key is held.
        if (_state == TutorialState.PLAY && Input.GetKey(KeyCode.Escape))
            OnPause();
    }

    #region GenericPublicMethods
    public TutorialState GetState()
    {
        return _state;
    }
    /// <summary>
    /// Changes only the state, with none of the panel, audio or timeScale changes the On methods
    /// make.
    /// </summary>
    public void SetState(TutorialState s)
    {
        _state = s;
    }
    public void OnPause()
    {
        // Pause rather than Stop, so OnPlay's UnPause resumes where playback stopped.
        AS_Music.Pause();
        AS_Sfx.Pause();
        CloseAllPanels();
        Panel_Pause.SetActive(true);
        _state = TutorialState.PAUSE;
        // A timeScale of 0 makes Time.deltaTime 0, which freezes the spawn and level-up timers
        // while Update keeps running.
        Time.timeScale = 0;
    }
    public void OnPlay()
    {
        // Resuming leaves only the pause, so a restart or quit pressed on the pause panel still
        // loads its scene.
        if (_state != TutorialState.PAUSE)
            return;
        AS_Music.UnPause();
        AS_Sfx.UnPause();
        CloseAllPanels();
        Panel_Hud.SetActive(true);
        _state = TutorialState.PLAY;
        Time.timeScale = 1;
    }

    void Complete()
    {
        // NONE stops input and spawning; the player leaves through OnContinuetoGame on the
        // complete panel.
        _state = TutorialState.NONE;
        CloseAllPanels();
        Panel_Complete.SetActive(true);

        // PlayerPrefs keeps these values across sessions.
        PlayerPrefs.SetInt("TutorialComplete", 1);
        PlayerPrefs.SetInt("Achievement1", 1);
        // The empty callback ignores whether the report succeeded.
        Social.ReportProgress(GPGSIds.achievement_complete_tutorial, 100.0f, (bool success) => {
        });
    }

    public void ToggleAudio()
    {
        // Any value other than 1, a missing key included, counts as muted, the same rule Start
        // uses.
        if (PlayerPrefs.GetInt("Audio") == 1)
        {
            Pause_Btn_Audio.sprite = Audio_Off;
            PlayerPrefs.SetInt("Audio", 0);

            AS_Music.mute = true;
            AS_Sfx.mute = true;
        }
        else
        {
            Pause_Btn_Audio.sprite = Audio_On;
            PlayerPrefs.SetInt("Audio", 1);

            AS_Music.mute = false;
            AS_Sfx.mute = false;
        }
    }
    public void OnRestart()
    {

        // The fade ends in IDLE, and that is when Update's RESTART branch loads the scene.
        Panel_fade.GetComponent<FadeImage>().setstate(FadeImage.fadestate.FADE_IN, 0.01f, FadeImage.fadestate.IDLE);      
        // This can be pressed while paused, and timeScale outlives the scene load, so it is set
        // back to 1.
        Time.timeScale = 1;
        _state = TutorialState.RESTART;
    }
    public void OnQuit()
    {
        // This can be pressed while paused, so time is set running again before the scene changes.
        Time.timeScale = 1;
        Panel_fade.GetComponent<FadeImage>().setstate(FadeImage.fadestate.FADE_IN, 0.01f, FadeImage.fadestate.IDLE);
        _state = TutorialState.QUIT;
    }

    public void OnContinuetoGame()
    {
        // The COMPLETE branch of Update loads the Game scene once this fade reaches IDLE.
        Panel_fade.GetComponent<FadeImage>().setstate(FadeImage.fadestate.FADE_IN, 0.01f, FadeImage.fadestate.IDLE);
        Time.timeScale = 1;
        _state = TutorialState.COMPLETE;
    }
    #endregion

    #region PrivateMethods
    void CloseAllPanels()
    {
        // Every caller enables one panel right after this, so of these four only that one shows.
        Panel_Hud.SetActive(false);
        Panel_Pause.SetActive(false);
        Panel_Complete.SetActive(false);
        Panel_GameOver.SetActive(false);
    }
    void GameOver()
    {
        CloseAllPanels();
        Panel_GameOver.SetActive(true);
        // Unlike OnPause, this leaves time running.
        _state = TutorialState.GAMEOVER;
    }
    #endregion

    /// <summary>
    /// Regaining focus returns to PLAY with time running only from the pause that backgrounding
    /// made, which shows no pause panel.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        // An active pause panel means OnPause made the pause, and that pause is left for OnPlay to
        // end.
        if (hasFocus && _state == TutorialState.PAUSE && !Panel_Pause.activeSelf)
        {
            _state = TutorialState.PLAY;
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Backgrounding stops play's time without showing the pause panel.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Unlike OnPause, this leaves the audio sources playing.
        if (pauseStatus && _state == TutorialState.PLAY)
        {
            _state = TutorialState.PAUSE;
            Time.timeScale = 0;
        }
    }
}
