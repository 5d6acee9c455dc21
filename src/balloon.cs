/*
 * A rising balloon that the player can pop. While its idle animation plays, it moves along its own
 * up axis until it passes deathheight and is removed. Popping it plays a blast animation and
 * sound, spawns a random doll and adds to the saved score.
 */
using UnityEngine;
using System.Collections.Generic;

public class balloon : MonoBehaviour
{

    public List<GameObject> dolls;
    public float deathheight;
    public Vector2 speedrange;
    public string animation_idle, animation_blast;
    public AudioClip popeffect;
    private float speed;
    private Animator animator;
    private bool ispoped;

    // Use this for initialization
    void Start()
    {
        speed = Random.Range(speedrange.x, speedrange.y);
        animator = GetComponent<Animator>();
        ispoped = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName(animation_idle))
        {
            if (transform.position.y > deathheight)
            {
                Destroy(gameObject);
            }
            else
            {
                transform.position += transform.up * speed * Time.deltaTime;
            }
        }

        // The audio setting is read again every frame so a change applies at once; a missing key
        // reads as 0 and mutes.
        if (PlayerPrefs.GetInt("audio") == 0)
        {
            GetComponent<AudioSource>().mute = true;
        }
        else
        {
            GetComponent<AudioSource>().mute = false;
        }
    }

    public void balloonpop()
    {
        // ispoped stops repeated calls during the 0.5 s before destruction from scoring or
        // spawning again.
        if(!ispoped)
        {
            animator.SetBool("anim", true);
            animator.Play(animation_blast);
            GetComponent<AudioSource>().clip = popeffect;
            GetComponent<AudioSource>().Play();
            Destroy(Instantiate(dolls[Random.Range(0, dolls.Count)], transform.position, Quaternion.identity), 10f);
            Destroy(gameObject,0.5f);
            ispoped = true;

            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
        }
    }
}
