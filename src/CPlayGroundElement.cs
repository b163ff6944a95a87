using UnityEngine;

/// <summary>
/// A ground piece; final is its end point, where the next piece starts.
/// </summary>
public class CPlayGroundElement : MonoBehaviour
{
    public Transform final;
}
