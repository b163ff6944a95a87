/*
 * Lets the player drag the active wardrobe column vertically by touch and snaps it when released.
 * A touch that begins where a 0.3-radius sphere cast from the main camera hits a 3D collider
 * starts a drag; moves then follow the finger's world y while keeping the initial grab offset, and
 * record whether the latest mostly-vertical move went up. On release ReturnCheck compares the
 * column with the panel positions captured at Start, selected by Index, and moves it to the top or
 * to a height derived from counter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CGarderob : MonoBehaviour {

    public RectTransform GOToDrag;
    public RectTransform[] GOPanels;
    public int Index;
    /// <summary>
    /// Offset keeps the grab point under the finger, so the column does not jump its centre to the
    /// touch.
    /// </summary>
    Vector3 GOCenter, TouchPos, Offset, NewGOCenter;
    RaycastHit hit;
    public bool DraggingMode;
    public Vector3[] returnToTop;
    public Vector3[] returnToBottom;
    bool swipedUp;
    public float counter;
	void Start () {
        SetReturnPositions();
        DraggingMode = false;
        SetCounter();
	}
	
	void Update () {
        foreach (Touch touch in Input.touches)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    if (Physics.SphereCast(ray, 0.3f, out hit))
                    {
                        GOCenter = GOToDrag.transform.position;
                        TouchPos = Camera.main.ScreenToWorldPoint(touch.position);
                        Offset = TouchPos - GOCenter;

                            DraggingMode = true;
                    }
                    break;
                case TouchPhase.Moved:

                    if (DraggingMode == true)
                    {
                        Vector3 TouchPosMove = Camera.main.ScreenToWorldPoint(touch.position);
                        Vector3 Distance = TouchPosMove - TouchPos;
                        // Mostly horizontal moves leave swipedUp unchanged but still move the
                        // column vertically.
                        if (Mathf.Abs(Distance.y) > Mathf.Abs(Distance.x))
                        {
                            if (Distance.y > 0)
                            {
                                swipedUp = true;
                            }
                            else
                            {
                                swipedUp = false;
                            }
                        }
                        
                        NewGOCenter = TouchPosMove - Offset;
                        GOToDrag.transform.position = new Vector3(GOToDrag.transform.position.x, NewGOCenter.y, GOToDrag.transform.position.z);
                    }
                    break;
                case TouchPhase.Ended:

                    if (DraggingMode == true)
                    {
                        ReturnCheck();
                        DraggingMode = false;
                    }
                    break;
            }
        }
	}
    /// <summary>
    /// Must run while the panels sit at rest, since their current positions become the snap
    /// targets; it also resets Index to 0.
    /// </summary>
    public void SetReturnPositions()
    {
        returnToTop = new Vector3[3];
        returnToBottom = new Vector3[3];
        for (int i = 0; i < 3; i ++)
        {
            returnToTop[i] = new Vector3(GOPanels[i].transform.position.x, GOPanels[i].transform.position.y, GOPanels[i].transform.position.z);
            // The bottom target mixes the world x and z with the local offsetMin.y.
            returnToBottom[i] = new Vector3(GOPanels[i].transform.position.x, GOPanels[i].offsetMin.y, GOPanels[i].transform.position.z);
            
        }
        Index = 0;
    }
    private void ReturnCheck()
    {
		if (swipedUp == false)
		{
			if (Mathf.Abs (GOToDrag.offsetMax.y) > returnToTop [Index].y)
			{
				if (GOToDrag.offsetMin.y < returnToBottom [Index].y)
				{
					// Vector3.Lerp clamps its factor to 1, so a factor of 5 moves straight to the
					// top position.
					GOToDrag.transform.position = Vector3.Lerp (GOToDrag.transform.position, returnToTop [Index], 5f);	
				}
			}
		}

        if (swipedUp == true)
        {
            // An upward swipe that leaves the column's top edge at or below the bottom mark moves
            // it to the counter-based height.
            if (-GOToDrag.offsetMax.y <= returnToBottom[Index].y)
            {
                SetPanelPosition();
            }
        }
    }
   /// <summary>
   /// counter counts child RectTransforms past the seventh, the column itself included: 10 gives
   /// indices 7, 8 and 9, so counter ends at 3, while 7 or fewer leave it at 0. Index 0 resets it
   /// first, so repeated calls do not add up.
   /// </summary>
   public void SetCounter()
    {
        for (int i = 0; i < GOToDrag.GetComponentsInChildren<RectTransform>().Length; i++)
        {
                if (i >= 7)
                {
                    counter++;
                }
                else
                {
                    counter = 0;
                }
        }
    }
    public void SetPanelPosition()
    {
            float res = 0;
            if (counter == 0)
            {
                // Example: with a top y of 2 and counter 3, res is 2 + 3.5 + 4.5 = 10.
                res = (returnToTop[Index].y + 3.5f);
            }
            else
            {
                res = (returnToTop[Index].y + 3.5f) + counter * 1.5f;
            }
            
            GOToDrag.transform.position = new Vector3(GOToDrag.transform.position.x, res, GOToDrag.transform.position.z);
    }
}
