/*
 * Fades a mud spot while any 2D trigger overlaps it, dropping alpha by twice Time.deltaTime per
 * stay callback, and reports it cleared to the bathroom controller once.
 */
using UnityEngine;

public class CWashMuddy : MonoBehaviour {
    private bool isClear;

    void OnTriggerStay2D(Collider2D other)
    {
        FFadeOf();
    }

    public void FFadeOf()
    {
        // Alpha may dip just below zero before the next callback takes the else branch and reports
        // the spot.
        if (GetComponent<SpriteRenderer>().color.a > 0 && !isClear) 
        {

            GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b,
              GetComponent<SpriteRenderer>().color.a - Time.deltaTime * 2);
        }
        else if(!isClear)
        {
            isClear = true;
            CBathroomController.Instance.FAddMuddyCount();
            Debug.Log("IS ENDIng");
        }
    }
}
