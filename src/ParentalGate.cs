/*
 * Shows a random five-digit number and deactivates its own object when the input field text
 * exactly equals it. The number is regenerated on each enable and by Reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentalGate : MonoBehaviour
{
    public InputField Code_Field;
    public Text Code;

    void OnEnable()
    {
        Code_Field.text = "Enter";
        // Unity's integer Random.Range excludes the upper bound, so the code ranges from 10000 to
        // 99998.
        Code.text = Random.Range(10000, 99999).ToString();
    }
    void Start()
    {
        Code_Field.text = "Enter";
        Code.text = Random.Range(10000, 99999).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnValidate()
    {
        if (string.Equals(Code_Field.text, Code.text))
        {
            this.gameObject.SetActive(false);
        }
    }


    public void Reset()
    {
        Code_Field.text = "Enter";
        Code.text = Random.Range(10000, 99999).ToString();
    }
   
}
