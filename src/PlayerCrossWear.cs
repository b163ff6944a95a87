/*
 * Dresses the player at start from the names stored in DressingAppModel.clothesNames, one slot at
 * a time.
 */
using UnityEngine;

public class PlayerCrossWear : MonoBehaviour
{

    public GameObject[] BodyParts;//0 hair, 1 dress, 2 left boot, 3 right boot

    void Start()
    {

        ChangeClothesCross();
    }

    void ChangeClothesCross()
    {
        for (int i = 0; i < DressingAppModel.clothesNames.Length; i++)
        {
            if (DressingAppModel.clothesNames[i] != null)
            {
                switch (i)
                {
                    case 0://Hair
                        ChangeCrossHelp(BodyParts[0], 0);
                        break;
                    case 1://Dress
                        ChangeCrossHelp(BodyParts[1], 1);
                        break;
                    case 2://Boots
                        // Both boot objects take the same name from slot 2, so each must have a
                        // child with that name.
                        ChangeCrossHelp( BodyParts[2], 2);
                        ChangeCrossHelp(BodyParts[3], 2);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Hides every active descendant of the body part except those named like the part itself, then
    /// shows the direct child named by the slot; Find returns null when no child has that name, so
    /// the name must match exactly.
    /// </summary>
    void ChangeCrossHelp(GameObject player, int clothesNameIndex)
    {
        Transform[] clothes = player.GetComponentsInChildren<Transform>();
        foreach (Transform item in clothes)
        {
            if (item.name != player.name)
            {
                item.gameObject.SetActive(false);
            }
        }
        player.transform.Find(DressingAppModel.clothesNames[clothesNameIndex]).gameObject.SetActive(true);

    }
}
