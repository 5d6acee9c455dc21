using UnityEngine;

public class AutoMove : MonoBehaviour
{
    public Vector3 Direction;
    public float Speed;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

        // Direction is not normalized, so its length scales the speed; movement is per second.
        transform.position += Direction * Speed * Time.deltaTime;
	}
}
