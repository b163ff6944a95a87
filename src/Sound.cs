/*
 * Plays one-shot effects from Resources/sound at the main camera, and voice lines from
 * Resources/speak/<language> through a single voice source that Awake finds by name.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public static Sound Instance;

	AudioSource voiseSource;
    // Use this for initialization

    void Awake(){
		Instance = this;
		voiseSource = GameObject.Find ("voise").GetComponent<AudioSource> ();        
    }

	// Use this for initialization
	void Start () {

	}

	public void FPlaySound(string name)
	{
		AudioSource.PlayClipAtPoint (FLoadSound (name), Camera.main.transform.position);
	}

    public AudioClip FLoadSound(string name) {
        return Resources.Load<AudioClip>("sound/" + name);
    }

    /// <summary>
    /// A new line is dropped while the voice source is playing, and the clip returned is the one
    /// playing, not the requested one.
    /// </summary>
    public AudioClip PlayVoise(string name)
    {
        AudioClip voiseClip = Resources.Load<AudioClip>("speak/" + CLang.curentLang + "/" + name);
        if (!voiseSource.isPlaying) {
            voiseSource.clip = voiseClip;
            voiseSource.Play();
        }

        return voiseSource.clip;
        
    }
    
    public void GetRandomSound(string[] sounds){
		PlayVoise (sounds[UnityEngine.Random.Range(0,sounds.Length)]);
	}

    /// <summary>
    /// Type 0 also calls CRacoon.Instance.SmileOn; any type other than 0 or 1 plays nothing.
    /// </summary>
    public void GetRandomSound(int type, string[] sounds) {

        switch (type) {

        case 0:
                CRacoon.Instance.SmileOn();
                FPlaySound (sounds[UnityEngine.Random.Range(0,sounds.Length)]);
                break;
        case 1:
                FPlaySound (sounds[UnityEngine.Random.Range(0,sounds.Length)]);
                break;
        }

    }
}
