/*
 * Drives a UI Image's alpha through a small state machine. FADE_IN raises alpha to opaque, holds
 * for a delay, then switches to a chosen next state, while FADE_OUT lowers it to transparent and
 * always ends in IDLE. Other scripts start a fade with setstate and poll current_state to learn
 * when it has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeImage : MonoBehaviour
{
    public enum fadestate
    {
        FADE_IN,
        FADE_OUT,
        IDLE
    }

    public fadestate current_state;
    public float speed;
    private float waittime;
    Image fadeimage;
    fadestate next_state;

    // Use this for initialization
    void Start ()
    {
        fadeimage = GetComponent<Image>();
        waittime = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
		switch (current_state)
        {
            case fadestate.FADE_IN:
                // Alpha changes by speed once per frame, so with speed 0.05 a fade from 0 to 1
                // takes 20 frames.
                if(fadeimage.color.a<1)
                {
                    fadeimage.color = new Color(fadeimage.color.r, fadeimage.color.g, fadeimage.color.b, fadeimage.color.a + speed);
                }
                else
                {
                    if(waittime>0)
                    {
                        waittime -= Time.deltaTime;
                    }
                    else
                    {
                        current_state = next_state;
                    }
                   
                }
                break;
                
            case fadestate.FADE_OUT:
                if (fadeimage.color.a > 0)
                {
                    fadeimage.color = new Color(fadeimage.color.r, fadeimage.color.g, fadeimage.color.b, fadeimage.color.a - speed);
                }
                else
                {
                    // The hold time and next_state apply only to fading in.
                    current_state = fadestate.IDLE;
                }
                break;

            case fadestate.IDLE:break;
        }
	}

    public void setstate(fadestate state, float showdelay, fadestate nextstate = fadestate.IDLE)
    {
        current_state = state;
        waittime = showdelay;
        next_state = nextstate;
    }
   
}
