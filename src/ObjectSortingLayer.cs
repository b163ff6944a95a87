/*
 * Puts every renderer on this object and all its descendants, depth first, onto the player sorting
 * layer once at start.
 */
using UnityEngine;

public class ObjectSortingLayer : MonoBehaviour
{

    void Start()
    {
        SetLayer(transform);
    }
    private void SetLayer(Transform trans)
    {
        Renderer renderer = trans.GetComponent<Renderer>();

        if (renderer)
        {            
            renderer.sortingLayerName = "player";
        }

        for (int i = 0; i < trans.childCount; i++)
        {
            SetLayer(trans.GetChild(i));
        }
    }
}
