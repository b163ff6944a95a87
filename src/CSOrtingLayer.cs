/*
 * Puts the attached legacy particle renderer on a fixed sorting layer and order at start.
 */
using UnityEngine;

public class CSOrtingLayer : MonoBehaviour {

    void Start()
    {
        this.gameObject.GetComponent<ParticleRenderer>().sortingLayerName = "puddles_FirstLAne";
        this.gameObject.GetComponent<ParticleRenderer>().sortingOrder = 14;
    }
}
