/*
 * Dresses the player when a wardrobe item is tapped. A tap that moved no more than 2 pixels picks
 * the clothing slot from the item's dress type, swaps that part on the player, plays a random
 * voice line and may advance the tutorial at step 4.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class DressController : EventTrigger
{
    string[] speakNames = { "07", "10", "11" };
    CLearn mcLearn;

    private Vector2 pointerDownPosition;

    private void Start()
    {
        mcLearn = GameObject.Find("Scripts").GetComponent<CLearn>();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        pointerDownPosition = eventData.position;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // Moves of more than 2 pixels count as drags and change nothing.
        if (Vector2.Distance(pointerDownPosition, eventData.position) > 2) return;

        switch (gameObject.GetComponent<CGarderobItem>().dressType)
        {
            case DressType.Hair:
                ChangeClothes(0, "head_bow");
                break;
            case DressType.Dress:
                ChangeClothes(1, "body");
                break;
            // Boots change two player parts, the left at index 2 and the right at index 3.
            case DressType.Boots:
                ChangeClothes(2, "boot_left");
                ChangeClothes(3, "boot_right");
                break;
            default:
                break;
        }
        Sound.Instance.GetRandomSound(speakNames);
        if (!C_SaveData.instance.IsLearnt && mcLearn.learnStep == 4)
        {
               mcLearn.FNextLearn();
        }
    }

    public void ChangeClothes(int bodyIndex, string partName)
    {
        // Looks up the child of Player entry bodyIndex named after this item. partName only picks
        // which clothesNames slot stores it, so both boots write slot 2.
        Transform tr = GameObject.Find("Scripts").GetComponent<CDressingRoomController>().Player[bodyIndex].transform.Find(GetComponent<CGarderobItem>().nameItem);
        if (partName == "head_bow")
        {
            DressingAppModel.clothesNames[0] = tr.name;
        }
        else if (partName == "body")
        {
            DressingAppModel.clothesNames[1] = tr.name;
            print(DressingAppModel.clothesNames[1]);
        }
        else if (partName == "boot_left" || partName == "boot_right")
        {
            DressingAppModel.clothesNames[2] = tr.name;
        }
        GameObject player = GameObject.Find("Player");
        DressingAppModel.Instance.InitDictionary( player.GetComponent<RaccoonAttachScript>().IsFas);
        player.GetComponent<RaccoonAttachScript>().SendMessage("AttachSprite");
    }
}
