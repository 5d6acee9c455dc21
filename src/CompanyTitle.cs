/*
 * Runs the opening scene: four title words animate one second apart, and at five seconds a
 * full-screen fade covers them. Update waits for the fade component to report IDLE, then swaps in
 * the kid profile panel. There the player picks an avatar, name and age, which are stored in
 * PlayerPrefs, or opens a webcam panel whose snapshot is saved as a PNG. Saving the profile starts
 * another fade, and Update loads the MainMenu scene when that fade goes idle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class CompanyTitle : MonoBehaviour
{
    public GameObject FirstWord;
    public GameObject SecondWord;
    public GameObject ThirdWord;
    public GameObject ForthWord;
    public GameObject Panel_Title;
    public GameObject Panel_kidProfile;
    public GameObject Panel_Camera;
    public GameObject Panel_fade;
    public RawImage CameraLive, ProfilePhoto;
    public Texture2D ProfilePic;
    public InputField NameTxt;
    public Text Age;
    public Slider AgeSlider;
    public List<Sprite> Avatars;
    
    public Image PlayerAvatar;
    /// <summary>
    /// The live camera feed stays null until a camera is opened, which CamClick and CloseCam check
    /// for.
    /// </summary>
    private WebCamTexture WT;
    /// <summary>
    /// _fadeOff and _loadmenu mark which fade Update is waiting on, and _camid picks which device
    /// ToggleCamera opens next.
    /// </summary>
    private bool _fadeOff,_loadmenu;
    private int _camid;
    // Start is called before the first frame update
    void Start()
    {
        _fadeOff = false;
        _loadmenu = false;
        _camid = 0;
        Panel_Title.SetActive(true);
        Panel_kidProfile.SetActive(false);
        Panel_Camera.SetActive(false);
        // Invoke runs these by name after the given delay in seconds, so each word starts its
        // animation one second after the previous one.
        Invoke("PlayTeamAnim", 0f);
        Invoke("PlayPelrorixAnim", 1f);
        Invoke("PlayTMAnim", 2f);
        Invoke("PlayPresentsAnim", 3f);
        Invoke("FadeOff", 5f);
        // With no saved profile, GetInt and GetString return 0 and an empty string, so the first
        // avatar and age 0 are shown.
        PlayerAvatar.sprite = Avatars[PlayerPrefs.GetInt("KidAvatar")];
        NameTxt.text = PlayerPrefs.GetString("KidName");
        AgeSlider.value = PlayerPrefs.GetInt("KidAge");
        ProfilePhoto.texture = ProfilePic;
    }

    public void NextAvatar()
    {
      // The index wraps around: with three avatars, index 2 plus one gives 3, which resets to 0.
      int _avatar=(PlayerPrefs.GetInt("KidAvatar")+1);
      if(_avatar>=Avatars.Count)
      {
          _avatar=0;
      }
      PlayerPrefs.SetInt("KidAvatar",_avatar);
      PlayerAvatar.sprite = Avatars[_avatar];
    }

    public void PreviousAvatar()
    {
      // The index wraps the other way: 0 minus one becomes Avatars.Count minus one.
      int _avatar=(PlayerPrefs.GetInt("KidAvatar")-1);
      if(_avatar<0)
      {
          _avatar=Avatars.Count-1;
      }
      PlayerPrefs.SetInt("KidAvatar",_avatar);
      PlayerAvatar.sprite = Avatars[_avatar];
    }

    private void PlayTeamAnim()
    {
        FirstWord.GetComponent<Animator>().SetBool("play", true);
    }

    private void PlayPelrorixAnim()
    {
        SecondWord.GetComponent<Animator>().SetBool("play", true);
    }

    private void PlayTMAnim()
    {
        ThirdWord.GetComponent<Animator>().SetBool("play", true);
    }

    private void PlayPresentsAnim()
    {
        ForthWord.GetComponent<Animator>().SetBool("play", true);
    }

    private void FadeOff()
    {
        FirstWord.GetComponent<Animator>().enabled = false;
        SecondWord.GetComponent<Animator>().enabled = false; 
        ThirdWord.GetComponent<Animator>().enabled = false; 
        ForthWord.GetComponent<Animator>().enabled = false; 
        _fadeOff = true;
        // Fades to opaque and holds 0.05 s before going idle, which Update uses to show the kid profile.
        Panel_fade.GetComponent<FadeImage>().setstate(FadeImage.fadestate.FADE_IN, 0.05f,FadeImage.fadestate.IDLE);
    }

    /// <summary>
    /// Called from Update when the first fade finishes; the screen is opaque then, so the panels
    /// swap unseen before it fades back out.
    /// </summary>
    private void ActivateKidsProfile()
    {
        Panel_Title.SetActive(false);
        Panel_kidProfile.SetActive(true);
        Panel_fade.GetComponent<FadeImage>().setstate(FadeImage.fadestate.FADE_OUT, 0.05f, FadeImage.fadestate.IDLE);

    }

    public void EnableCamera()
    {
        Panel_kidProfile.SetActive(false);
        Panel_Camera.SetActive(true);
        WebCamDevice[] devices = WebCamTexture.devices;
        foreach (WebCamDevice device in devices)
        {
            if (device.isFrontFacing == true)
            {
                WT = new WebCamTexture(device.name, 256, 256);
                WT.Play();
                CameraLive.texture = WT;
                // Only the first front camera is opened.
                return;
            }
        }
        // Without a front camera, ToggleCamera opens the first one.
        ToggleCamera();
    }

    public void ToggleCamera()
    {
        WebCamDevice[] devices = WebCamTexture.devices;
        if(devices.Length > 0)
        {
            // The running feed is stopped before a new one replaces it.
            if (WT != null) WT.Stop();
            // _camid alternates between the first two devices on each call, and with only one
            // device, device 0 is reopened every time; the requested size is square at screen
            // width.
            if(_camid == 0 || devices.Length < 2)
            {
                WT = new WebCamTexture(devices[0].name, Screen.width, Screen.width);
               _camid = 1;
            }else
            {
                WT = new WebCamTexture(devices[1].name, Screen.width, Screen.width);
                _camid = 0;
            }
            WT.Play();
            CameraLive.texture = WT;
        }
    }
    public void UpdateAge()
    {
        Age.text = AgeSlider.value.ToString();
    }

    public void SaveName()
    {
        PlayerPrefs.SetString("KidName",NameTxt.text);
        // The slider value is truncated to an int, so 7.9 is stored as 7.
        PlayerPrefs.SetInt("KidAge",(int)AgeSlider.value);
        LoadMainMenu();
    }
    
    public void LoadMainMenu()
    {
        Panel_fade.GetComponent<FadeImage>().setstate(FadeImage.fadestate.FADE_IN, 0.05f, FadeImage.fadestate.IDLE);
        // Update loads the scene only after this fade reaches IDLE.
        _loadmenu=true;
    }

    public void CamClick()
    {
        // Without any camera there is nothing to capture.
        if (WT == null) return;
        WT.Pause();
        
        // Pausing first keeps the frame fixed while it is copied, and the texture is resized to
        // the camera's frame size so SetPixels receives a matching pixel count.
        ProfilePic.Resize(WT.width, WT.height, TextureFormat.ARGB32, false);
        ProfilePic.SetPixels(WT.GetPixels());
        ProfilePic.Apply();
        var bytes = ProfilePic.EncodeToPNG();

        
        // FileMode.Create overwrites the previous photo each time. The file is closed and the
        // preview resumes even when the write fails.
        try
        {
            using (FileStream fs = new FileStream(Application.dataPath+"/Resources/playerpic.png", FileMode.Create))
            {
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Write(bytes);
            }
        }
        finally
        {
            WT.Play();
        }
    }

    public void CloseCam()
    {
        if (WT != null) WT.Stop();
        Panel_Camera.SetActive(false);
        Panel_kidProfile.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // Each flag is cleared once acted on, so each fade's end is handled only once.
        if (_fadeOff && Panel_fade.GetComponent<FadeImage>().current_state == FadeImage.fadestate.IDLE)
        {
            ActivateKidsProfile();
            _fadeOff = false;
        }
        
        if (_loadmenu && Panel_fade.GetComponent<FadeImage>().current_state == FadeImage.fadestate.IDLE)
        {
            SceneManager.LoadScene("MainMenu");
            _loadmenu = false;
        }
        // Escape returns from the camera panel to the profile panel.
        if(Input.GetKey(KeyCode.Escape)&&Panel_Camera.activeSelf==true)
        {
            CloseCam();
        }
    }
    private void OnApplicationQuit()
    {
    }
}
