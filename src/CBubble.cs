/*
 * Runs one reusable bubble: FStart shows it at a random horizontal offset with a random sprite,
 * grows it and floats it up over 7 seconds, then pops it. A pop, whether from finishing the rise
 * or from a click, spawns the particle, restores the start position and 0.4 scale, sets isFree and
 * hides the object.
 */
using UnityEngine;
using DG.Tweening;

public class CBubble : MonoBehaviour {

	public Vector3 startpos;
	public GameObject particle;
	public AudioClip BubbleAudioClip;

	public bool isFree = true;

	// Use this for initialization
	void Start () {
		startpos = transform.position;
	}
	
	public void FStart () {
		isFree = false;
		gameObject.SetActive (true);
		transform.position = new Vector3 (transform.position.x + Random.Range (-1f, 1f), transform.position.y, 0);
		// The integer Random.Range excludes its upper bound, so this picks indices 0 to 4 and
		// needs at least five sprites.
		gameObject.GetComponent<SpriteRenderer> ().sprite = CBathroomController.Instance.bubbles [Random.Range (0, 5)];
		transform.DOScale (Vector3.one, 2f);
		transform.DOMoveY (Random.Range (2.2f, 2.5f), 7).SetEase (Ease.Linear).OnComplete (delegate {
			Instantiate (particle, transform.position, Quaternion.identity);
			transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
			transform.position = startpos;
			isFree = true;
			gameObject.SetActive (false);
		});
	}

	void OnMouseDown () {
		AudioSource.PlayClipAtPoint (BubbleAudioClip, Camera.main.transform.position, 0.2f);
		Instantiate (particle, transform.position, Quaternion.identity);
		transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
		transform.position = startpos;
		isFree = true;
		// Killing the tweens stops the rise, so its completion callback never pops an already
		// hidden bubble a second time.
		DOTween.Kill (gameObject.transform);
		gameObject.SetActive (false);
	}
}
