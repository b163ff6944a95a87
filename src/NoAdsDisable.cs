using UnityEngine;

public class NoAdsDisable : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// Hides this object whenever it is enabled while ads are off; needs AdmobManager.Instance
		// to exist already.
		if (AdmobManager.Instance.isAdvertsDisabled)
			gameObject.SetActive(false);
	}

}
