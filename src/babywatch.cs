/*
 * Alternates the baby's sprite between the left- and right-facing images every watchtime seconds.
 */
using UnityEngine;

public class babywatch : MonoBehaviour
{

    public GameObject baby;
    public Sprite babyright, babyleft;
    public float watchtime;
    private float watch_time;
    private bool watch_right;

    // Use this for initialization
    void Start()
    {
        watch_time = 0;
        watch_right = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer is reset on each switch and grows after this check, so the first switch, to
        // the left sprite, comes once the timer exceeds watchtime; until then the sprite is
        // whatever the renderer already has.
        if (watch_time > watchtime)
        {
            if (watch_right == true)
            {
                baby.GetComponent<SpriteRenderer>().sprite = babyleft;
                watch_right = false;
                watch_time = 0;
            }
            else
            {
                baby.GetComponent<SpriteRenderer>().sprite = babyright;
                watch_right = true;
                watch_time = 0;
            }
        }


        watch_time += Time.deltaTime;

    }
}
