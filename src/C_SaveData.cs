/*
 * Reads the bought shop items and dress packs from PlayerPrefs as JSON into mState with LoadData,
 * and InitLoadData then merges that state into CDataMenu's lists. LoadData must therefore run
 * before InitLoadData, and Awake must run before either so that mcDataMenu is set.
 * SaveDataProperties writes the lists back as JSON. The first-start flag and the language skip
 * mState and go to PlayerPrefs on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the first-start flag, the language and what was bought across restarts, in PlayerPrefs.
/// </summary>
public class C_SaveData : MonoBehaviour
{
    public static C_SaveData instance;
    const string k_firstStart = "firstStart";
    const string k_lang = "lang";
    const string k_bought = "bought";
    CDataMenu mcDataMenu;
    SaveState mState = new SaveState();

    [Serializable]
    class SaveState
    {
        public List<ShopItemStance> shopItems = new List<ShopItemStance>();
        public List<DressModel> dressModels = new List<DressModel>();
    }

    void Awake()
    {
        instance = this;
        mcDataMenu = GetComponent<CDataMenu>();
    }

    public bool IsFirstStart
    {
        // With no key saved, the default of 1 makes this true until it is set to false.
        get { return PlayerPrefs.GetInt(k_firstStart, 1) == 1; }
        set { PlayerPrefs.SetInt(k_firstStart, value ? 1 : 0); }
    }

    /// <summary>
    /// The tutorial's end as CLearn.FEndLearn records it.
    /// </summary>
    public bool IsLearnt
    {
        get { return !CDataMenu.isLearn; }
    }

    public int LangSets
    {
        // No default is given, so an unsaved language reads as 0.
        get { return PlayerPrefs.GetInt(k_lang); }
        set { PlayerPrefs.SetInt(k_lang, value); }
    }

    public void LoadData()
    {
        string json = PlayerPrefs.GetString(k_bought);
        // A missing or empty key gives a new, empty state.
        mState = string.IsNullOrEmpty(json) ? new SaveState() : JsonUtility.FromJson<SaveState>(json);
    }

    /// <summary>
    /// Marks the saved shop items as bought and adds the saved packs to the wardrobe data.
    /// </summary>
    public void InitLoadData()
    {
        foreach (ShopItem item in mcDataMenu.MlShopItemStance)
        {
            // The |= can only turn bought on, and items are matched by name, so a saved entry
            // whose name matches no current item is ignored.
            item.itemStance.isElementBuy |= mState.shopItems.Any(saved => saved.name == item.itemStance.name && saved.isElementBuy);
        }
        foreach (DressModel model in mState.dressModels)
        {
            // A pack with the same type and name already in the list is skipped, so calling this
            // twice adds no duplicates.
            if (!mcDataMenu.MlDressModels.Any(item => item.dressType == model.dressType && item.dressName == model.dressName))
            {
                mcDataMenu.MlDressModels.Add(model);
            }
        }
    }

    public void SaveDataProperties()
    {
        mState.shopItems = mcDataMenu.MlShopItemStance.Select(item => item.itemStance).ToList();
        // Every shop item is saved, bought or not, but only dress packs with isBye set are saved.
        mState.dressModels = mcDataMenu.MlDressModels.Where(model => model.isBye).ToList();
        PlayerPrefs.SetString(k_bought, JsonUtility.ToJson(mState));
    }
}
