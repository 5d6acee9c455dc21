using UnityEngine;

public class AutoRotate : MonoBehaviour
{

    public Vector3 Axis;
    public float Speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Speed is degrees per second about Axis in local space.
        transform.Rotate(Axis, Speed * Time.deltaTime);

    }
}
