/*
 * Moves the object at a constant velocity each frame and lowers its sprite's alpha by FadeSpeed
 * per second, then destroys the object once alpha reaches zero.
 */
using UnityEngine;

public class AutoMoveFade : MonoBehaviour
{
    public Vector3 Direction;
    public float Speed;
    public float FadeSpeed;

    private float _alpha;
    // Use this for initialization
    void Start ()
    {
       _alpha = GetComponent<SpriteRenderer>().color.a;
    }
	
	// Update is called once per frame
	void Update ()
    {

        transform.position += Direction * Speed * Time.deltaTime;
        // If the sprite starts fully transparent, this branch never runs, so the object keeps
        // moving and is never destroyed.
        if (_alpha > 0)
        {
            _alpha -= FadeSpeed * Time.deltaTime;
            GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, _alpha);
            {
                if (_alpha <= 0)
                {
                    Destroy(gameObject);
                }
            }

        }
    }
}
