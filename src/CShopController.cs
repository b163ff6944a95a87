/*
 * Defines serializable shop data: a named item with a bought flag, and a pairing of a shop item
 * component with that data.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

[Serializable]
public class ShopItemStance
{
    public string name;
    public bool isElementBuy;

}
[Serializable]
public class ShopItem
{
    public CShopItem McCShopItem;
    public ShopItemStance itemStance;

}
