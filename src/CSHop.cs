/*
 * Handles shop purchases: buying with stars, asking the purchaser to buy by product id, and
 * granting items by name. Each successful buy marks the shop item as bought, updates the star
 * label and adds the item to the wardrobe.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CSHop : MonoBehaviour
{
    public static CSHop Instance;
    CDataMenu McDataMenu;
    CDressingRoomController mcDressController;
    public Text MsText;

    void Awake()
    {
        Instance = this;
        McDataMenu = GameObject.Find("Scripts").GetComponent<CDataMenu>();
        mcDressController = GameObject.Find("Scripts").GetComponent<CDressingRoomController>();
    }

    public void FBueItemStar(int index)
    {
        // During the tutorial, buying item 0 advances the tutorial even if there are too few
        // stars.
        if (!C_SaveData.instance.IsLearnt && index == 0) {
            GameObject.Find("Scripts").GetComponent<CLearn>().FNextLearn();
        }
        int price = McDataMenu.MlShopItemStance[index].McCShopItem.price;
        // Buys only if stars cover the price. With 5 stars, a price of 5 buys and leaves 0, while
        // a price of 6 plays the refusal sound.
        if (CDataMenu.starCount - price >= 0)
        {
            int rnd = Random.Range(0, 2);
            Sound.Instance.FPlaySound("tap");
            Sound.Instance.PlayVoise(rnd == 0 ? "08" : "09");
            McDataMenu.MlShopItemStance[index].McCShopItem.FBuy();
            McDataMenu.MlShopItemStance[index].itemStance.isElementBuy = true;
            CDataMenu.starCount -= price;
            MsText.text = CDataMenu.starCount.ToString();
            mcDressController.FAddNewItemsToWard(McDataMenu.MlShopItemStance[index].itemStance.name);
            // Logged under the GameOver event name with the item's name.
            UnityAnalyticsManager.CustomEvent("GameOver", new Dictionary<string, object>()
            {
                { "dres sell", McDataMenu.MlShopItemStance[index].itemStance.name }
            });
        }
        else
        {
            Sound.Instance.FPlaySound("tapNo");
        }
    }

    public void PurchaiseNoads()
    {
        UnityServises.Purchaser.Instance.BuyProductID("noads");
    }
    public void AddItem(string name)
    {
        // Grants the item without spending stars; First throws if no item has this name.
        ShopItem shopItem = McDataMenu.MlShopItemStance.First(item => item.itemStance.name == name);
        int rnd = Random.Range(0, 2);
        Sound.Instance.PlayVoise(rnd == 0 ? "08" : "09");
        shopItem.McCShopItem.FBuy();
        shopItem.itemStance.isElementBuy = true;
        MsText.text = CDataMenu.starCount.ToString();
        mcDressController.FAddNewItemsToWard(shopItem.itemStance.name);
    }


    public void fBuyItem(int index)
    {
        Sound.Instance.FPlaySound("tap");
        print(McDataMenu.MlShopItemStance[index].itemStance.name);
        // The item's name doubles as the store product id.
        UnityServises.Purchaser.Instance.BuyProductID(McDataMenu.MlShopItemStance[index].itemStance.name);
    }

    public void InitShop()
    {
        // Reapplies the bought look to items already marked as bought.
        foreach( var item in McDataMenu.MlShopItemStance)
        {
            if (item.itemStance.isElementBuy)
            {
                item.McCShopItem.FBuy();
            }
        }
    }
}
