/*
 * Places a wardrobe item under its column at y = step * mStepY with unit scale, records its name
 * and type, and loads its sprite from Resources at clothes/<type>/<name>.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CGarderobItem : MonoBehaviour {


    public string nameItem;
    public DressType dressType;

    public void InitItem(Transform parentRectTransform, int step, float mStepY, string itemName, DressType type)
    {
        RectTransform rt = GetComponent<RectTransform>();
        rt.SetParent(parentRectTransform);
        rt.anchoredPosition = new Vector2(0, step * mStepY);
        rt.localScale = Vector3.one;
        nameItem = itemName;
        dressType = type;

        LoadImage(dressType.ToString() + "/" + itemName);
    }

    void LoadImage(string path)
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>("clothes/" + path);
    }
}
