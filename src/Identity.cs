using UnityEngine;

/// <summary>
/// Set by Tutorial.SetSpriteOnBanner to the Pack_Elements index of the picture on a hot-air
/// balloon's banner; ChecktheHit compares it with the current target.
/// </summary>
public class Identity : MonoBehaviour
{
    public int ID;
}
