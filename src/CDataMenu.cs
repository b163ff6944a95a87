/*
 * Holds the wardrobe's dress list and shop items set in the inspector, plus static progress values
 * backed by PlayerPrefs. Setting starCount writes the value to the "score" key at once, while
 * reading it returns only the cached static field, so it must be loaded with f_GetKey first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CDataMenu : MonoBehaviour {
    public List<DressModel> MlDressModels = new List<DressModel>();

    [HideInInspector]
    public const string k_star = "score";

    public static int stars;

    public List<ShopItem> MlShopItemStance = new List<ShopItem>();
    public static int starCount 
    {
        get { return stars; }
        set { stars = value; f_SetKey(k_star, stars); } 
    }

    public static bool isLearn;
    public static string k_learning = "learn";

    public static int f_SetKey(string key, int _value)
    {
        PlayerPrefs.SetInt(key, _value);
        return _value;
    }

    /// <summary>
    /// Returns 0 for a key never saved, so a new player starts with no stars.
    /// </summary>
    public static int f_GetKey(string _key)
    {
        if (PlayerPrefs.HasKey(_key))
            return PlayerPrefs.GetInt(_key);
        else
            return 0;

    }
}
[Serializable]
public class DressModel
{
    public DressType dressType;
    public bool isBye;
    public string dressName;
    public DressModel()
    {

    }
    public DressModel(DressType dressType, bool isBye, string dressName)
    {
        this.dressType = dressType;
        this.isBye = isBye;
        this.dressName = dressName;
    }
}

/// <summary>
/// The wardrobe columns; the name is also the sprite folder, clothes/&lt;type&gt;/.
/// </summary>
public enum DressType
{
    Hair,
    Dress,
    Boots
}
