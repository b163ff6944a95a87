/*
 * Writes the price onto the item's button, except under a parent named PremiumDress. FBuy hides
 * the button and shows the bought marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class CShopItem : MonoBehaviour
{
    public GameObject button;
    public GameObject isBuyImage;
    public int price;
    Transform priceLabel;

	void Start () {
        if (transform.parent.name != "PremiumDress")
        {
            priceLabel = gameObject.transform.FindChild("Button").FindChild("price");
            priceLabel.GetComponent<Text>().text = price.ToString();
        }
	}

    public void FBuy()
    {
        button.SetActive(false);
        isBuyImage.SetActive(true);
    }
}
