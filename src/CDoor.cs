/*
 * Opens and closes a wardrobe door: opening slides it 340 units right over half a second and shows
 * the first item column, closing snaps it back and hides all three columns.
 */
using UnityEngine;
using DG.Tweening;

public class CDoor : MonoBehaviour {
    public RectTransform rectTransform;

    private CDressingRoomController mcDressController;

    void Awake()
    {
        // Requires an object named Scripts holding a CDressingRoomController.
        mcDressController = GameObject.Find("Scripts").GetComponent<CDressingRoomController>();
    }

    public void fOpenDoor(bool side)
    {
        if(side)
        {
            rectTransform.DOAnchorPos(new Vector2(340,0), 0.5f);
            mcDressController.openItems[0].SetActive(true);
        }
        else
        {
            rectTransform.anchoredPosition = new Vector2(0, 0);
            mcDressController.openItems[0].SetActive(false);

            mcDressController.openItems[1].SetActive(false);

            mcDressController.openItems[2].SetActive(false);
        }
    }

}
