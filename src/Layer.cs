using UnityEngine;

public class Layer : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Sorting order 10 draws this skinned mesh above renderers with lower order in the same
        // sorting layer.
        gameObject.GetComponent<SkinnedMeshRenderer> ().sortingOrder = 10;
    }

}
