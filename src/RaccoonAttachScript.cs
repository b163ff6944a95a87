using Spine.Unity;
using UnityEngine;

/// <summary>
/// Puts the chosen clothes on the raccoon's skeleton.
/// </summary>
public class RaccoonAttachScript : MonoBehaviour
{
    public bool IsFas = true;
    /// <summary>
    /// Indexed by the values of DressingAppModel.clothesCrossDictionary.
    /// </summary>
    public Sprite[] clothesSprites;
    /// <summary>
    /// Both boots wear clothesNames[2].
    /// </summary>
    readonly string[] slotNames = { "head_bow", "body", "boot_left", "boot_right" };

    void AttachSprite()
    {
        for (int i = 0; i < slotNames.Length; i++)
        {
            int part = i < 2 ? i : 2;
            int index;
            // A key is the part's index followed by the clothes name; names without a sprite are skipped.
            if (DressingAppModel.clothesNames[part] != null
                && DressingAppModel.clothesCrossDictionary.TryGetValue(part + DressingAppModel.clothesNames[part], out index))
            {
                GetComponent<SkeletonAnimation>().Skeleton.SetAttachment(slotNames[i], clothesSprites[index].name);
            }
        }
    }
}
