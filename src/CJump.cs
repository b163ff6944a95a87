/*
 * Clicking this object's collider makes the player jump, but only while its jump is allowed.
 */
using UnityEngine;

public class CJump : MonoBehaviour {
    CRacoon mcRacoon;
    private void Awake()
    {
        mcRacoon = GameObject.Find("Player").GetComponent<CRacoon>();
    }

    void OnMouseDown()
    {
        if (mcRacoon.isAbleJump)
        {
            mcRacoon.FJump();
        }
    }

}
