/*
 * Destroys its own object once the attached particle system stops playing.
 */
using UnityEngine;

public class CParticle : MonoBehaviour {

	void Update () {
        if(!GetComponent<ParticleSystem>().isPlaying)
        {
            Destroy(gameObject);
        }
	}
}
