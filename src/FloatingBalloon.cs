/*
 * Bobs the object vertically between the Floatrange heights, easing toward one target until it is
 * close, then turning toward the other.
 */
using UnityEngine;

public class FloatingBalloon : MonoBehaviour
{
    public Vector2 Floatrange;
    private Vector3 _target_low,_target_high;
    private bool _floatUp;
    // Start is called before the first frame update
    void Start()
    {
        _floatUp = false;
        _target_low = new Vector3(transform.position.x, Floatrange.x, transform.position.z);
        _target_high = new Vector3(transform.position.x, Floatrange.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if(_floatUp==true)
        {
            // Each frame closes 1% of the remaining gap, so the target is only approached and
            // never reached; turning at 0.2 units away makes sure the direction flips. From y 0
            // toward 10, the first step is 0.1.
            transform.position = Vector3.Lerp(transform.position, _target_high, 0.01f);
            if(_target_high.y-transform.position.y<0.2f)
            {
                _floatUp = false;
            }
        }else
        {
            transform.position = Vector3.Lerp(transform.position, _target_low, 0.01f);
            if (transform.position.y- _target_low.y < 0.2f)
            {
                _floatUp = true;
            }
        }
    }
}
